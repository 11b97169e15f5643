/*
 * Decides which runtime components a tameable creature gets and whether they run. The decision
 * rests on config switches and on whether another compatibility module owns the creature.
 * OnTameableAwake attaches feeding, stance, optimisation and other services, OnTamed adds the
 * stance pieces to a tamed creature, and ReapplyConfiguration walks every loaded Tameable after a
 * config change to toggle those components. The shared state is a weak table of m_commandable
 * values saved before stance management forces the flag off, so RestoreVanillaCommand can put them
 * back. Reset restores those flags before clearing every dependent service.
 */
using System;
using System.Runtime.CompilerServices;
using SolriTia.Compatibility;
using SolriTia.Config;
using SolriTia.Features.Optimization;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class TamingRuntimeService
    {
        /// <summary>
        /// Weak keys let destroyed Tameables drop out without explicit removal. The field is not
        /// readonly because Reset swaps in a fresh table.
        /// </summary>
        private static ConditionalWeakTable<Tameable, VanillaCommandFlag> OriginalFlags =
            new ConditionalWeakTable<Tameable, VanillaCommandFlag>();

        /// <summary>
        /// Wraps the bool in a class, because ConditionalWeakTable values must be reference types.
        /// </summary>
        private sealed class VanillaCommandFlag
        {
            internal bool Value;
        }

        /// <summary>
        /// For a companion owned through PathOfValheimanCompatibility, any saved flag is restored
        /// and nothing else happens. Otherwise only commandable creatures with a managed stance are
        /// changed: the original flag is saved once, then command is switched off.
        /// </summary>
        internal static void EnforceStanceOwnership(Tameable tameable)
        {
            if (tameable != null &&
                PathOfValheimanCompatibility.OwnsCompanion(tameable.m_nview))
            {
                RestoreVanillaCommand(tameable);
                return;
            }

            if (tameable == null || !tameable.m_commandable ||
                !TamingInteractionService.ShouldManageStance(tameable))
                return;

            // Saving only when no entry exists keeps repeated calls from overwriting it with the
            // false set below. The guard above means the saved value is true.
            if (!OriginalFlags.TryGetValue(tameable, out _))
                OriginalFlags.Add(tameable, new VanillaCommandFlag { Value = tameable.m_commandable });

            tameable.m_commandable = false;
        }

        /// <summary>
        /// A no-op when nothing was saved. Removing the entry stops a second call from reapplying a
        /// stale value and lets a later EnforceStanceOwnership save afresh.
        /// </summary>
        internal static void RestoreVanillaCommand(Tameable tameable)
        {
            if (tameable == null)
                return;

            VanillaCommandFlag flag;
            if (OriginalFlags.TryGetValue(tameable, out flag))
            {
                tameable.m_commandable = flag.Value;
                OriginalFlags.Remove(tameable);
            }
        }

        /// <summary>
        /// Hands a creature owned by Norse Demigods back to that mod: restores the vanilla command flag
        /// and disables the managed stance, optimisation and feeding behaviours.
        /// </summary>
        internal static void RelinquishNorseSummon(Tameable tameable)
        {
            if (tameable == null || !NorseDemigodsCompatibility.OwnsCreature(tameable))
                return;

            // These are the same restore-and-disable steps that ReconcileRuntimeComponents applies
            // to foreign-owned creatures. Components are disabled, not destroyed.
            RestoreVanillaCommand(tameable);
            TamedStanceController stance = tameable.GetComponent<TamedStanceController>();
            if (stance != null)
                stance.enabled = false;
            CreatureOptimizationTracker tracker = tameable.GetComponent<CreatureOptimizationTracker>();
            if (tracker != null)
                tracker.enabled = false;

            AnimalFeedingBehaviour containerFeeding = tameable.GetComponent<AnimalFeedingBehaviour>();
            if (containerFeeding != null)
                containerFeeding.enabled = false;

            AnimalAiGroundFeedingBehaviour groundFeeding = tameable.GetComponent<AnimalAiGroundFeedingBehaviour>();
            if (groundFeeding != null)
                groundFeeding.enabled = false;
        }

        /// <summary>
        /// Resources.FindObjectsOfTypeAll also returns inactive objects and prefab assets, so flags
        /// saved on any of them are restored. An exception stops the loop but is only logged, so
        /// Reset carries on.
        /// </summary>
        private static void RestoreVanillaCommandFlagsOnShutdown()
        {
            try {
                Tameable[] tameables = Resources.FindObjectsOfTypeAll<Tameable>();
                if (tameables == null)
                    return;
                for (int i = 0; i < tameables.Length; i++)
                    RestoreVanillaCommand(tameables[i]);
            } catch (Exception ex) {
                Launch.LogWarning("[Taming] Could not restore every managed vanilla command flag during cleanup: " + ex.Message);
            }
        }

        /// <summary>
        /// Flags are restored first because the table is replaced further down, and any flag still
        /// recorded at that point would be lost with the old table.
        /// </summary>
        internal static void Reset()
        {
            RestoreVanillaCommandFlagsOnShutdown();
            SealTamingService.Reset();
            DeerFoodPolicy.Reset();
            HareFoodPolicy.Reset();
            TamingLog.Reset();
            AnimalFeedRuntime.Reset();
            AnimalGroundFoodRpc.Reset();
            AnimalContainerIndex.Reset();
            TamedStanceStateService.Reset();
            TamingInteractionService.ResetHoverCache();
            TamingHoverService.ResetSkillSnapshot();
            NorseDemigodsCompatibility.ResetOwnershipCache();
            TamedStanceController.ResetRegistry();
            // Drops any entries that a failed restore above left behind.
            OriginalFlags = new ConditionalWeakTable<Tameable, VanillaCommandFlag>();
            TamedCombatContext.Reset();
            MountInventoryService.Reset();
            MountInteractionService.Reset();
            TamingSkillRuntimeService.Reset();
            CreatureUpdateOptimizationService.Reset();
        }

        /// <summary>
        /// The taming switch counts only when its config entry exists, and a null scene is ignored.
        /// Mount inventories are prepared first; seals follow unless seal taming is switched off.
        /// </summary>
        internal static void PrepareScene(ZNetScene scene)
        {
            if (MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value)
                return;
            if (scene == null)
                return;

            MountInventoryService.PrepareScene(scene);
            if (MonsterMayhemConfig.EnableSealTaming == null || MonsterMayhemConfig.EnableSealTaming.Value)
                SealTamingService.PrepareScene();
        }

        internal static void ReapplyConfiguration()
        {
            // A missing EnableTaming entry counts as enabled.
            bool taming = MonsterMayhemConfig.EnableTaming == null ||
                          MonsterMayhemConfig.EnableTaming.Value;
            // Diet and interaction configuration now affect existing animals, not only freshly
            // spawned ones. The runtime services below rebuild their effective food sets first.
            DeerFoodPolicy.Reset();
            // Together with the deer reset above, this makes the next CanEat call on either policy
            // rebuild its set from current config.
            HareFoodPolicy.Reset();
            AnimalFeedRuntime.ReconcileContainerFeeding();
            // Runs even with taming off, so turning taming off disables components and restores
            // command flags. Seal setup below needs taming on.
            ReconcileRuntimeComponents(taming);
            if (!taming)
                return;

            if (MonsterMayhemConfig.EnableSealTaming == null || MonsterMayhemConfig.EnableSealTaming.Value)
                SealTamingService.ReapplyConfiguration();
        }

        /// <summary>
        /// Minibosses are skipped entirely. Creatures owned through OdinHorseCompatibility or
        /// NorseDemigodsCompatibility get their command flag back and all four managed behaviours
        /// disabled. All others are brought up to date by OnTameableAwake when taming is on, and
        /// each existing component's enabled flag is then set from the switches, so turning taming
        /// off disables components without removing them.
        /// </summary>
        private static void ReconcileRuntimeComponents(bool tamingEnabled)
        {
            Tameable[] tameables = UnityEngine.Object.FindObjectsByType<Tameable>(UnityEngine.FindObjectsSortMode.None);
            for (int i = 0; i < tameables.Length; i++)
            {
                Tameable tameable = tameables[i];
                if (tameable == null || ProceduralMinibossService.IsMiniboss(tameable.GetComponent<Character>()))
                    continue;

                if (OdinHorseCompatibility.OwnsCreature(tameable) ||
                    NorseDemigodsCompatibility.OwnsCreature(tameable))
                {
                    RestoreVanillaCommand(tameable);
                    TamedStanceController foreignController = tameable.GetComponent<TamedStanceController>();
                    if (foreignController != null)
                        foreignController.enabled = false;
                    CreatureOptimizationTracker foreignTracker = tameable.GetComponent<CreatureOptimizationTracker>();
                    if (foreignTracker != null)
                        foreignTracker.enabled = false;

                    AnimalFeedingBehaviour foreignContainerFeeding = tameable.GetComponent<AnimalFeedingBehaviour>();
                    if (foreignContainerFeeding != null)
                        foreignContainerFeeding.enabled = false;

                    AnimalAiGroundFeedingBehaviour foreignGroundFeeding = tameable.GetComponent<AnimalAiGroundFeedingBehaviour>();
                    if (foreignGroundFeeding != null)
                        foreignGroundFeeding.enabled = false;
                    continue;
                }

                // OnTameableAwake adds components first, so the enabled checks below also cover
                // the ones it just created.
                if (tamingEnabled)
                    OnTameableAwake(tameable);
                if (tamingEnabled)
                    EnforceStanceOwnership(tameable);
                else
                    RestoreVanillaCommand(tameable);

                AnimalFeedingBehaviour containerFeeding = tameable.GetComponent<AnimalFeedingBehaviour>();
                // Container feeding also needs its own switch, where a missing entry counts as on,
                // and is kept off for a Kvastur creature.
                if (containerFeeding != null)
                    containerFeeding.enabled = tamingEnabled &&
                        (MonsterMayhemConfig.EnableContainerFeeding == null ||
                         MonsterMayhemConfig.EnableContainerFeeding.Value) &&
                        !KvasturBuildableService.IsKvastur(tameable);

                TamedStanceController stance = tameable.GetComponent<TamedStanceController>();
                if (stance != null)
                    stance.enabled = tamingEnabled;
                CreatureOptimizationTracker tracker = tameable.GetComponent<CreatureOptimizationTracker>();
                // The tracker also needs CreatureUpdateOptimizationService.Enabled.
                if (tracker != null)
                    tracker.enabled = tamingEnabled &&
                        CreatureUpdateOptimizationService.Enabled;

                AnimalAiGroundFeedingBehaviour groundFeeding = tameable.GetComponent<AnimalAiGroundFeedingBehaviour>();
                if (groundFeeding != null)
                    groundFeeding.enabled = tamingEnabled &&
                        CanUseNativeAnimalGroundFeeding(tameable);
            }
        }

        /// <summary>
        /// Refuses creatures with a foreign owner, no AnimalAI, or a MonsterAI. Placeable_HardRock
        /// is refused case-insensitively. Deer, Hare and seals are refused only when their taming
        /// entry exists and is false. Whatever passes is decided by
        /// AnimalFeedPolicy.HasSupportedDiet.
        /// </summary>
        internal static bool CanUseNativeAnimalGroundFeeding(Tameable tameable)
        {
            if (OdinHorseCompatibility.OwnsCreature(tameable) ||
                NorseDemigodsCompatibility.OwnsCreature(tameable) ||
                tameable == null || tameable.GetComponent<AnimalAI>() == null ||
                tameable.GetComponent<MonsterAI>() != null)
                return false;
            string prefabName = Utils.GetPrefabName(tameable.gameObject);
            if (string.Equals(prefabName, "Placeable_HardRock",
                              StringComparison.OrdinalIgnoreCase))
                return false;
            if (string.Equals(prefabName, "Deer", StringComparison.Ordinal) &&
                MonsterMayhemConfig.EnableDeerTaming != null &&
                !MonsterMayhemConfig.EnableDeerTaming.Value)
                return false;
            if (string.Equals(prefabName, "Hare", StringComparison.Ordinal) &&
                MonsterMayhemConfig.EnableHareTaming != null &&
                !MonsterMayhemConfig.EnableHareTaming.Value)
                return false;
            if (SealTamingService.IsSeal(tameable.gameObject) &&
                MonsterMayhemConfig.EnableSealTaming != null &&
                !MonsterMayhemConfig.EnableSealTaming.Value)
                return false;

            return AnimalFeedPolicy.HasSupportedDiet(tameable);
        }

        /// <summary>
        /// Also called from ReconcileRuntimeComponents, so it may run more than once for the same
        /// creature, and each add is guarded by a component check. Mount inventory and skill
        /// runtime are set up before the Placeable_HardRock exit, so that prefab gets those two and
        /// nothing after.
        /// </summary>
        internal static void OnTameableAwake(Tameable tameable)
        {
            if ((MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value) ||
                tameable == null || OdinHorseCompatibility.OwnsCreature(tameable) ||
                NorseDemigodsCompatibility.OwnsCreature(tameable) ||
                ProceduralMinibossService.IsMiniboss(tameable.GetComponent<Character>()))
                return;

            string prefabName = Utils.GetPrefabName(tameable.gameObject);

            MountInventoryService.EnsureInstance(tameable);
            TamingSkillRuntimeService.EnsureRuntime(tameable);

            if (string.Equals(prefabName, "Placeable_HardRock",
                              StringComparison.OrdinalIgnoreCase))
                return;

            AnimalGroundFoodRpc.RegisterAnimal(tameable);
            CreatureUpdateOptimizationService.EnsureTracker(tameable);

            // A Kvastur creature has command switched off here and gets no container feeding
            // behaviour. It can still receive stance and ground feeding components.
            bool isKvastur = KvasturBuildableService.IsKvastur(tameable);
            if (isKvastur)
            {
                tameable.m_commandable = false;
                KvasturBuildableService.EnsureRuntimeState(tameable.gameObject);
            }

            // Stance components are added only when the registry resolves a profile;
            // EnforceStanceOwnership then decides whether command stays on.
            TamedStanceProfile profile = TamedStanceRegistry.Resolve(tameable);
            if (profile != null)
            {
                if (tameable.GetComponent<TamedStanceController>() == null)
                    tameable.gameObject.AddComponent<TamedStanceController>();
                if (tameable.GetComponent<TamedStanceRpc>() == null)
                    tameable.gameObject.AddComponent<TamedStanceRpc>();
                EnforceStanceOwnership(tameable);
            }

            if (!isKvastur)
            {
                AnimalFeedingBehaviour feeding = tameable.GetComponent<AnimalFeedingBehaviour>();
                if (feeding == null)
                    feeding = tameable.gameObject.AddComponent<AnimalFeedingBehaviour>();
                // Re-evaluated on every call, so an existing behaviour follows the current
                // container feeding switch.
                feeding.enabled = MonsterMayhemConfig.EnableContainerFeeding == null ||
                                  MonsterMayhemConfig.EnableContainerFeeding.Value;
            }
            bool canUseNativeGroundFeeding = CanUseNativeAnimalGroundFeeding(tameable);
            if (canUseNativeGroundFeeding && tameable.GetComponent<AnimalAiGroundFeedingBehaviour>() == null)
                tameable.gameObject.AddComponent<AnimalAiGroundFeedingBehaviour>();
        }

        /// <summary>
        /// Completes taming for a creature whose AI is not a MonsterAI. Returns false when taming is
        /// disabled or the creature is not eligible; otherwise returns true, taming the creature when
        /// this peer owns a ready, living, untamed character.
        /// </summary>
        internal static bool TryCompleteNonMonsterAiTame(Tameable tameable)
        {
            if (MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value)
                return false;
            if (tameable == null || OdinHorseCompatibility.OwnsCreature(tameable) ||
                tameable.GetComponent<MonsterAI>() != null ||
                tameable.GetComponent<BaseAI>() == null)
                return false;

            ZNetView nview = tameable.GetComponent<ZNetView>();
            Character character = tameable.GetComponent<Character>();
            // A non-owner, or a character that is not ready, is dead or is already tamed, returns
            // true without any change. Only the owning peer sets the tamed state.
            if (nview == null || !nview.IsValid() || !nview.IsOwner() ||
                !TamingInteractionService.HasReadyCharacter(character) || character.IsDead() ||
                character.IsTamed())
                return true;

            character.SetTamed(true);
            // The Tames stat is incremented by 1 only when a Game instance exists.
            if (Game.instance != null)
                Game.instance.IncrementPlayerStat(PlayerStatType.Tames, 1.0f);
            if (tameable.m_tamedEffect != null)
                tameable.m_tamedEffect.Create(tameable.transform.position,
                                             tameable.transform.rotation);

            // The message goes to the closest player within 30 units, if any, and appends
            // $hud_tamedone to the character's name.
            Player closestPlayer = Player.GetClosestPlayer(tameable.transform.position, 30f);
            if (closestPlayer != null)
                closestPlayer.Message(MessageHud.MessageType.Center,
                                     character.m_name + " $hud_tamedone");
            return true;
        }

        /// <summary>
        /// Unlike OnTameableAwake, this does not check for minibosses and acts only when a stance
        /// profile resolves. The order matters: components, command ownership, optimisation tracker
        /// and default stance come first. The controller's BeforeAnimalAiUpdate then runs once,
        /// already seeing that default stance.
        /// </summary>
        internal static void OnTamed(Tameable tameable)
        {
            if ((MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value) ||
                tameable == null || OdinHorseCompatibility.OwnsCreature(tameable))
                return;
            if (NorseDemigodsCompatibility.OwnsCreature(tameable))
                return;

            TamedStanceProfile profile = TamedStanceRegistry.Resolve(tameable);
            if (profile == null)
                return;

            if (tameable.GetComponent<TamedStanceController>() == null)
                tameable.gameObject.AddComponent<TamedStanceController>();
            if (tameable.GetComponent<TamedStanceRpc>() == null)
                tameable.gameObject.AddComponent<TamedStanceRpc>();

            EnforceStanceOwnership(tameable);
            CreatureUpdateOptimizationService.EnsureTracker(tameable);
            TamedStanceStateService.EnsureDefault(tameable, profile);

            TamedStanceController controller = tameable.GetComponent<TamedStanceController>();
            if (controller != null)
                controller.BeforeAnimalAiUpdate();
        }
    }
}
