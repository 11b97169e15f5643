/*
 * Gives ground monsters an upward and forward push when they walk into a ledge or wall, or when
 * their target stands above them. MonsterClimbing.Update is the per-character entry point. It
 * checks ownership and configuration, staggers and throttles checks through a ClimbState kept per
 * Character, resolves the AI, rigidbody and collider, and picks a direction before any probe runs.
 * RefreshProbeProfile derives boosts and probe sizes from the collider every 5 s, and TryClimb
 * casts the probes and writes the velocity. A successful climb is reported to
 * MonsterSafeLedgeDescentService. Remove and Reset drop cached state, so a returning character
 * starts with a fresh stagger.
 */
using System;
using System.Collections.Generic;
using SolriTia.Compatibility;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.AI
{
    internal static class MonsterTraversalService
    {
        /// <summary>
        /// Only MonsterClimbing holds state in this service, so clearing it resets everything.
        /// </summary>
        internal static void Reset()
        {
            MonsterClimbing.Reset();
        }

        internal static class MonsterClimbing
        {
            /// <summary>
            /// Base speeds written into the rigidbody's velocity; RefreshProbeProfile scales both
            /// by creature height, with worked numbers there.
            /// </summary>
            private const float BaseUpBoost = 10f;
            private const float BaseForwardBoost = 4.5f;
            private const float ReferenceHeight = 1.5f;
            private const float MaxSizeMultiplier = 4.5f;
            private const float MinTargetHeightDifference = 0.45f;
            /// <summary>
            /// 100 is 10 m squared and 0.0025 is 0.05 m squared: the horizontal distance band in
            /// which a higher target on its own sets the climb direction.
            /// </summary>
            private const float TargetClimbXZRangeSqr = 100f;
            private const float MinTargetXZRangeSqr = 0.0025f;

            /// <summary>
            /// Used only when the configuration entry is null, and then clamped like a configured
            /// value.
            /// </summary>
            public static float CheckInterval = 0.1f;

            private static readonly int GroundMask = LayerMask.GetMask(new[] { "Default", "static_solid", "vehicle", "Default_small", "piece", "terrain" });
            /// <summary>
            /// Entries are removed only by Remove or Reset.
            /// </summary>
            private static readonly Dictionary<Character, ClimbState> States = new Dictionary<Character, ClimbState>();

            private sealed class ClimbState
            {
                public float NextCheckTime;
                public float NextProfileRefreshTime;
                public BaseAI AI;
                public Rigidbody Body;
                public CapsuleCollider Collider;
                public float WorldHeight;
                public float WorldRadius;
                public float UpBoost;
                public float ForwardBoost;
                public float FootHeight;
                public float KneeHeight;
                public float CastRadius;
                public float CastDistance;
            }

            /// <summary>
            /// Checks a monster at a staggered interval and pushes it up a ledge or wall
            /// when it moves toward one or its target stands higher.
            /// </summary>
            internal static void Update(Character character)
            {
                if (character == null || !character.IsOwner()
                                      || MonsterMayhemConfig.EnableMonsterClimbing == null
                                      || !MonsterMayhemConfig.EnableMonsterClimbing.Value)
                {
                    Remove(character);
                    return;
                }

                float now = Time.time;
                ClimbState state;
                bool hadState = States.TryGetValue(character, out state);
                // Nothing else runs between checks, not even the eligibility test, so a character
                // that has become ineligible keeps its state until its next check.
                if (hadState && now < state.NextCheckTime)
                    return;

                if (!IsEligible(character))
                {
                    Remove(character);
                    return;
                }

                // Stagger example: an instance id of 250 with a 0.1 s interval gives 250 × 0.0137
                // = 3.425, which wraps to a 0.025 s delay. Spreading first checks this way keeps
                // monsters that appear together from all probing at once.
                if (!hadState)
                {
                    // Reproducible stagger based on the instance id.
                    float staggerWindow = GetCheckInterval();
                    float stagger = Mathf.Repeat(
                        Mathf.Abs(character.GetInstanceID()) * 0.0137f,
                        staggerWindow);
                    state = new ClimbState
                    {
                        NextCheckTime = now + stagger
                    };
                    States.Add(character, state);
                    if (now < state.NextCheckTime)
                        return;
                }

                // The next check is scheduled before the component and direction tests, so a
                // monster that fails them waits a full interval.
                state.NextCheckTime = now + GetCheckInterval();

                if (!ResolveComponents(character, state))
                    return;
                // Only MonsterAI drivers climb; characters with other AIs keep their state and are
                // checked again each interval.
                if (!(state.AI is MonsterAI)) return;
                if (state.AI.IsSleeping()) return;

                Vector3 moveDirection;
                if (!TryGetClimbDirection(character, state.AI, out moveDirection)) return;

                Vector3 horizontalVelocity = state.Body.linearVelocity;
                horizontalVelocity.y = 0f;
                float forwardSpeed = Vector3.Dot(horizontalVelocity, moveDirection);
                Character target = state.AI.GetTargetCreature();
                bool targetAbove = target != null && !target.IsDead()
                                   && target.transform.position.y - character.transform.position.y
                                   >= MinTargetHeightDifference;
                // A monster already moving forward faster than 1 unit/s is making progress, so it
                // waits two intervals. A higher target skips this shortcut so the probe still
                // runs.
                if (!targetAbove && forwardSpeed > 1f)
                {
                    state.NextCheckTime = now + GetCheckInterval() * 2f;
                    return;
                }

                RefreshProbeProfile(state, now);
                if (TryClimb(character, state, moveDirection))
                    MonsterSafeLedgeDescentService.RecordClimb(state.AI as MonsterAI, character);
                else
                    state.NextCheckTime = now + GetCheckInterval() * 1.5f;
            }

            private static float GetCheckInterval()
            {
                float configured = MonsterMayhemConfig.MonsterClimbCheckInterval != null
                                   ? MonsterMayhemConfig.MonsterClimbCheckInterval.Value
                                   : CheckInterval;
                return Mathf.Clamp(configured, 0.05f, 0.75f);
            }

            private static bool IsEligible(Character character)
            {
                return !OdinHorseCompatibility.OwnsCreature(character.gameObject)
                       && !character.IsPlayer()
                       && (!character.IsBoss() || ProceduralMinibossService.IsMiniboss(character))
                       && !character.name.StartsWith("FrozenKing_p", StringComparison.Ordinal)
                       && !character.IsFlying()
                       && !character.IsDead()
                       && character.IsOnGround();
            }

            private static bool ResolveComponents(Character character, ClimbState state)
            {
                // Unity's overloaded bool test also treats destroyed components as missing, so a
                // cached reference is fetched again after its component is destroyed.
                if (!state.AI) state.AI = character.GetBaseAI();
                if (!state.Body) state.Body = character.m_body;
                if (!state.Collider) state.Collider = character.GetCollider();
                return state.AI && state.Body && state.Collider;
            }

            /// <summary>
            /// Uses the requested movement direction; without one, heads toward a living
            /// target that stands high enough and within range.
            /// </summary>
            private static bool TryGetClimbDirection(Character character, BaseAI ai, out Vector3 moveDirection)
            {
                moveDirection = character.GetMoveDir();
                moveDirection.y = 0f;
                // 0.01 is a squared length, so a requested move shorter than 0.1 is ignored and
                // the target decides instead.
                if (moveDirection.sqrMagnitude >= 0.01f)
                {
                    moveDirection.Normalize();
                    return true;
                }

                Character target = ai.GetTargetCreature();
                if (target == null || target.IsDead()) return false;

                Vector3 targetVector = target.transform.position - character.transform.position;
                // The height test uses the full vector before y is flattened; the target must
                // stand at least 0.45 higher.
                if (targetVector.y < MinTargetHeightDifference) return false;
                targetVector.y = 0f;
                float distanceSqr = targetVector.sqrMagnitude;
                if (distanceSqr > TargetClimbXZRangeSqr || distanceSqr < MinTargetXZRangeSqr) return false;

                moveDirection = targetVector / Mathf.Sqrt(distanceSqr);
                return true;
            }

            private static void RefreshProbeProfile(ClimbState state, float now)
            {
                // NextProfileRefreshTime starts at zero, so the first call computes the profile;
                // after that the profile is at most 5 s old.
                if (state == null || state.Collider == null || now < state.NextProfileRefreshTime)
                    return;

                Bounds bounds = state.Collider.bounds;
                state.WorldHeight = Mathf.Max(0.5f, bounds.size.y);
                state.WorldRadius = Mathf.Max(bounds.extents.x, bounds.extents.z);

                // Height is divided by 1.5 and clamped to 0.75–4.5, and InverseLerp maps 1–4.5
                // onto 0–1. So anything up to 1.5 tall gets the minimum: UpBoost 10 × 0.85 = 8.5
                // and ForwardBoost 4.5 × 0.9 = 4.05. A collider 6.75 tall reaches the maximum:
                // 16.5 and 7.425.
                float scale = Mathf.Clamp(state.WorldHeight / ReferenceHeight, 0.75f, MaxSizeMultiplier);
                float strengthT = Mathf.InverseLerp(1f, MaxSizeMultiplier, scale);
                state.UpBoost = BaseUpBoost * Mathf.Lerp(0.85f, 1.65f, strengthT);
                state.ForwardBoost = BaseForwardBoost * Mathf.Lerp(0.9f, 1.65f, strengthT);
                // For a creature 1.5 tall with radius 0.5: foot 0.12, knee 0.42, cast radius 0.11
                // clamped up to 0.14, and cast distance 0.375 clamped up to 0.45.
                state.FootHeight = Mathf.Clamp(state.WorldHeight * 0.08f, 0.10f, 0.45f);
                state.KneeHeight = Mathf.Clamp(state.WorldHeight * 0.28f, 0.25f, 1.60f);
                state.CastRadius = Mathf.Clamp(state.WorldRadius * 0.22f, 0.14f, 0.65f);
                state.CastDistance = Mathf.Clamp(state.WorldRadius * 0.75f, 0.45f, 1.80f);
                state.NextProfileRefreshTime = now + 5f;
            }

            private static bool TryClimb(Character character, ClimbState state, Vector3 moveDirection)
            {
                if (character == null || state == null || state.Body == null
                                      || state.Collider == null)
                    return false;

                Bounds bounds = state.Collider.bounds;
                Vector3 footCenter = new Vector3(bounds.center.x, bounds.min.y, bounds.center.z);
                // Both probes start ahead of the foot centre by 0.65 of the radius, but at least
                // 0.15, at foot and knee height, and cast forward along the move direction.
                Vector3 lowOrigin = footCenter + moveDirection * Mathf.Max(0.15f, state.WorldRadius * 0.65f) + Vector3.up * state.FootHeight;
                Vector3 highOrigin = footCenter + moveDirection * Mathf.Max(0.15f, state.WorldRadius * 0.65f) + Vector3.up * state.KneeHeight;

                // This verifies there is a raised surface or wall close enough to climb onto.
                RaycastHit lowHit;
                RaycastHit highHit;
                bool lowBlocked = Physics.SphereCast(
                    lowOrigin, state.CastRadius, moveDirection, out lowHit,
                    state.CastDistance, GroundMask, QueryTriggerInteraction.Ignore);
                bool highBlocked = Physics.SphereCast(
                    highOrigin, state.CastRadius, moveDirection, out highHit,
                    state.CastDistance, GroundMask, QueryTriggerInteraction.Ignore);
                // A hit at either height is enough; when both probes hit, the knee hit's normal is
                // used.
                if (!lowBlocked && !highBlocked) return false;

                Vector3 climbNormal = highBlocked ? highHit.normal : lowHit.normal;
                // A normal with y above 0.58 belongs to a surface tilted less than about 54.5°
                // from flat, which the creature can walk on, so only steeper faces trigger a
                // climb.
                if (climbNormal.y > 0.58f) return false;

                Vector3 velocity = state.Body.linearVelocity;
                // Vertical speed is only ever raised to UpBoost, never lowered, so a monster
                // already rising faster keeps its speed.
                if (velocity.y < state.UpBoost) velocity.y = state.UpBoost;
                Vector3 horizontalVelocity = new Vector3(velocity.x, 0f, velocity.z);
                // When forward speed along the direction is below ForwardBoost, the horizontal
                // velocity is replaced outright, which also drops any sideways component.
                if (Vector3.Dot(horizontalVelocity, moveDirection) < state.ForwardBoost)
                {
                    Vector3 forward = moveDirection * state.ForwardBoost;
                    velocity.x = forward.x;
                    velocity.z = forward.z;
                }

                state.Body.linearVelocity = velocity;
                character.TimeoutGroundForce(0.06f);
                return true;
            }

            internal static void Remove(Character character)
            {
                // Update also calls this when climbing is disabled, the character is not owned or
                // it becomes ineligible, so each return to eligibility gets a new stagger.
                if (character != null) States.Remove(character);
            }

            internal static void Reset()
            {
                States.Clear();
            }
        }
    }
}
