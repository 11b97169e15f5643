/*
 * Tracks alerted monsters that are chasing a target and, when one keeps trying to move or has just
 * failed a path search but barely moves, pushes it sideways for a short time. OnAiTick runs on
 * each AI tick and keeps a State per MonsterAI in ByMonster. The first contact records a baseline.
 * Later ticks compare position every CheckSeconds and add up stuck time. Once
 * StuckThresholdSeconds is reached and the retry cooldown has passed, TryFindSideStep picks a
 * clear side with ground under it. Any tick that disqualifies the monster drops its state, so
 * tracking starts over.
 */
using System;
using System.Collections.Generic;
using SolriTia.Compatibility;

using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.AI
{
    // Watches alerted pursuers that make no progress and, after a while, steers
    // them briefly to a free side.
    internal static class MonsterPathRecoveryService
    {
        /// <summary>
        /// With checks every 0.75 s and a 3.75 s threshold, five stuck checks in a row are needed:
        /// 0.75, 1.5, 2.25, 3.0, 3.75.
        /// </summary>
        private const float CheckSeconds = 0.75f;
        private const float StuckThresholdSeconds = 3.75f;
        /// <summary>
        /// The cooldown starts when an attempt is made, so a side search that finds nothing also
        /// waits 12 s before the next one.
        /// </summary>
        private const float RetryCooldownSeconds = 12f;
        private const float SteeringSeconds = 0.45f;
        private static readonly Dictionary<MonsterAI, State> ByMonster =
            new Dictionary<MonsterAI, State>();
        private static readonly int SolidMask = LayerMask.GetMask(
            "Default", "static_solid", "piece", "terrain", "vehicle");

        internal static void OnAiTick(BaseAI instance)
        {
            if (MonsterMayhemConfig.EnableMonsterPathRecovery == null
                || !MonsterMayhemConfig.EnableMonsterPathRecovery.Value)
                return;

            MonsterAI monster = instance as MonsterAI;
            if (monster == null || !monster.isActiveAndEnabled || monster.IsSleeping()) return;
            Character character = monster.m_character;
            // Excluded or ineligible creatures lose their state here, including a monster that is
            // attacking or staggering, so stuck time never carries across such interruptions.
            if (character == null || !character.IsOwner()
                || OdinHorseCompatibility.OwnsCreature(character.gameObject) || character.IsDead()
                || (character.IsBoss() && !ProceduralMinibossService.IsMiniboss(character))
                || character.name.StartsWith("FrozenKing_p", StringComparison.Ordinal)
                || character.IsFlying() || character.IsTamed() || !character.IsOnGround()
                || character.InAttack() || character.IsStaggering() || monster.HuntPlayer()
                || monster.IsEventCreature())
            {
                ByMonster.Remove(monster);
                return;
            }

            Character target = monster.GetTargetCreature();
            if (target == null || target.IsDead() || !monster.IsAlerted()) { ByMonster.Remove(monster); return; }
            // Close contact often has a tiny move direction and no fresh A* success.
            if ((target.transform.position - character.transform.position).sqrMagnitude < 16f)
            {
                ByMonster.Remove(monster);
                return;
            }

            float now = Time.time;
            State state;
            if (!ByMonster.TryGetValue(monster, out state))
            {
                ByMonster[monster] = new State { Position = character.transform.position,
                                                 Target = target, LastCheck = now };
                return;
            }

            // While steering is active, the stored direction overrides the move on every tick for
            // SteeringSeconds after it starts.
            if (now < state.SteeringUntil) { character.SetMoveDir(state.Steering); return; }
            // The tick only decides small, infrequent steering waits and does not call FindPath.
            if (now - state.LastCheck < CheckSeconds) return;

            float elapsed = now - state.LastCheck;
            // A gap of more than 5 s between checks, or a new target, discards the accumulated
            // time and resets the position baseline instead of counting the gap as stuck time.
            if (elapsed > 5f || target != state.Target)
            {
                state.Target = target;
                state.StuckFor = 0f;
                state.Position = character.transform.position;
                state.LastCheck = now;
                return;
            }

            // A wall/ward/collision target can remain valid while the body makes no
            // progress. Do not test FailedPath here: MonsterAI consumes/clears it.
            float movedSqr = (character.transform.position - state.Position).sqrMagnitude;
            Vector3 move = character.GetMoveDir();
            move.y = 0f;
            // A failed path counts only if the last search ran within the past 2 s.
            bool relevantPathResult = !monster.FoundPath() && monster.m_lastFindPathTime > 0f
                                      && now - monster.m_lastFindPathTime <= 2f;
            bool requestingMove = move.sqrMagnitude > .05f;
            // 0.0625 m² is 0.25 m of movement. Moving less than that between checks, while asking
            // to move or after a failed path, adds the elapsed time; anything else resets the
            // count to zero.
            state.StuckFor = movedSqr < .0625f /*m²*/ && (requestingMove || relevantPathResult)
                             ? state.StuckFor + elapsed : 0f;
            state.Position = character.transform.position;
            state.LastCheck = now;
            if (state.StuckFor < StuckThresholdSeconds || now < state.NextAttempt) return;

            state.StuckFor = 0f;
            state.NextAttempt = now + RetryCooldownSeconds;
            // Without a requested move direction, use the already-resolved target.
            if (!requestingMove && relevantPathResult)
            {
                move = target.transform.position - character.transform.position;
                move.y = 0f;
            }
            if (!TryFindSideStep(character, move.normalized, out state.Steering)) return;
            state.SteeringUntil = now + SteeringSeconds;
            character.SetMoveDir(state.Steering);
        }

        private static bool TryFindSideStep(Character character, Vector3 wanted, out Vector3 result)
        {
            result = Vector3.zero;
            if (wanted.sqrMagnitude < .1f) return false;
            // The side direction is wanted rotated a quarter turn about the vertical axis: a
            // wanted direction of (1,0,0) gives (0,0,1), and the second attempt tries the opposite
            // side.
            Vector3 side = new Vector3(-wanted.z, 0f, wanted.x);
            Vector3 origin = character.transform.position + Vector3.up * .65f;
            for (int attempt = 0; attempt < 2; ++attempt)
            {
                Vector3 candidate = attempt == 0 ? side : -side;
                RaycastHit ignored;
                // A 0.3 m sphere cast from 0.65 m above the feet must travel 1.5 m without
                // touching a solid layer.
                if (Physics.SphereCast(origin, .3f, candidate, out ignored, 1.5f, SolidMask, QueryTriggerInteraction.Ignore))
                    continue;
                Vector3 landing = origin + candidate * 1.2f + Vector3.up;
                // The ground probe starts 1.2 m out and 1.65 m above the feet and reaches 3.5 m
                // down, so a side whose ground lies more than 1.85 m below the feet is refused.
                if (!Physics.Raycast(landing, Vector3.down, 3.5f, SolidMask, QueryTriggerInteraction.Ignore)) continue;
                result = candidate;
                return true;
            }
            return false;
        }

        internal static void Remove(Character character)
        {
            if (character == null) return;
            MonsterAI monster = character.GetComponent<MonsterAI>();
            if (monster != null) ByMonster.Remove(monster);
        }

        /// <summary>
        /// Counts every tracked monster, whether stuck or not.
        /// </summary>
        internal static int ActivePursuits { get { return ByMonster.Count; } }
        internal static void Reset() { ByMonster.Clear(); }

        private sealed class State
        {
            internal Vector3 Position;
            internal Character Target;
            internal float LastCheck;
            internal float StuckFor;
            internal float NextAttempt;
            internal float SteeringUntil;
            internal Vector3 Steering;
        }
    }
}
