/*
 * Harmony patches for objects that KvasturBuildableService identifies as Kvastur. These never
 * report hunger, and unless they carry a TamedStanceController they target only the creature they
 * are told to retaliate against. They deal scaled damage and are removed by the local player
 * through a custom RPC instead of the normal removal path.
 */
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace SolriTia.Patches;

[HarmonyPatch]
internal static class KvasturPatches
{
    /// <summary>
    /// The factor is clamped to [0, 1], so it can only reduce damage: 1.5 becomes 1 and -0.2
    /// becomes 0.
    /// </summary>
    private static void ScaleDamage(HitData? hit, float factor)
    {
        if (hit == null) return;
        factor = Mathf.Clamp01(factor);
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

    [HarmonyPatch(typeof(Tameable), "IsHungry")]
    private static class Tameable_IsHungry_Kvastur
    {
        [HarmonyPostfix]
        private static void Postfix(Tameable __instance, ref bool __result)
        {
            if (KvasturBuildableService.IsKvastur(__instance))
                __result = false;
        }
    }

    [HarmonyPatch(typeof(Character), "RPC_Damage")]
    private static class Character_RPC_Damage_Kvastur
    {
        [HarmonyPrefix]
        private static void Prefix(Character __instance, HitData hit)
        {
            if (__instance == null || hit == null) return;
            ZNetView nv = __instance.GetComponent<ZNetView>();
            // Only the owning peer continues, so the attack notice and the damage scaling happen
            // once per hit.
            if (nv == null || !nv.IsValid() || !nv.IsOwner()) return;

            Character? attacker = hit.HaveAttacker() ? hit.GetAttacker() : null;
            // A tamed Kvastur, one with a TamedStanceController, gets no attack notice and is left
            // to its stance logic.
            if (KvasturBuildableService.IsKvastur(__instance.gameObject) && attacker != null &&
                __instance.GetComponent<Features.Taming.TamedStanceController>() == null)
            {
                KvasturRuntimeBehaviour? runtime = __instance.GetComponent<KvasturRuntimeBehaviour>();
                if (runtime != null) runtime.NotifyAttacked(attacker);
            }

            // Outgoing damage from a Kvastur is scaled whether or not it is tamed.
            if (attacker != null && KvasturBuildableService.IsKvastur(attacker.gameObject))
                ScaleDamage(hit, KvasturBuildableService.DamageMultiplier);
        }
    }

    [HarmonyPatch(typeof(BaseAI), "FindEnemy")]
    private static class BaseAI_FindEnemy_Kvastur
    {
        [HarmonyPostfix]
        private static void Postfix(BaseAI __instance, ref Character? __result)
        {
            if (__instance == null || !KvasturBuildableService.IsKvastur(__instance.gameObject)) return;
            if (__instance.GetComponent<Features.Taming.TamedStanceController>() != null) return;
            KvasturRuntimeBehaviour? runtime = __instance.GetComponent<KvasturRuntimeBehaviour>();
            // The vanilla target choice is replaced outright, so with no runtime or no retaliation
            // target the result is null and it picks no enemy on its own.
            __result = runtime != null ? runtime.GetRetaliationTarget() : null;
        }
    }

    [HarmonyPatch(typeof(Player), "RemovePiece")]
    private static class Player_RemovePiece_Kvastur
    {
        private static readonly FieldInfo RemoveRayMask = AccessTools.Field(typeof(Player), "m_removeRayMask");
        [HarmonyPrefix]
        private static bool Prefix(Player __instance, ref bool __result)
        {
            // Returning true lets the original RemovePiece run; only the local player with a live
            // camera is handled here.
            if (__instance == null || __instance != Player.m_localPlayer || GameCamera.instance == null) return true;
            // If the field cannot be found, a fixed fallback mask is used.
            int mask = RemoveRayMask is not null ? (int)RemoveRayMask.GetValue(__instance) : -5;
            // A 50-unit ray from the camera; a miss or a non-Kvastur piece leaves removal to the
            // original method.
            if (!Physics.Raycast(GameCamera.instance.transform.position, GameCamera.instance.transform.forward, out RaycastHit hit, 50f, mask)) return true;
            Piece? piece = hit.collider != null ? hit.collider.GetComponentInParent<Piece>() : null;
            if (piece == null || !KvasturBuildableService.IsKvastur(piece.gameObject)) return true;

            // From here the original is always skipped, and the result stays false unless the RPC
            // is sent.
            __result = false;
            // Preserve every native removal invariant instead of bypassing it.
            if (!(KvasturBuildableService.Enabled && piece.m_canBeRemoved && piece.CanBeRemoved() && __instance.m_eye != null) || Vector3.Distance(hit.point, __instance.m_eye.position) >= __instance.m_maxPlaceDistance) return false;
            // Only the recorded creator may remove it, and a creator ID of 0 blocks removal.
            if (piece.GetCreator() == 0L || piece.GetCreator() != __instance.GetPlayerID()) return false;
            if (!PrivateArea.CheckAccess(piece.transform.position, 0f, true, false)) return false;
            ZNetView zn = piece.GetComponent<ZNetView>();
            if (zn == null || !zn.IsValid()) return false;
            // The removal is requested through the piece's ZNetView and carries the remover's
            // player ID.
            zn.InvokeRPC("BMM_KvasturRemove_v1", __instance.GetPlayerID());
            __result = true;
            return false;
        }
    }
}
