/*
 * Lets an optimization service decide, on each call, whether MonsterAI and AnimalAI run UpdateAI.
 * Prepare drops the whole patch when the service disallows Harmony patching. The prefix hands the
 * instance and the float argument, by reference, to ShouldRunAi, so the service can change that
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using UnityEngine;
using SolriTia.Features.Optimization;

namespace SolriTia.Patches
{
    [HarmonyPatch]
    internal static class CreatureOptimizationPatches
    {
        [HarmonyPatch]
        private static class NativeUpdateAiThrottle
        {
            private static bool Prepare()
            { return CreatureUpdateOptimizationService.HarmonyPatchAllowed; }

            private static IEnumerable<MethodBase> TargetMethods()
            {
                // Guard both concrete AI types.
                Type[] parameters = new Type[] { typeof(float) };
                MethodInfo monster = AccessTools.DeclaredMethod(typeof(MonsterAI), "UpdateAI", parameters);
                // A type without a declared UpdateAI(float) returning bool is skipped, so zero,
                // one or two methods are patched.
                if (monster != null && monster.ReturnType == typeof(bool)) yield return monster;
                MethodInfo animal = AccessTools.DeclaredMethod(typeof(AnimalAI), "UpdateAI", parameters);
                if (animal != null && animal.ReturnType == typeof(bool)) yield return animal;
            }

            [HarmonyPriority(Priority.HigherThanNormal)]
            private static bool Prefix(BaseAI __instance, ref float __0)
            { return CreatureUpdateOptimizationService.ShouldRunAi(__instance, ref __0); }
        }
    }
}
