/*
 * Assigns configured factions right after each Character's Awake runs.
 */
using HarmonyLib;

[HarmonyPatch(typeof(Character), "Awake")]
public static class Character_Awake_CreatureFactionPatch {
  private static void Postfix(Character __instance) {
    CreatureFactionRegistry.Apply(__instance);
  }
}
