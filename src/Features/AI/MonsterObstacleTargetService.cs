/*
 * Makes a monster attack a destructible obstacle when it is stuck short of an enemy player. Each
 * AI tick, OnAiTick watches a player who is between 1.5 m and 9 m away. It samples the monster's
 * position about every 0.65 s. Once the monster has moved no more than 0.3 m per sample for 2.25
 * s, it sphere-casts toward the player. If the cast finds a piece or destructible within 3 m, that
 * object becomes m_targetStatic and the player is cleared as the creature target. Release reverses
 * this only if the static target is still the one assigned here, and then drops the per-AI state.
 */
namespace SolriTia.Features.AI
{
    using System.Collections.Generic;
    using SolriTia.Config;
    using SolriTia.Compatibility;
    using UnityEngine;

    /// <summary>
    /// Owner-side failover from an unreachable player to a physical obstacle already in
    /// the creature's path. The previous target is restored when the obstacle is released.
    /// </summary>
    internal static class MonsterObstacleTargetService
    {
        /// <summary>
        /// This is the minimum gap between two stall samples, and also the minimum gap between two
        /// sphere-casts.
        /// </summary>
        private const float ScanInterval = 0.65f;
        private const float StuckSeconds = 2.25f;
        /// <summary>
        /// The range checks compare squared distances. For example, 1.5 m squared is 2.25 and 9 m
        /// squared is 81, so a player 10 m away (100) is out of range.
        /// </summary>
        private const float MinimumTargetRangeSqr = 1.5f * 1.5f;
        private const float MaximumTargetRangeSqr = 9.0f * 9.0f;
        /// <summary>
        /// A sample counts as stalled when the monster moved 0.3 m or less, which is 0.09 when
        /// squared.
        /// </summary>
        private const float RequiredStallDistanceSqr = 0.30f * 0.30f;
        /// <summary>
        /// An entry exists while a player is being watched. A non-null Obstacle in that entry means
        /// this service wrote m_targetStatic.
        /// </summary>
        private static readonly Dictionary<MonsterAI, State> States = new Dictionary<MonsterAI, State>();
        /// <summary>
        /// The cast only hits these layers. Terrain is not among them, so ground between the
        /// monster and the player never counts as a blocker.
        /// </summary>
        private static readonly int ObstacleMask = LayerMask.GetMask(
            "piece", "Default", "Default_small", "static_solid", "vehicle");

        /// <summary>
        /// PlayerTarget is the player restored on release. LastPosition and LastCheck are the
        /// previous sample. StuckFor adds up the stalled time, and NextRaycast throttles the casts.
        /// </summary>
        private sealed class State
        {
            internal Character PlayerTarget;
            internal StaticTarget Obstacle;
            internal Vector3 LastPosition;
            internal float LastCheck;
            internal float StuckFor;
            internal float NextRaycast;
        }

        internal static void Reset() => States.Clear();

        internal static void Remove(Character character)
        {
            if (character == null) return;
            // State is keyed by MonsterAI, so a character with any other kind of base AI has
            // nothing to remove.
            if (character.GetBaseAI() is MonsterAI ai) States.Remove(ai);
        }

        internal static void OnAiTick(MonsterAI ai)
        {
            if (MonsterMayhemConfig.EnableDestructibleObstacleTargeting == null ||
                !MonsterMayhemConfig.EnableDestructibleObstacleTargeting.Value || ai == null) return;
            Character target = ai.GetTargetCreature();
            bool hasState = States.TryGetValue(ai, out State state);
            // With no target and nothing tracked there is no work to do, and no state is
            // allocated.
            if (target == null && !hasState) return;
            Character self = ai.m_character;
            if (hasState && DependencyCompatibility.IsSecondChanceDownedTarget(state.PlayerTarget)) {
                // Another mod already resolved the hostile player as a non-combat downed
                // state. Defer terminal cleanup to that state machine.
                if (self != null && self.IsOwner()) Release(ai, state);
                else States.Remove(ai);
                return;
            }
            // An ineligible monster's entry is dropped directly rather than through Release.
            // Neither m_targetStatic nor m_targetCreature is touched.
            if (!Eligible(ai, self)) {
                States.Remove(ai);
                return;
            }
            // The AI chose a different creature while an obstacle was assigned. Tracking stops
            // without Release, so the new choice stands.
            if (hasState && state.Obstacle != null && target != null && target != state.PlayerTarget) {
                States.Remove(ai);
                return;
            }
            Character watchedPlayer = target ?? (hasState ? state.PlayerTarget : null);
            if (watchedPlayer == null || !watchedPlayer.IsPlayer() || watchedPlayer.IsDead() ||
                DependencyCompatibility.IsSecondChanceDownedTarget(watchedPlayer) ||
                !ai.IsEnemy(watchedPlayer)) {
                Release(ai, state);
                return;
            }
            Vector3 toPlayer = watchedPlayer.transform.position - self.transform.position;
            float playerDistanceSqr = toPlayer.sqrMagnitude;
            if (playerDistanceSqr < MinimumTargetRangeSqr ||
                playerDistanceSqr > MaximumTargetRangeSqr) {
                Release(ai, state);
                return;
            }
            if (ai.m_targetStatic != null && (!hasState || ai.m_targetStatic != state.Obstacle)) {
                // Construction or a mod selected a more specific public target. Do not
                // overwrite it, and do not later release something we did not assign.
                States.Remove(ai);
                return;
            }
            float now = Time.time;
            // The first sighting only records a baseline. Stall time starts adding up from the
            // next sample.
            if (!hasState) {
                States[ai] = new State { PlayerTarget = watchedPlayer,
                    LastPosition = self.transform.position, LastCheck = now };
                return;
            }
            if (now - state.LastCheck < ScanInterval) return;
            float delta = now - state.LastCheck;
            // A gap longer than 4 s between samples restarts the measurement instead of counting
            // the whole gap as stuck time.
            if (delta > 4.0f) {
                state.StuckFor = 0.0f;
                state.LastPosition = self.transform.position;
                state.LastCheck = now;
                return;
            }
            float movedSqr = (self.transform.position - state.LastPosition).sqrMagnitude;
            // Example: samples arrive 0.7 s apart and the monster moves 0.1 m each time (0.01 ≤
            // 0.09). StuckFor then reads 0.7, 1.4, 2.1 and 2.8, so the fourth sample passes the
            // 2.25 s threshold and allows a cast.
            state.StuckFor = movedSqr <= RequiredStallDistanceSqr ? state.StuckFor + delta : 0.0f;
            state.LastPosition = self.transform.position;
            state.LastCheck = now;
            // Once an obstacle is assigned, a cast runs every interval whatever StuckFor says.
            // When the blocker is no longer found, Release hands the target back to the player.
            if (state.StuckFor < StuckSeconds && state.Obstacle == null) return;
            if (now < state.NextRaycast) return;
            state.NextRaycast = now + ScanInterval;
            // Release clears the entry, so after a failed cast the stall timing starts again from
            // a new baseline.
            if (!TryFindPhysicalBlocker(self, watchedPlayer, out StaticTarget obstacle)) {
                Release(ai, state);
                return;
            }
            state.Obstacle = obstacle;
            state.PlayerTarget = watchedPlayer;
            ai.m_targetStatic = obstacle;
            // The creature target is cleared only if it is the watched player; any other creature
            // is left in place.
            if (ai.m_targetCreature == watchedPlayer) ai.m_targetCreature = null;
        }

        private static bool Eligible(MonsterAI ai, Character self)
        {
            // Because && binds tighter than ||, bosses are excluded unless
            // ProceduralMinibossService reports them as minibosses.
            if (self == null || !self.IsOwner() || !ai.isActiveAndEnabled ||
                !ai.m_attackPlayerObjects || !ai.IsAlerted() || ai.IsSleeping() || self.IsDead() ||
                self.IsTamed() || self.IsBoss() && !ProceduralMinibossService.IsMiniboss(self) ||
                self.IsFlying() || self.InAttack() || self.IsStaggering() || ai.HuntPlayer() ||
                ai.IsEventCreature()) return false;
            if (OdinHorseCompatibility.OwnsCreature(self.gameObject)) return false;
            if (self.name.StartsWith("FrozenKing", System.StringComparison.Ordinal)) return false;
            if (ZoneSystem.instance != null && ZoneSystem.instance.GetGlobalKey(GlobalKeys.NoMap)) return false;
            return true;
        }

        private static bool TryFindPhysicalBlocker(Character self, Character target, out StaticTarget obstacle)
        {
            obstacle = null;
            // Both ends of the cast are raised 0.45 m, so it runs at body height rather than along
            // the ground.
            Vector3 origin = self.transform.position + Vector3.up * 0.45f;
            Vector3 playerPoint = target.transform.position + Vector3.up * 0.45f;
            Vector3 direction = playerPoint - origin;
            float distance = direction.magnitude;
            if (distance < 1.5f || distance > 9.0f) return false;
            // Example: with the player 6 m away, a 0.22 m sphere travels 5.35 m. A hit still only
            // counts if it is within 3 m of the monster, per the next check.
            if (!Physics.SphereCast(origin, 0.22f, direction / distance, out RaycastHit hit, distance - 0.65f, ObstacleMask, QueryTriggerInteraction.Ignore)) return false;
            if (hit.collider == null || hit.distance > 3.0f) return false;
            WearNTear wearNTear = hit.collider.GetComponentInParent<WearNTear>();
            Destructible destructible = hit.collider.GetComponentInParent<Destructible>();
            // Only colliders under a WearNTear or a Destructible count as blockers. Plain geometry
            // on these layers is ignored.
            if (wearNTear == null && destructible == null) return false;
            Piece piece = hit.collider.GetComponentInParent<Piece>();
            // Piece is assignable to StaticTarget, and it is preferred when present. Otherwise the
            // nearest StaticTarget parent is used.
            obstacle = piece != null ? piece : hit.collider.GetComponentInParent<StaticTarget>();
            if (obstacle == null) return false;
            var obstacleNview = obstacle.GetComponentInParent<ZNetView>();
            // Setting obstacle back to null keeps the out value null whenever the method returns
            // false.
            if (obstacleNview == null || !obstacleNview.IsValid()) { obstacle = null; return false; }
            return true;
        }

        private static void Release(MonsterAI ai, State state)
        {
            // ReferenceEquals bypasses Unity's overloaded null check. An obstacle that has been
            // destroyed since assignment still matches and is cleared from m_targetStatic.
            if (state != null && ai != null && !ReferenceEquals(state.Obstacle, null) &&
                ReferenceEquals(ai.m_targetStatic, state.Obstacle)) {
                ai.m_targetStatic = null;
                Character player = state.PlayerTarget;
                // The player is restored only into an empty creature slot, and only if they are
                // still alive, not downed and still an enemy.
                if (ai.m_targetCreature == null && player != null && !player.IsDead() &&
                    !DependencyCompatibility.IsSecondChanceDownedTarget(player) && ai.IsEnemy(player)) ai.m_targetCreature = player;
            }
            // The entry is removed in every case, including when there was no state.
            if (ai != null) States.Remove(ai);
        }
    }
}
