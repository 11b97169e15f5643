using HarmonyLib;
using UnityEngine;

namespace SolriTia.Patches
{
	[HarmonyPatch]
	internal static class BossCombatPatches
	{
		private static bool BossCombatEnabled()
		{
			// A missing config entry counts as enabled, while the phases option below counts as
			// disabled when it is missing.
			return SolriTia.Config.MonsterMayhemConfig.EnableBossCombatProfiles == null || SolriTia.Config.MonsterMayhemConfig.EnableBossCombatProfiles.Value;
		}

		private static void ScaleDamage(HitData hit, float factor)
		{
			if (hit == null)
			{
				return;
			}

			// Negative factors are clamped to 0, so scaling can zero a hit but never turn damage
			// into healing. For example, a factor of 1.5 turns 20 slash into 30.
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

		[HarmonyPatch(typeof(Character), "RPC_Damage")]
		private static class Character_RPC_Damage_BossCombat
		{
			[HarmonyPrefix]
			private static void Prefix(Character __instance, HitData hit)
			{
				bool bossCombatEnabled = BossCombatPatches.BossCombatEnabled();
				bool bossPhasesEnabled = SolriTia.Config.MonsterMayhemConfig.EnableBossPhases != null && SolriTia.Config.MonsterMayhemConfig.EnableBossPhases.Value;
				if (__instance != null && hit != null && (bossCombatEnabled || bossPhasesEnabled))
				{
					ZNetView nview = __instance.GetComponent<ZNetView>();
					if (nview != null && nview.IsValid() && nview.IsOwner())
					{
						Character attacker = (hit.HaveAttacker() ? hit.GetAttacker() : null);
						BossCombatRuntime attackerRuntime = (attacker != null) ? attacker.GetComponent<BossCombatRuntime>() : null;
						// Only the attacker's outgoing factor scales the hit. Self damage is
						// ignored, and a factor of about 1 skips the multiplication.
						if (attackerRuntime != null && attacker != __instance)
						{
							attackerRuntime.MarkCombatActivity();
							float outgoingDamageFactor = attackerRuntime.GetOutgoingDamageFactor();
							if (!Mathf.Approximately(outgoingDamageFactor, 1f))
							{
								BossCombatPatches.ScaleDamage(hit, outgoingDamageFactor);
							}
						}

						// The target's runtime is marked too, so a boss being hit counts as in
						// combat even when it has not attacked.
						BossCombatRuntime targetRuntime = __instance.GetComponent<BossCombatRuntime>();
						if (targetRuntime != null)
						{
							targetRuntime.MarkCombatActivity();
						}
					}
				}
			}
		}

		[HarmonyPatch(typeof(Attack), "OnAttackTrigger")]
		private static class Attack_OnAttackTrigger_BossSpawner
		{
			[HarmonyPostfix]
			private static void Postfix(Attack __instance)
			{
				BossEncounterEventService.OnAttackTrigger(__instance);
			}
		}

		[HarmonyPatch(typeof(Player), "Start")]
		private static class Player_Start_BossCurseRpc
		{
			[HarmonyPostfix]
			private static void Postfix(Player __instance)
			{
				BossBattleCurseService.RegisterPlayer(__instance);
			}
		}
	}
}
