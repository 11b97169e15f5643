/*
 * Brackets CharacterDrop.GenerateDropList with LootDropLimitService: the prefix, ordered last,
 * prepares a state, the postfix and finalizer hand it to Restore, and after a run without an
 * exception the finalizer passes the result to EnforceFinalTrophyLimit with the state's guaranteed
 * trophy.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia.Patches
{
	[HarmonyPatch(typeof(CharacterDrop), "GenerateDropList")]
	internal static class CharacterDrop_GenerateDropList_MmSelection
	{
		[HarmonyPrefix]
		[HarmonyPriority(Priority.Last)]
		private static void Prefix(CharacterDrop __instance, out LootDropLimitService.GenerationState __state)
		{
			__state = LootDropLimitService.Prepare(__instance);
		}

		[HarmonyPostfix]
		[HarmonyPriority(Priority.First)]
		private static void Postfix(LootDropLimitService.GenerationState __state)
		{
			LootDropLimitService.Restore(__state);
		}

		[HarmonyFinalizer]
		[HarmonyPriority(Priority.Last)]
		private static Exception Finalizer(
			Exception __exception,
			LootDropLimitService.GenerationState __state,
			ref List<KeyValuePair<GameObject, int>> __result)
		{
			// Harmony skips postfixes when the original method throws, so Restore is repeated here
			// to run in that case too; returning the exception rethrows it.
			LootDropLimitService.Restore(__state);
			if (__exception == null)
			{
				LootDropLimitService.EnforceFinalTrophyLimit(__result, __state?.GuaranteedTrophy);
			}
			return __exception;
		}
	}
}
