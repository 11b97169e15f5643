/*
 * Harmony prefix on BaseAI.IsEnemy: returning false skips the game's check and uses the faction
 * registry's answer; true lets the game decide.
 */
using HarmonyLib;
using UnityEngine;

[HarmonyPatch(typeof(BaseAI), nameof(BaseAI.IsEnemy), typeof(Character), typeof(Character))]
public static class BaseAI_IsEnemy_CustomFactionPatch {
  private static bool Prefix(Character a, Character b, ref bool __result) {
    if (a == null || b == null) return true;
    if (CustomFactionRegistry.TryResolveEnemyOverride(a, b, out __result)) return false;
    return true;
  }
}
