/*
 * Connects the creature-navigation services to the game through Harmony. When a character is
 * destroyed, its entries are dropped from the traversal, path-recovery, ledge-descent and
 * obstacle-target services. Around MonsterAI.UpdateAI, the prefix begins a fear tick and hands its
 * state through __state to the postfix and the finalizer. The postfix then updates climbing and
 * runs the per-tick services. A last-priority postfix on BaseAI.FindEnemy lets the hysteresis
 * service replace the enemy that was chosen.
 */
namespace SolriTia.Features.AI
{
    using System;
    using System.Reflection;
    using SolriTia.Features.Taming;
    using HarmonyLib;

    [HarmonyPatch]
    internal static class MonsterNavigationPatches
    {
        /// <summary>
        /// This prefix runs before the game's own OnDestroy, while the character is still intact.
        /// Without it, the services would keep dictionary entries keyed by destroyed creatures.
        /// </summary>
        [HarmonyPatch(typeof(Character), nameof(Character.OnDestroy))]
        [HarmonyPrefix]
        private static void CharacterDestroyed(Character __instance)
        {
            MonsterTraversalService.MonsterClimbing.Remove(__instance);
            MonsterPathRecoveryService.Remove(__instance);
            MonsterSafeLedgeDescentService.Remove(__instance);
            MonsterObstacleTargetService.Remove(__instance);
        }

        [HarmonyPatch]
        private static class MonsterAIUpdateAIRecovery
        {
            private static MethodBase TargetMethod() =>
                AccessTools.DeclaredMethod(typeof(MonsterAI), nameof(MonsterAI.UpdateAI), new[] { typeof(float) });
            /// <summary>
            /// Returning false when the UpdateAI(float) overload is not found makes Harmony skip
            /// this patch class instead of failing.
            /// </summary>
            private static bool Prepare() => TargetMethod() != null;

            [HarmonyPrefix]
            private static void Prefix(MonsterAI __instance,
                out TamedStanceController.MonsterFearTickState __state) =>
                __state = TamedStanceController.BeginMonsterFearTick(__instance);

            [HarmonyPostfix]
            private static void Postfix(MonsterAI __instance, bool __result,
                ref TamedStanceController.MonsterFearTickState __state)
            {
                TamedStanceController.EndMonsterFearTick(__instance, ref __state);
                // Keep this independent of the elapsed-time return value.
                MonsterTraversalService.MonsterClimbing.Update(__instance.m_character);
                // The three per-tick services run only on calls where UpdateAI returned true. The
                // climbing update above runs on every call.
                if (__result) {
                    MonsterPathRecoveryService.OnAiTick(__instance);
                    MonsterSafeLedgeDescentService.OnAiTick(__instance);
                    MonsterObstacleTargetService.OnAiTick(__instance);
                }
            }

            /// <summary>
            /// Harmony runs the finalizer whether or not UpdateAI throws, so the fear tick is also
            /// ended when an exception cuts the postfix off. Returning the exception unchanged lets
            /// it propagate.
            /// </summary>
            [HarmonyFinalizer]
            private static Exception Finalizer(MonsterAI __instance,
                ref TamedStanceController.MonsterFearTickState __state, Exception __exception)
            {
                TamedStanceController.EndMonsterFearTick(__instance, ref __state);
                return __exception;
            }
        }

        // The old target is kept when it was recently sensed, is still a valid enemy and lies
        // within 120% of the new target's distance, unless the new one is an immediate threat.
        [HarmonyPatch(typeof(BaseAI), nameof(BaseAI.FindEnemy))]
        private static class BaseAIFindEnemyHysteresis
        {
            /// <summary>
            /// Last priority places this postfix after the other FindEnemy postfixes, so it sees
            /// their final choice and can replace it.
            /// </summary>
            [HarmonyPriority(Priority.Last)]
            [HarmonyPostfix]
            private static void Postfix(BaseAI __instance, ref Character __result) =>
                MonsterTargetHysteresisService.RetainCurrentTarget(__instance, ref __result);
        }
    }
}
