/*
 * Walks a monster back down after it climbs to a ledge and then stalls there. RecordClimb stores
 * the takeoff point. OnAiTick checks the record every 0.8 s. Once the monster has stood at least
 * 0.85 m above takeoff, has not moved 0.25 m for 4 s, and has no living target at its height, it
 * may try to return. TrySafeReturn checks with a downward raycast that the ground above the
 * takeoff point is flat enough, within 0.9 m of takeoff height and not lava. A sphere-cast then
 * checks that the horizontal way there is clear. If so, the direction is applied for 1.25 s. A
 * record is deleted once the monster is back near takeoff height, after 50 s, or when the monster
 * becomes ineligible.
 */
namespace SolriTia.Features.AI
{
    using System;

    using System.Collections.Generic;
    using SolriTia.Config;
    using SolriTia.Compatibility;
    using HarmonyLib;
    using UnityEngine;

    internal static class MonsterSafeLedgeDescentService
    {
        private const float Lifetime = 50.0f;
        private const float CheckInterval = 0.8f;
        /// <summary>
        /// MinRise serves two purposes. It is the height above takeoff that marks reaching higher
        /// ground, and it is the minimum current height for a return. MaxDrop caps that height at 4
        /// m.
        /// </summary>
        private const float MinRise = 0.85f;
        private const float MaxDrop = 4.0f;
        private const float MaxReturnHorizontal = 5.0f;
        private const float StallSeconds = 4.0f;
        private const float RetrySeconds = 10.0f;
        private const float SteeringSeconds = 1.25f;
        /// <summary>
        /// There is one record per MonsterAI, replaced or deleted but never updated by a second
        /// climb except as described in RecordClimb.
        /// </summary>
        private static readonly Dictionary<MonsterAI, RecentClimb> Recent = new Dictionary<MonsterAI, RecentClimb>();
        private static readonly int SolidMask = LayerMask.GetMask(
            "Default", "static_solid", "Default_small", "piece", "terrain", "vehicle");

        private sealed class RecentClimb
        {
            internal Vector3 Takeoff;
            internal Vector3 LastPosition;
            internal float RecordedAt;
            internal float LastCheck;
            internal float ImmobileFor;
            internal float NextAttempt;
            internal float SteeringUntil;
            internal Vector3 Steering;
            /// <summary>
            /// This flag latches true the first time the monster is grounded at least MinRise above
            /// takeoff, and is never reset.
            /// </summary>
            internal bool ReachedHigherGround;
        }

        internal static void RecordClimb(MonsterAI ai, Character character)
        {
            if (!Enabled() || ai == null || character == null || !Eligible(ai, character)) return;
            float now = Time.time;
            // A record younger than 20 s is kept unless the monster is now more than 0.2 m below
            // its takeoff. Chained climbs therefore keep the lower base. Example: with takeoff
            // y=10, a climb at y=11 after 8 s is ignored, while one at y=9.7 replaces the record.
            if (Recent.TryGetValue(ai, out RecentClimb existing) && now - existing.RecordedAt < 20.0f &&
                character.transform.position.y > existing.Takeoff.y - 0.2f) return;
            Vector3 takeoff = character.transform.position;
            Recent[ai] = new RecentClimb {
                Takeoff = takeoff, LastPosition = takeoff, RecordedAt = now, LastCheck = now
            };
        }

        internal static void OnAiTick(MonsterAI ai)
        {
            if (ai == null || !Recent.TryGetValue(ai, out RecentClimb recent)) return;
            Character self = ai.m_character;
            if (!Enabled() || !Eligible(ai, self) || Time.time - recent.RecordedAt > Lifetime) {
                Recent.Remove(ai);
                return;
            }
            float now = Time.time;
            // During the steering window, the stored direction is reapplied on every tick and the
            // stall checks are skipped.
            if (now < recent.SteeringUntil) {
                self.SetMoveDir(recent.Steering);
                return;
            }
            if (now - recent.LastCheck < CheckInterval) return;
            float delta = now - recent.LastCheck;
            recent.LastCheck = now;
            Vector3 position = self.transform.position;
            float rise = position.y - recent.Takeoff.y;
            if (rise >= MinRise && self.IsOnGround()) recent.ReachedHigherGround = true;
            // Example: with takeoff y=10 and the monster having reached 11, being at 10.3 is less
            // than 0.425 above takeoff. That counts as having come down, and the record ends.
            if (recent.ReachedHigherGround && rise < MinRise * 0.5f) {
                Recent.Remove(ai);
                return;
            }
            // The stall check waits at least 1.5 s after the climb was recorded, and never runs
            // during an attack or stagger.
            bool standingStalled = recent.ReachedHigherGround && self.IsOnGround() &&
                now - recent.RecordedAt >= 1.5f && !self.InAttack() && !self.IsStaggering();
            if (!standingStalled) {
                recent.LastPosition = position;
                recent.ImmobileFor = 0.0f;
                return;
            }
            Character target = ai.GetTargetCreature();
            // A living target no more than 0.5 m below the monster gives it a reason to stay up,
            // so the stall timer is reset.
            if (target != null && !target.IsDead() && target.transform.position.y >= position.y - 0.5f) {
                recent.LastPosition = position;
                recent.ImmobileFor = 0.0f;
                return;
            }
            float movedSqr = (position - recent.LastPosition).sqrMagnitude;
            // A check more than 5 s after the previous one restarts the count. At the 0.8 s
            // interval, about five still checks in a row reach StallSeconds.
            recent.ImmobileFor = movedSqr < 0.25f * 0.25f && delta <= 5.0f ?
                recent.ImmobileFor + delta : 0.0f;
            recent.LastPosition = position;
            if (recent.ImmobileFor < StallSeconds || now < recent.NextAttempt) return;
            // The timer resets and the 10 s retry delay starts before the attempt, so a failed
            // return is not retried sooner.
            recent.ImmobileFor = 0.0f;
            recent.NextAttempt = now + RetrySeconds;
            bool pathSettled = ai.FoundPath() || ai.m_lastFindPathTime <= 0.0f;
            // With a target present, steering goes ahead only while no path has been found and the
            // last path search was within 3 s. Without a target it always goes ahead.
            if (target != null && (pathSettled || now - ai.m_lastFindPathTime > 3.0f)) return;
            // On failure the out parameter writes zero into Steering, but SteeringUntil stays in
            // the past, so nothing is applied.
            if (!TrySafeReturn(self, recent.Takeoff, out recent.Steering)) return;
            recent.SteeringUntil = now + SteeringSeconds;
            self.SetMoveDir(recent.Steering);
        }

        private static bool TrySafeReturn(Character self, Vector3 takeoff, out Vector3 steering)
        {
            steering = Vector3.zero;
            Vector3 position = self.transform.position;
            Vector3 horizontal = takeoff - position;
            horizontal.y = 0.0f;
            float distanceSqr = horizontal.sqrMagnitude;
            float currentRise = position.y - takeoff.y;
            // A return needs the takeoff point to be 0.6 m to 5 m away horizontally, with the
            // monster 0.85 m to 4 m above it. Example: 3 m away and 2 m up passes.
            if (distanceSqr < 0.6f * 0.6f || distanceSqr > MaxReturnHorizontal * MaxReturnHorizontal ||
                currentRise < MinRise || currentRise > MaxDrop) return false;
            Vector3 direction = horizontal / Mathf.Sqrt(distanceSqr);
            // The ray starts above the takeoff point at the monster's height plus 1.2 m and is
            // cast 7 m down. It finds the first solid surface there, which must face upward with
            // normal.y of at least 0.7.
            Vector3 landingOrigin = new Vector3(takeoff.x, position.y + 1.2f, takeoff.z);
            if (!Physics.Raycast(landingOrigin, Vector3.down, out RaycastHit landing, 7.0f,
                    SolidMask, QueryTriggerInteraction.Ignore)) return false;
            if (landing.normal.y < 0.7f || Mathf.Abs(landing.point.y - takeoff.y) > 0.9f) return false;
            // A missing ZoneSystem also refuses the return, because lava cannot be checked.
            if (ZoneSystem.instance == null || ZoneSystem.instance.IsLava(landing.point, false)) return false;
            Vector3 walkBody = position + Vector3.up * 0.6f;
            // A 0.23 m sphere at 0.6 m above the monster's feet is swept the full horizontal
            // distance. Any solid hit cancels the steering.
            if (Physics.SphereCast(walkBody, 0.23f, direction, out RaycastHit wall,
                    Mathf.Sqrt(distanceSqr), SolidMask, QueryTriggerInteraction.Ignore)) return false;
            steering = direction;
            return true;
        }

        private static bool Enabled()
        {
            return MonsterMayhemConfig.EnableMonsterClimbing != null &&
                MonsterMayhemConfig.EnableMonsterClimbing.Value &&
                MonsterMayhemConfig.EnableSafeLedgeDescent != null &&
                MonsterMayhemConfig.EnableSafeLedgeDescent.Value;
        }

        private static bool Eligible(MonsterAI ai, Character self)
        {
            return self != null && self.IsOwner() && !OdinHorseCompatibility.OwnsCreature(self.gameObject) &&
                ai.isActiveAndEnabled && !ai.IsSleeping() && !self.IsDead() &&
                (!self.IsBoss() || ProceduralMinibossService.IsMiniboss(self)) &&
                !self.name.StartsWith("FrozenKing_p", StringComparison.Ordinal) && !self.IsTamed() &&
                !self.IsFlying() && !ai.HuntPlayer() && !ai.IsEventCreature();
        }

        internal static void Remove(Character self)
        {
            if (self == null) return;
            // The AI is found with GetComponent<MonsterAI>, which matches the MonsterAI key of the
            // Recent dictionary.
            MonsterAI ai = self.GetComponent<MonsterAI>();
            if (ai != null) Recent.Remove(ai);
        }

        internal static int ActiveClimbRecords => Recent.Count;
        internal static void Reset() => Recent.Clear();
    }
}
