/*
 * Attaches a MinorMutationRuntime to qualifying non-player characters on Awake. On the owning
 * peer, each incoming hit is scaled by the attacker runtime's outgoing damage factor. Miniboss
 * checks keep both patches active when the mutation feature itself is disabled.
 */
using HarmonyLib;
using UnityEngine;

namespace SolriTia.Patches;

[HarmonyPatch]
internal static class MinorMutationPatches
{
    private static void ScaleDamage(HitData? hit, float factor)
    {
        if (hit == null) return;
        // Only negative factors are floored to 0, so factors above 1 increase damage: 1.25 turns
        // 40 slash into 50.
        factor = Mathf.Max(0f, factor);
        hit.m_damage.m_damage *= factor;
        hit.m_damage.m_blunt *= factor;
        hit.m_damage.m_slash *= factor;
        hit.m_damage.m_pierce *= factor;
        hit.m_damage.m_chop *= factor;
        hit.m_damage.m_pickaxe *= factor;
        hit.m_damage.m_fire *= factor;
        hit.m_damage.m_frost *= factor;
        hit.m_damage.m_lightning *= factor;
        hit.m_damage.m_poison *= factor;
        hit.m_damage.m_spirit *= factor;
        hit.m_damage.m_nonPlayer *= factor;
    }

    [HarmonyPatch(typeof(Character), "Awake")]
    private static class Character_Awake_MinorMutation
    {
        [HarmonyPostfix]
        private static void Postfix(Character __instance)
        {
            if (__instance == null) return;
            if (!MinorMutationService.Enabled && !ProceduralMinibossService.IsMiniboss(__instance)) return;
            if (__instance is Player) return;

            string prefabId = MinorMutationService.GetPrefabId(__instance);
            // Characters that have Frozen King phase info never get the runtime.
            if (FrozenKingEncounterService.TryGetPhaseInfo(prefabId, out FrozenKingEncounterService.PhaseInfo _)) return;

            // An ineligible character still gets the runtime if it has an authored boss profile or
            // is a boss.
            if (!MinorMutationService.IsEligible(__instance))
            {
                if (!BossCombatProfileService.HasAuthoredProfile(prefabId) && !__instance.IsBoss()) return;
            }

            // The guard keeps the object at one runtime component.
            if (__instance.GetComponent<MinorMutationRuntime>() == null)
                __instance.gameObject.AddComponent<MinorMutationRuntime>();
        }
    }

    [HarmonyPatch(typeof(Character), "RPC_Damage")]
    private static class Character_RPC_Damage_MinorMutation
    {
        [HarmonyPrefix]
        private static void Prefix(Character __instance, HitData hit)
        {
            if (__instance == null || hit == null) return;
            // Here the miniboss check looks at the attacker, not the character being hit.
            if (!MinorMutationService.Enabled && !ProceduralMinibossService.IsMiniboss(hit.HaveAttacker() ? hit.GetAttacker() : null)) return;
            ZNetView nv = __instance.GetComponent<ZNetView>();
            if (nv == null || !nv.IsValid() || !nv.IsOwner()) return;

            MinorMutationRuntime? runtime = __instance.GetComponent<MinorMutationRuntime>();
            // The victim's runtime effects are ensured before any attacker check, even for hits
            // with no attacker.
            if (runtime != null) runtime.EnsureRuntimeEffects();

            if (!hit.HaveAttacker()) return;
            Character attacker = hit.GetAttacker();
            // Self-inflicted hits are not scaled.
            if (attacker == null || attacker == __instance) return;
            MinorMutationRuntime? attackerRuntime = attacker.GetComponent<MinorMutationRuntime>();
            if (attackerRuntime == null) return;
            float factor = attackerRuntime.GetOutgoingDamageFactor();
            // A factor approximately equal to 1 skips scaling.
            if (!Mathf.Approximately(factor, 1f))
                ScaleDamage(hit, factor);
        }
    }
}
