/*
 * Harmony postfixes that give characters chosen by ProceduralMinibossService a runtime component,
 * keep its visuals and change their names. On Character.Awake the component is added when the
 * service allows it. After LevelEffects sets up level visuals, a miniboss's runtime gets the
 * effects transform. Any non-empty service name replaces the GetHoverName result.
 */
using System;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace SolriTia.Patches
{
    [HarmonyPatch]
    internal static class ProceduralMinibossPatches
    {
        [HarmonyPatch(typeof(Character), "Awake")]
        private static class AttachRuntime
        {
            [HarmonyPostfix]
            private static void Postfix(Character __instance)
            {
                if (!ProceduralMinibossService.ShouldAttachRuntime(__instance)) return;
                // The check stops an Awake on an object that already carries the component from
                // adding a second one.
                if (__instance.GetComponent<ProceduralMinibossRuntime>() == null)
                    __instance.gameObject.AddComponent<ProceduralMinibossRuntime>();
            }
        }

        [HarmonyPatch]
        private static class RestoreMinibossVisualAfterLevelEffects
        {
            private static MethodBase TargetMethod()
            { return AccessTools.Method(typeof(LevelEffects), "SetupLevelVisualization", new Type[] { typeof(int) }); }
            /// <summary>
            /// Returning false makes Harmony skip this patch when no SetupLevelVisualization(int)
            /// is found, instead of failing.
            /// </summary>
            private static bool Prepare() { return TargetMethod() != null; }

            [HarmonyPostfix]
            private static void Postfix(LevelEffects __instance)
            {
                if (__instance == null) return;
                Character character = __instance.GetComponentInParent<Character>();
                if (character == null || !ProceduralMinibossService.IsMiniboss(character)) return;
                ProceduralMinibossRuntime runtime = character.GetComponent<ProceduralMinibossRuntime>();
                if (runtime != null) runtime.OnLevelEffectsApplied(__instance.transform);
            }
        }

        [HarmonyPatch]
        private static class NamePostfix
        {
            private static MethodBase TargetMethod()
            { return AccessTools.Method(typeof(Character), "GetHoverName"); }
            private static bool Prepare() { return TargetMethod() != null; }

            [HarmonyPostfix]
            private static void Postfix(Character __instance, ref string __result)
            {
                string name = ProceduralMinibossService.GetName(__instance);
                if (!string.IsNullOrEmpty(name)) __result = name;
            }
        }
    }
}
