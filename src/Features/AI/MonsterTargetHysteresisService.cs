/*
 * Decides, after FindEnemy has chosen a candidate, whether the monster keeps its current creature
 * target instead. The check only runs for owned, awake, alerted monsters that were not hurt in the
 * last 2 s, excluding tamed, event and boss creatures unless they are minibosses. The old target
 * must be alive, a valid enemy, awake and sensed within 1.5 s. Distances are compared squared, so
 * the 120% rule becomes a factor of 1.44.
 */
namespace SolriTia.Features.AI
{
    using SolriTia.Config;
    using SolriTia.Compatibility;
    using UnityEngine;

    internal static class MonsterTargetHysteresisService
    {
        private const float MaxOldToNewDistanceSquaredRatio = 1.2f * 1.2f;
        private const float ImmediateThreatDistanceSquared = 4.0f * 4.0f;
        private const float RecentSenseSeconds = 1.5f;

        internal static void RetainCurrentTarget(BaseAI instance, ref Character candidate)
        {
            if (MonsterMayhemConfig.EnableConservativeTargetHysteresis == null ||
                !MonsterMayhemConfig.EnableConservativeTargetHysteresis.Value || candidate == null) return;
            if (!(instance is MonsterAI ai)) return;
            var nview = ai.m_nview;
            // Only the instance that owns the network view changes the result.
            if (nview == null || !nview.IsValid() || !nview.IsOwner() || !ai.isActiveAndEnabled || ai.IsSleeping()) return;
            var self = ai.m_character;
            if (self == null || OdinHorseCompatibility.OwnsCreature(self.gameObject) || self.IsDead() ||
                self.IsBoss() && !ProceduralMinibossService.IsMiniboss(self) || self.IsTamed() ||
                self.name.StartsWith("FrozenKing_p", System.StringComparison.Ordinal) || ai.HuntPlayer() ||
                ai.IsEventCreature() || !ai.IsAlerted() || ai.m_timeSinceHurt < 2.0f) return;
            Character old = ai.GetTargetCreature();
            if (old == null || old == candidate || old.IsDead() || old.m_aiSkipTarget ||
                DependencyCompatibility.IsSecondChanceDownedTarget(old) || !ai.IsEnemy(old) ||
                ai.m_timeSinceSensedTargetCreature > RecentSenseSeconds) return;
            var oldAi = old.GetBaseAI();
            if (oldAi != null && oldAi.IsSleeping()) return;
            Vector3 selfPosition = self.transform.position;
            float candidateDistance = (candidate.transform.position - selfPosition).sqrMagnitude;
            // A candidate within 4 m (16 squared) always wins.
            if (candidateDistance <= ImmediateThreatDistanceSquared) return;
            float oldDistance = (old.transform.position - selfPosition).sqrMagnitude;
            // Example: with the candidate at 10 m (100), an old target at 11.5 m (132.25 ≤ 144) is
            // kept, while one at 12.5 m (156.25) gives way.
            if (oldDistance <= candidateDistance * MaxOldToNewDistanceSquaredRatio) candidate = old;
        }
    }
}
