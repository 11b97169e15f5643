/*
 * Hooks the game's taming, mount, saddle, feeding-container and combat methods through Harmony and
 * hands each call to the mod's taming services. A prefix that returns false skips the game's
 * method, and whatever it puts in __result becomes the caller's return value. Values captured
 * before a method runs reach that patch's postfix or finalizer through __state, so services can
 * compare the before and after states. Patches whose target may be absent resolve it in
 * TargetMethod and check it in Prepare, so a missing method skips only that patch. Interaction
 * prefixes try handlers in a fixed order and stop at the first one that reports it handled the
 * call.
 */
using HarmonyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace SolriTia.Patches
{
	[HarmonyPatch]
	internal static class TamingPatches
	{
		[HarmonyPatch(typeof(Tameable), "Awake")]
		private static class TameableAwake
		{
			/// <summary>
			/// Priority.First runs this prefix ahead of lower-priority prefixes on Awake, so
			/// binding happens before the game's Awake body runs.
			/// </summary>
			[HarmonyPrefix]
			[HarmonyPriority(Priority.First)]
			private static void Prefix(Tameable __instance)
			{
				SolriTia.Features.Taming.MountInteractionService.BindBeforeAwake(__instance);
			}

			[HarmonyPostfix]
			private static void Postfix(Tameable __instance)
			{
				SolriTia.Features.Taming.TamingRuntimeService.OnTameableAwake(__instance);
			}
		}

		[HarmonyPatch(typeof(ItemDrop), "Awake")]
		private static class ItemDropAwakeGroundFood
		{
			[HarmonyPostfix]
			private static void Postfix(ItemDrop __instance)
			{
				SolriTia.Features.Taming.AnimalGroundFoodRpc.RegisterItem(__instance);
			}
		}

		[HarmonyPatch]
		private static class ItemDropStartGroundFood
		{
			/// <summary>
			/// DeclaredMethod finds Start only when ItemDrop itself declares it. Otherwise Prepare
			/// returns false and only the Awake postfix registers items. When both exist,
			/// RegisterItem is called twice for the same item.
			/// </summary>
			private static MethodBase TargetMethod()
			{
				return AccessTools.DeclaredMethod(typeof(ItemDrop), "Start", Type.EmptyTypes);
			}

			private static bool Prepare()
			{
				return TargetMethod() != null;
			}

			[HarmonyPostfix]
			private static void Postfix(ItemDrop __instance)
			{
				SolriTia.Features.Taming.AnimalGroundFoodRpc.RegisterItem(__instance);
			}
		}

		[HarmonyPatch(typeof(Tameable), "Tame")]
		private static class TameableTame
		{
			[HarmonyPrefix]
			private static bool Prefix(Tameable __instance, out bool __state)
			{
				// Records the tamed state before Tame runs, so ReportCompletion receives the state
				// from before the call.
				__state = SolriTia.Features.Taming.TamingInteractionService.HasReadyTameable(__instance) && __instance.IsTamed();
				// Minibosses are never tamed through this method: returning false skips the game's
				// Tame. The postfix still runs and re-checks IsTamed itself.
				if (__instance != null && ProceduralMinibossService.IsMiniboss(__instance.GetComponent<Character>()))
				{
					return false;
				}

				// A true result means the service completed the tame itself, so the game's Tame is
				// skipped.
				return !SolriTia.Features.Taming.TamingRuntimeService.TryCompleteNonMonsterAiTame(__instance);
			}

			[HarmonyPostfix]
			private static void Postfix(Tameable __instance, bool __state)
			{
				// Postfixes run even when the prefix skipped the original, so the tamed state is
				// checked again here instead of being assumed.
				if (SolriTia.Features.Taming.TamingInteractionService.HasReadyTameable(__instance) && __instance.IsTamed())
				{
					SolriTia.Features.Taming.TamingRuntimeService.OnTamed(__instance);
					SolriTia.Features.Taming.TamingSkillRuntimeService.ReportCompletion(__instance, __state);
				}
			}
		}

		[HarmonyPatch(typeof(Tameable), "TamingUpdate")]
		private static class TameableTamingUpdate
		{
			[HarmonyPrefix]
			private static bool Prefix(Tameable __instance, ref SolriTia.Features.Taming.TamingSkillRuntimeService.TickState __state)
			{
				// State is set to default first, so the postfix and finalizer get a defined value
				// even when the miniboss branch skips the original.
				__state = default(SolriTia.Features.Taming.TamingSkillRuntimeService.TickState);
				if (__instance != null && ProceduralMinibossService.IsMiniboss(__instance.GetComponent<Character>()))
				{
					return false;
				}

				__state = SolriTia.Features.Taming.TamingSkillRuntimeService.CaptureTick(__instance);
				return true;
			}

			[HarmonyPostfix]
			private static void Postfix(Tameable __instance, SolriTia.Features.Taming.TamingSkillRuntimeService.TickState __state)
			{
				SolriTia.Features.Taming.TamingSkillRuntimeService.CompleteTick(__instance, in __state);
			}

			/// <summary>
			/// The finalizer runs after the postfix on every path, including when the original or
			/// the postfix throws. RestoreTick therefore always follows CompleteTick on a normal
			/// run. Returning __exception rethrows it unchanged, and null means nothing was thrown.
			/// </summary>
			[HarmonyFinalizer]
			private static Exception Finalizer(Tameable __instance, SolriTia.Features.Taming.TamingSkillRuntimeService.TickState __state, Exception __exception)
			{
				SolriTia.Features.Taming.TamingSkillRuntimeService.RestoreTick(__instance, in __state);
				return __exception;
			}
		}

		[HarmonyPatch]
		private static class TameableDecreaseRemainingTime
		{
			private static MethodBase TargetMethod()
			{
				return AccessTools.Method(typeof(Tameable), "DecreaseRemainingTime", new Type[1] { typeof(float) });
			}

			private static bool Prepare()
			{
				return TargetMethod() != null;
			}

			[HarmonyPrefix]
			private static void Prefix(Tameable __instance, ref float __0)
			{
				// __0 is the float argument by position. Changing it by ref changes the amount the
				// game's DecreaseRemainingTime then applies.
				SolriTia.Features.Taming.TamingSkillRuntimeService.AdjustTamingDelta(__instance, ref __0);
			}
		}

		[HarmonyPatch(typeof(Procreation), "MakePregnant")]
		private static class ProcreationMakePregnant
		{
			[HarmonyPrefix]
			private static void Prefix(Procreation __instance, out long __state)
			{
				// The value captured before MakePregnant runs is handed to ReportPregnancy
				// afterwards.
				__state = SolriTia.Features.Taming.TamingSkillRuntimeService.CapturePregnancy(__instance);
			}

			[HarmonyPostfix]
			private static void Postfix(Procreation __instance, long __state)
			{
				SolriTia.Features.Taming.TamingSkillRuntimeService.ReportPregnancy(__instance, __state);
			}
		}

		[HarmonyPatch]
		private static class TameableDropSaddle
		{
			private static bool Prepare()
			{
				return AccessTools.Method(typeof(Tameable), "DropSaddle", new Type[1] { typeof(Vector3) }) != null;
			}

			private static MethodBase TargetMethod()
			{
				return AccessTools.Method(typeof(Tameable), "DropSaddle", new Type[1] { typeof(Vector3) });
			}

			[HarmonyPrefix]
			private static bool Prefix(Tameable __instance)
			{
				// When removal is blocked the prefix returns false, so DropSaddle never runs.
				return !SolriTia.Features.Taming.MountInventoryService.ShouldBlockSaddleRemoval(__instance);
			}
		}

		[HarmonyPatch]
		private static class HumanoidUseMountSaddleFallback
		{
			private static MethodBase TargetMethod()
			{
				return AccessTools.Method(typeof(Humanoid), "UseItem", new Type[3]
				{
					typeof(Inventory),
					typeof(ItemDrop.ItemData),
					typeof(bool)
				});
			}

			private static bool Prepare()
			{
				return TargetMethod() != null;
			}

			[HarmonyPrefix]
			private static bool Prefix(Humanoid __instance, Inventory inventory, ItemDrop.ItemData item, bool fromInventoryGui)
			{
				// Only uses by the local player that do not come from the inventory GUI are
				// considered. Every other case falls through to the game's UseItem.
				if (__instance == null || item == null || fromInventoryGui || Player.m_localPlayer == null || __instance != Player.m_localPlayer)
				{
					return true;
				}

				// A null inventory argument falls back to the player's own inventory. The item
				// must be in both that inventory and the player's inventory before anything is
				// applied to the creature.
				Inventory targetInventory = inventory ?? __instance.GetInventory();
				if (targetInventory == null || !targetInventory.ContainsItem(item) || !__instance.GetInventory().ContainsItem(item))
				{
					return true;
				}

				GameObject hoverObject = __instance.GetHoverObject();
				// The tameable is looked up on the hovered object or one of its parents, and is
				// null when nothing is hovered. IsMatchingSaddleItem receives it possibly null.
				Tameable tameable = ((!(hoverObject != null)) ? null : hoverObject.GetComponentInParent<Tameable>());
				if (!SolriTia.Features.Taming.MountInventoryService.IsMatchingSaddleItem(tameable, item))
				{
					SolriTia.Features.Taming.MountInventoryService.DiagnoseSaddleMismatch(tameable, item);
					return true;
				}

				if (!SolriTia.Features.Taming.MountInteractionService.InRange(tameable, __instance))
				{
					return true;
				}

				if (!tameable.UseItem(__instance, item))
				{
					return true;
				}

				// This line is reached only after the tameable accepted the item. The animation
				// plays and the game's UseItem is skipped, so the item is not handled a second
				// time.
				__instance.DoInteractAnimation(hoverObject);
				return false;
			}
		}

		[HarmonyPatch(typeof(Tameable), "GetHoverText")]
		private static class TameableHover
		{
			[HarmonyPrefix]
			private static void Prefix(Tameable __instance)
			{
				// Runs before the game builds its hover text. The postfix then appends the mod's
				// pet text to whatever the game produced.
				SolriTia.Features.Taming.TamingRuntimeService.EnforceStanceOwnership(__instance);
			}

			[HarmonyPostfix]
			private static void Postfix(Tameable __instance, ref string __result)
			{
				SolriTia.Features.Taming.TamingInteractionService.AppendPetHover(__instance, ref __result);
			}
		}

		[HarmonyPatch(typeof(Tameable), "Interact", new Type[]
		{
			typeof(Humanoid),
			typeof(bool),
			typeof(bool)
		})]
		private static class TameableInteract
		{
			[HarmonyPrefix]
			[HarmonyAfter(new string[] { "modder.pathofvalheiman" })]
			private static bool Prefix(Tameable __instance, Humanoid user, bool hold, bool alt, ref bool __result)
			{
				bool result;
				if (__instance != null && SolriTia.Compatibility.PathOfValheimanCompatibility.OwnsCompanion(__instance.m_nview))
				{
					SolriTia.Features.Taming.TamingRuntimeService.RestoreVanillaCommand(__instance);
					return true;
				}

				// Only a single press invalidates the hover state before the handlers run. A hold
				// leaves it as is.
				if (!hold)
				{
					SolriTia.Features.Taming.TamingInteractionService.InvalidateHover(__instance);
				}

				// Handlers run in a fixed order: juvenile growth, mount, mount inventory, then
				// stance. The first to return true supplies __result and skips the original, so
				// the order sets precedence; for example, a mount interaction wins over opening
				// the mount's inventory.
				if (SolriTia.Features.Taming.TamingInteractionService.TryHandleJuvenileGrowth(__instance, user, hold, alt, out result))
				{
					__result = result;
					return false;
				}

				if (SolriTia.Features.Taming.MountInteractionService.TryInteract(__instance, user, hold, alt, out result))
				{
					__result = result;
					return false;
				}

				if (SolriTia.Features.Taming.TamingInteractionService.TryHandleMountInventory(__instance, user, hold, out result))
				{
					__result = result;
					return false;
				}

				// Tameables outside stance management go to the game's Interact unchanged. Managed
				// ones have stance ownership enforced before the toggle is tried.
				if (!SolriTia.Features.Taming.TamingInteractionService.ShouldManageStance(__instance))
				{
					return true;
				}

				SolriTia.Features.Taming.TamingRuntimeService.EnforceStanceOwnership(__instance);
				if (SolriTia.Features.Taming.TamingInteractionService.TryHandleStanceToggle(__instance, user, hold, alt, out result))
				{
					__result = result;
					return false;
				}

				return true;
			}
		}

		[HarmonyPatch(typeof(Sadle), "GetHoverText")]
		private static class SaddleHover
		{
			[HarmonyPostfix]
			private static void Postfix(Sadle __instance, ref string __result)
			{
				// The saddle shows the creature's hover text only when it is the saddle the
				// tameable has registered and the creature is ready and tamed. Any other saddle
				// keeps the game's text.
				Tameable tameable = __instance.GetComponentInParent<Tameable>();
				Sadle saddle;
				if (SolriTia.Features.Taming.TamingInteractionService.HasReadyTameable(tameable) && SolriTia.Features.Taming.MountInteractionService.TryGet(tameable, out saddle) && saddle == __instance && tameable.IsTamed())
				{
					__result = tameable.GetHoverText();
				}
			}
		}

		[HarmonyPatch(typeof(Sadle), "Interact", new Type[]
		{
			typeof(Humanoid),
			typeof(bool),
			typeof(bool)
		})]
		private static class SaddleInteract
		{
			[HarmonyPrefix]
			private static bool Prefix(Sadle __instance, Humanoid __0, bool __1, bool __2, ref bool __result)
			{
				// While this flag is set the prefix steps aside and the game's saddle Interact
				// runs. Otherwise interaction with a matching tamed saddle is redirected to
				// tameable.Interact below.
				if (SolriTia.Features.Taming.MountInteractionService.NativeSaddleInteraction)
				{
					return true;
				}

				Tameable tameable = __instance.GetComponentInParent<Tameable>();
				Sadle saddle;
				if (!SolriTia.Features.Taming.TamingInteractionService.HasReadyTameable(tameable) || !SolriTia.Features.Taming.MountInteractionService.TryGet(tameable, out saddle) || saddle != __instance || !tameable.IsTamed())
				{
					return true;
				}

				__result = tameable.Interact(__0, __1, __2);
				return false;
			}
		}

		[HarmonyPatch(typeof(BaseAI), "FindEnemy")]
		private static class BaseAI_FindEnemy_TamedStance
		{
			[HarmonyPostfix]
			private static void Postfix(BaseAI __instance, ref Character __result)
			{
				// The controller's ResolveEnemy receives the game's chosen target, and its return
				// value replaces that target for registered AIs.
				if (__instance != null && SolriTia.Features.Taming.TamedStanceController.TryGetRegistered(__instance, out var controller))
				{
					__result = controller.ResolveEnemy(__result);
				}
			}
		}

		[HarmonyPatch]
		private static class AnimalAI_UpdateAI_TamedStance
		{
			private static MethodBase TargetMethod()
			{
				// Patched only when AnimalAI declares its own UpdateAI. __0 is that float
				// argument, passed through to AfterAnimalAiUpdate.
				return AccessTools.DeclaredMethod(typeof(AnimalAI), "UpdateAI", new Type[1] { typeof(float) });
			}

			private static bool Prepare()
			{
				return TargetMethod() != null;
			}

			[HarmonyPrefix]
			private static void Prefix(AnimalAI __instance)
			{
				if (__instance != null && SolriTia.Features.Taming.TamedStanceController.TryGetRegistered(__instance, out var controller))
				{
					controller.BeforeAnimalAiUpdate();
				}
			}

			[HarmonyPostfix]
			private static void Postfix(AnimalAI __instance, float __0)
			{
				if (__instance != null && SolriTia.Features.Taming.TamedStanceController.TryGetRegistered(__instance, out var controller))
				{
					controller.AfterAnimalAiUpdate(__0);
				}
			}
		}

		[HarmonyPatch(typeof(Character), "RPC_Damage")]
		private static class Character_RPC_Damage_TamedStance
		{
			[HarmonyPrefix]
			private static void Prefix(Character __instance, HitData hit)
			{
				// Ignores hits without an attacker. Notifications happen only where the
				// character's view is valid and owned locally, and self-inflicted hits are
				// skipped.
				if (__instance == null || hit == null || !hit.HaveAttacker())
				{
					return;
				}

				ZNetView nview = __instance.GetComponent<ZNetView>();
				if (nview == null || !nview.IsValid() || !nview.IsOwner())
				{
					return;
				}

				Character attacker = hit.GetAttacker();
				if (attacker == null || attacker == __instance)
				{
					return;
				}

				// Runs before the game applies the damage. It tells the combat context, marks
				// activity for update optimization, and informs the creature's own stance
				// controller if it has one.
				SolriTia.Features.Taming.TamedCombatContext.NotifyDamage(__instance, attacker);
				SolriTia.Features.Optimization.CreatureUpdateOptimizationService.NotifyActivity(__instance);
				SolriTia.Features.Taming.TamedStanceController controller = __instance.GetComponent<SolriTia.Features.Taming.TamedStanceController>();
				if (controller != null)
				{
					controller.NotifyAttacked(attacker);
				}
			}
		}

		[HarmonyPatch(typeof(Container), "Awake")]
		private static class ContainerAwake
		{
			[HarmonyPostfix]
			[HarmonyPriority(Priority.Last)]
			private static void Postfix(Container __instance)
			{
				if (!(__instance == null || SolriTia.Features.Taming.MountInventoryService.IsMountContainer(__instance) || SolriTia.Compatibility.OdinHorseCompatibility.OwnsContainer(__instance)) && !SolriTia.Compatibility.PathOfValheimanCompatibility.OwnsContainer(__instance))
				{
					ZNetView nview = __instance.m_nview;
					if (nview != null)
					{
						if (nview.IsValid())
						{
							RegisterForFeeding(__instance);
						}
						else if (__instance.gameObject.activeInHierarchy)
						{
							// When the view is not valid yet, registration is retried one frame
							// later through a coroutine, which Unity can only start on an active
							// object. An inactive container with an invalid view is not registered
							// here.
							__instance.StartCoroutine(RetryFeedingRegistration(__instance));
						}
					}
				}
			}

			private static IEnumerator RetryFeedingRegistration(Container container)
			{
				// Waits one frame, then registers without checking the view's validity again.
				yield return null;
				RegisterForFeeding(container);
			}

			private static void RegisterForFeeding(Container container)
			{
				// Each feeding container is added to both the feed runtime and the container
				// index.
				SolriTia.Features.Taming.AnimalFeedRuntime.RegisterContainer(container);
				SolriTia.Features.Taming.AnimalContainerIndex.Register(container);
			}
		}

		[HarmonyPatch(typeof(Container), "GetHoverText")]
		private static class ContainerHover
		{
			[HarmonyPostfix]
			private static void Postfix(Container __instance, ref string __result)
			{
				// A mount container shows the creature's hover text when the creature is ready,
				// saddled and tamed, and otherwise keeps the game's text. In neither case is
				// feeding text appended.
				if (SolriTia.Features.Taming.MountInventoryService.IsMountContainer(__instance))
				{
					Tameable tameable = __instance.GetComponent<Tameable>();
					Sadle saddle;
					if (SolriTia.Features.Taming.TamingInteractionService.HasReadyTameable(tameable) && SolriTia.Features.Taming.MountInteractionService.TryGet(tameable, out saddle) && tameable.IsTamed())
					{
						__result = tameable.GetHoverText();
					}
					return;
				}

				if (!(SolriTia.Compatibility.OdinHorseCompatibility.OwnsContainer(__instance) || SolriTia.Compatibility.PathOfValheimanCompatibility.OwnsContainer(__instance)))
				{
					SolriTia.Features.Taming.TamingInteractionService.AppendContainerHover(__instance, ref __result);
				}
			}
		}

		[HarmonyPatch(typeof(Container), "Interact", new Type[]
		{
			typeof(Humanoid),
			typeof(bool),
			typeof(bool)
		})]
		private static class ContainerInteract
		{
			[HarmonyPrefix]
			private static bool Prefix(Container __instance, Humanoid character, bool hold, bool alt, ref bool __result)
			{
				bool result;
				if (SolriTia.Features.Taming.MountInventoryService.IsMountContainer(__instance))
				{
					// OpeningStorage lets the game's Interact open the mount's storage. Otherwise
					// a ready, saddled, tamed mount gets the interaction, and any other mount
					// container refuses it with false.
					if (SolriTia.Features.Taming.MountInteractionService.OpeningStorage)
					{
						return true;
					}

					Tameable tameable = __instance.GetComponent<Tameable>();
					Sadle saddle;
					if (SolriTia.Features.Taming.TamingInteractionService.HasReadyTameable(tameable) && SolriTia.Features.Taming.MountInteractionService.TryGet(tameable, out saddle) && tameable.IsTamed())
					{
						__result = tameable.Interact(character, hold, alt);
						return false;
					}

					__result = false;
					return false;
				}

				if (SolriTia.Compatibility.OdinHorseCompatibility.OwnsContainer(__instance) || SolriTia.Compatibility.PathOfValheimanCompatibility.OwnsContainer(__instance))
				{
					return true;
				}

				// For the remaining containers, a handled interaction returns its result and skips
				// the game's method. Anything unhandled goes to the game's Interact.
				if (!SolriTia.Features.Taming.TamingInteractionService.TryHandleContainerInteract(__instance, character, hold, out result))
				{
					return true;
				}

				__result = result;
				return false;
			}
		}
	}
}
