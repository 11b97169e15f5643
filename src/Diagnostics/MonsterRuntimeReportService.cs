/*
 * Reads creature, drop, boss, spawn, random-event, persistent-event and alternative-biome data
 * from the loaded game objects and writes it as tab-separated catalogs and plain-text summaries.
 * It also returns one-line "[MM]" descriptions for single prefabs, spawns and events.
 * WriteSceneReports and WriteSpawnReports are the two batch entry points: each makes sure the
 * report directory exists, then calls its writers one after another inside a single try block.
 * Every catalog writer builds a header line first, adds one row per matching record, and
 * overwrites its file in one call. The shared helpers Safe, F and MatchesFilter keep columns
 * aligned, numbers culture-independent and the prefab filter consistent across all catalogs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using SolriTia.Config;
using HarmonyLib;
using UnityEngine;

namespace SolriTia.Diagnostics
{
    /// <summary>
    /// Static and stateless. Each call rereads the live scene, spawn system, configuration entries
    /// and registries, so a later call shows changes made since the previous one. The only data
    /// that passes between methods is what they return.
    /// </summary>
    internal static class MonsterRuntimeReportService
    {
        /// <summary>
        /// Batch entry point for scene-level reports. It returns true only when every writer in the
        /// list has finished. A null scene or prefab list returns false before any directory or
        /// file is touched.
        /// </summary>
        internal static bool WriteSceneReports(ZNetScene scene, string reason)
        {
            // Every writer called below indexes scene.m_prefabs without its own null check, so
            // this guard has to stay ahead of the try block.
            if (scene == null || scene.m_prefabs == null) return false;

            try
            {
                // The directory has to exist before the first File.WriteAllLines call. Otherwise
                // the first writer throws and none of the files in this batch are produced.
                DiagnosticReportPaths.EnsureDirectory();
                // The writers run in a fixed order. An exception in one of them skips all later
                // ones, but files already written stay on disk. A partial failure can therefore
                // leave a mix of new and old files in the directory.
                WriteCreatureCatalog(scene);
                WriteDropCatalog(scene);
                WriteLootSelectionPolicyCatalog(scene);
                WriteHumanoidAttackCatalog(scene);
                WriteBossProfileCatalog(scene);
                WriteBossEncounterCatalog(scene);
                WriteCreatureRoleCatalog(scene);
                MinorMutationDiagnosticsService.WriteReport(reason);
                WriteReferenceIssues(scene);
                WriteRandomEventCatalog();
                WritePersistentEventCatalog();
                WriteAltBiomeCatalog();
                ProjectHealthReportService.WriteSceneHealthReports(scene, reason);
                WriteSceneSummary(scene, reason);

                Launch.LogVerbose("Monster diagnostics scene reports written to " + DiagnosticReportPaths.DirectoryPath + ".");
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged in full and turned into a false result, so a failing
                // report never propagates to the caller.
                Launch.LogWarning("Monster diagnostics scene report failed without mutating gameplay: " + ex);
                return false;
            }
        }

        /// <summary>
        /// Batch entry point for spawn-level reports. It follows the same pattern as
        /// WriteSceneReports: guard, create the directory, run the writers in order, and return
        /// true only if none of them threw.
        /// </summary>
        internal static bool WriteSpawnReports(SpawnSystem spawnSystem, ZNetScene scene, string reason)
        {
            // WriteSpawnCatalog and the Golden Master check in WriteSpawnIssues index m_spawnLists
            // directly, so they rely on this guard. The scene, by contrast, may be null;
            // WriteSpawnSummary then reports zero prefabs.
            if (spawnSystem == null || spawnSystem.m_spawnLists == null) return false;

            try
            {
                DiagnosticReportPaths.EnsureDirectory();
                WriteSpawnCatalog(spawnSystem);
                WriteSpawnIssues(spawnSystem);
                WriteSpawnSummary(spawnSystem, scene, reason);
                ProjectHealthReportService.WriteSpawnLifecycleSummary(scene, reason);

                Launch.LogVerbose("Monster diagnostics spawn reports written to " + DiagnosticReportPaths.DirectoryPath + ".");
                return true;
            }
            catch (Exception ex)
            {
                Launch.LogWarning("Monster diagnostics spawn report failed without mutating gameplay: " + ex);
                return false;
            }
        }

        internal static string DescribeMonster(string prefabName)
        {
            if (string.IsNullOrEmpty(prefabName)) return "[MM] Usage: mm_monster <prefabId>";
            // An unknown name and a prefab without a Character produce different messages, so the
            // caller can tell a missing prefab apart from a prefab that is not a creature.
            GameObject prefab = RuntimePrefabRegistry.FindFlexible(prefabName);
            if (prefab == null) return "[MM] Creature/prefab not found: " + prefabName;

            Character character = prefab.GetComponent<Character>();
            if (character == null) return "[MM] Prefab exists but has no Character component: " + prefab.name;
            CharacterDrop drop = prefab.GetComponent<CharacterDrop>();
            Procreation procreation = prefab.GetComponent<Procreation>();
            Growup growup = prefab.GetComponent<Growup>();
            Tameable tameable = prefab.GetComponent<Tameable>();
            Humanoid humanoid = prefab.GetComponent<Humanoid>();
            // When the prefab has a Tameable component, the stance profile is resolved from that
            // component. Otherwise it falls back to a lookup by prefab name, so non-tameable
            // prefabs can still report a profile.
            Features.Taming.TamedStanceProfile stanceProfile = tameable != null
                ? Features.Taming.TamedStanceRegistry.Resolve(tameable)
                : Features.Taming.TamedStanceRegistry.Resolve(prefab.name);

            StringBuilder sb = new StringBuilder();
            sb.Append("[MM] ").Append(prefab.name)
                .Append(" id=").Append(BrivovelHashCompat.StableHash(prefab.name))
                .Append(" hp=").Append(F(character.m_health))
                .Append(" faction=").Append(character.m_faction)
                .Append(" boss=").Append(character.IsBoss())
                .Append(" role=").Append(CreatureRoleRegistry.Resolve(prefab))
                .Append(" AI=").Append(GetAiType(prefab))
                .Append(" resistance=").Append(FormatModifiers(character.m_damageModifiers))
                .Append(" authoredResistance=").Append(MonsterResistanceManager.HasAuthoredProfile(prefab.name))
                .Append(" mutationEligible=").Append(MinorMutationService.IsEligible(character))
                .Append(" lootClass=").Append(LootDropLimitService.GetClass(prefab.name))
                .Append(" baseLootSlots=").Append(LootDropLimitService.IsUnlimited(character, prefab.name) ? "UNLIMITED" : LootDropLimitService.GetBaseSlotLimit(prefab.name).ToString())
                .Append(" drops=").Append(drop != null && drop.m_drops != null ? drop.m_drops.Count : 0)
                .Append(" tameable=").Append(tameable != null)
                .Append(" commandable=").Append(tameable != null && tameable.m_commandable)
                .Append(" allowedStances=").Append(stanceProfile != null ? stanceProfile.Allowed.ToString() : "<none>")
                .Append(" defaultStance=").Append(stanceProfile != null ? stanceProfile.DefaultStance.ToString() : "<none>")
                .Append(" piece=").Append(prefab.GetComponent<Piece>() != null)
                .Append(" consumeItems=").Append(prefab.GetComponent<MonsterAI>() != null && prefab.GetComponent<MonsterAI>().m_consumeItems != null ? prefab.GetComponent<MonsterAI>().m_consumeItems.Count : 0)
                .Append(" offspring=").Append(procreation != null && procreation.m_offspring != null ? procreation.m_offspring.name : "<none>")
                .Append(" growsTo=").Append(growup != null && growup.m_grownPrefab != null ? growup.m_grownPrefab.name : "<none>")
                .Append(" defaultItems=").Append(humanoid != null && humanoid.m_defaultItems != null ? humanoid.m_defaultItems.Length : 0);
            return sb.ToString();
        }

        /// <summary>
        /// Describes the attack setup of a boss. It lists each default item with its AI health
        /// window, attack interval and range, then adds the resolved combat profile, the phase
        /// information and, when present, the runtime scaling values.
        /// </summary>
        internal static string DescribeBossAttacks(string prefabName)
        {
            GameObject prefab = RuntimePrefabRegistry.FindFlexible(prefabName);
            if (prefab == null) return "[MM] Boss/prefab not found: " + prefabName;
            Humanoid humanoid = prefab.GetComponent<Humanoid>();
            Character character = prefab.GetComponent<Character>();
            // Default items are read from the Humanoid component, so a prefab without one is
            // rejected even if it has a Character.
            if (humanoid == null) return "[MM] Prefab has no Humanoid/default attack list: " + prefab.name;

            List<string> items = new List<string>();
            if (humanoid.m_defaultItems != null)
            {
                for (int i = 0; i < humanoid.m_defaultItems.Length; i++)
                {
                    GameObject itemPrefab = humanoid.m_defaultItems[i];
                    if (itemPrefab == null) continue;
                    ItemDrop drop = itemPrefab.GetComponent<ItemDrop>();
                    if (drop == null || drop.m_itemData == null || drop.m_itemData.m_shared == null) continue;
                    ItemDrop.ItemData.SharedData shared = drop.m_itemData.m_shared;
                    items.Add(i + ":" + itemPrefab.name
                        + " hp=" + F(shared.m_aiMinHealthPercentage) + ".." + F(shared.m_aiMaxHealthPercentage)
                        + " interval=" + F(shared.m_aiAttackInterval)
                        + " range=" + F(shared.m_aiAttackRangeMin) + ".." + F(shared.m_aiAttackRange));
                }
            }

            // The combat profile and the runtime component are looked up separately. Either one
            // may be missing, and each missing part simply drops its section from the output.
            BossCombatProfileService.Profile profile = BossCombatProfileService.Resolve(prefab);
            BossCombatRuntime runtime = prefab.GetComponent<BossCombatRuntime>();
            FrozenKingEncounterService.PhaseInfo phase;
            // Prefabs that are not part of the FrozenKing encounter are described as their own
            // one-phase encounter: phase 1 of 1, final True. WriteBossProfileCatalog uses the same
            // convention.
            string encounter = FrozenKingEncounterService.TryGetPhaseInfo(prefab.name, out phase)
                ? " encounter=FrozenKing phase=" + phase.PhaseIndex + "/" + phase.PhaseCount + " final=" + phase.FinalPhase
                : " encounter=" + prefab.name + " phase=1/1 final=True";
            // The configured base health and outgoing factor come from configuration, keyed by the
            // profile's PrefabId. The authored base health is passed through, so the getter has a
            // value to report alongside the authored one.
            string combatProfile = profile == null ? " <none>"
                : " authoredBaseHp=" + F(profile.AuthoredBaseHealth)
                  + " configuredBaseHp=" + F(MonsterMayhemConfig.GetBossConfiguredBaseHealth(profile.PrefabId, profile.AuthoredBaseHealth))
                  + " configuredOutgoingFactor=" + F(MonsterMayhemConfig.GetBossConfiguredOutgoingFactor(profile.PrefabId))
                  + " scaling=" + profile.GroupScaling
                  + " regen=" + profile.Regeneration
                  + " authoredProfile=" + BossCombatProfileService.HasAuthoredProfile(prefab.name)
                  + " attackRules=" + BossAttackPhaseService.GetRegisteredRuleCountForBoss(prefab.name);
            // The runtime values come from a BossCombatRuntime component found on the prefab
            // object itself. They appear only when that component exists there.
            if (runtime != null)
                combatProfile += " runtimePlayers=" + runtime.GetScalingPlayerCount()
                    + " runtimeMaxHp=" + F(runtime.GetScaledMaxHealth())
                    + " runtimeDamageFactor=" + F(runtime.GetOutgoingDamageFactor());
            return "[MM] " + prefab.name + " boss=" + (character != null && character.IsBoss()) + encounter + combatProfile + " attacks/defaultItems=[" + string.Join("; ", items.ToArray()) + "]";
        }

        /// <summary>
        /// Lists every spawn-system row that matches the given name, across all spawn lists. Each
        /// row is reported with its list and row index so it can be found again in
        /// MM_SpawnSystem.tsv.
        /// </summary>
        internal static string DescribeSpawn(string prefabName, SpawnSystem spawnSystem)
        {
            if (spawnSystem == null || spawnSystem.m_spawnLists == null) return "[MM] SpawnSystem not ready.";
            // Prefab names are normalized on both sides before comparison. The spawn-row name is
            // compared raw against the original argument, so a row matches by either its prefab or
            // its own name.
            string wanted = SpawnEntry.NormalizePrefabName(prefabName);
            List<string> rows = new List<string>();

            for (int li = 0; li < spawnSystem.m_spawnLists.Count; li++)
            {
                SpawnSystemList list = spawnSystem.m_spawnLists[li];
                if (list == null || list.m_spawners == null) continue;
                for (int ri = 0; ri < list.m_spawners.Count; ri++)
                {
                    SpawnSystem.SpawnData data = list.m_spawners[ri];
                    if (data == null) continue;
                    string prefab = data.m_prefab != null ? SpawnEntry.NormalizePrefabName(data.m_prefab.name) : string.Empty;
                    // Both comparisons are ordinal and case-sensitive. A name that differs only in
                    // letter case finds no rows here, unlike DescribeEvent.
                    if (!string.Equals(prefab, wanted, StringComparison.Ordinal) && !string.Equals(data.m_name, prefabName, StringComparison.Ordinal)) continue;
                    rows.Add("list=" + li
                        + " row=" + ri
                        + " name=" + data.m_name
                        + " prefab=" + prefab
                        + " biome=" + data.m_biome
                        + " enabled=" + data.m_enabled
                        + " max=" + data.m_maxSpawned
                        + " interval=" + F(data.m_spawnInterval)
                        + " chance=" + F(data.m_spawnChance)
                        + " level=" + data.m_minLevel + ".." + data.m_maxLevel
                        + " persistent=" + (SpawnSystemCompatibility.GetRequiredPersistentEvent(data) ?? "<none>"));
                }
            }

            // Matching rows are joined with " | " into a single line. Zero matches gives a
            // distinct "No SpawnSystem rows" message instead of an empty list.
            return rows.Count == 0 ? "[MM] No SpawnSystem rows found for: " + prefabName : "[MM] Spawn rows for " + prefabName + ": " + string.Join(" | ", rows.ToArray());
        }

        /// <summary>
        /// Looks up a random event by name, ignoring case, and returns only the first match in list
        /// order. Required and blocked global keys are printed as comma-separated lists.
        /// </summary>
        internal static string DescribeEvent(string eventName)
        {
            if (RandEventSystem.instance == null || RandEventSystem.instance.m_events == null) return "[MM] RandEventSystem not ready.";
            for (int i = 0; i < RandEventSystem.instance.m_events.Count; i++)
            {
                RandomEvent evt = RandEventSystem.instance.m_events[i];
                // Null entries in the event list are skipped, so a null slot never stops the
                // search.
                if (evt == null || !string.Equals(evt.m_name, eventName, StringComparison.OrdinalIgnoreCase)) continue;
                return "[MM] event=" + evt.m_name
                    + " index=" + i
                    + " enabled=" + evt.m_enabled
                    + " biome=" + evt.m_biome
                    + " duration=" + F(evt.m_duration)
                    + " random=" + evt.m_random
                    + " nearBase=" + evt.m_nearBaseOnly
                    + " spawns=" + (evt.m_spawn != null ? evt.m_spawn.Count : 0)
                    + " requiredKeys=[" + JoinStrings(evt.m_requiredGlobalKeys) + "]"
                    + " blockedKeys=[" + JoinStrings(evt.m_notRequiredGlobalKeys) + "]";
            }
            return "[MM] RandomEvent not found: " + eventName;
        }

        /// <summary>
        /// Writes MM_Creatures.tsv, one row per creature prefab, using the prefab's index in
        /// scene.m_prefabs as the first column. The column order of the header must match the order
        /// of the values concatenated below.
        /// </summary>
        private static void WriteCreatureCatalog(ZNetScene scene)
        {
            List<string> lines = new List<string>();
            lines.Add("SceneIndex\tPrefabName\tPrefabId\tCharacterType\tAIType\tHealth\tFaction\tIsBoss\tCreatureRole\tAuthoredResistance\tMutationEligible\tMutationPolicy\tLootClass\tBaseLootSlots\tDamageModifiers\tDropRows\tTameable\tCommandable\tAllowedStances\tDefaultStance\tPiece\tConsumeItems\tOffspring\tGrowupTarget\tDefaultItemCount");

            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                if (prefab == null || string.IsNullOrEmpty(prefab.name) || !MatchesFilter(prefab.name)) continue;
                Character character = prefab.GetComponent<Character>();
                bool authored = MonsterResistanceManager.HasAuthoredProfile(prefab.name);
                // Three cases exclude a prefab: no Character, the prefab named exactly "Player",
                // or a creature without an authored resistance profile while the
                // unmanaged-creatures option exists and is off. If that configuration entry is
                // null, unmanaged creatures are included.
                if (character == null || string.Equals(prefab.name, "Player", StringComparison.Ordinal) || (!authored && MonsterMayhemConfig.IncludeUnmanagedCreaturesInReports != null && !MonsterMayhemConfig.IncludeUnmanagedCreaturesInReports.Value)) continue;

                CharacterDrop drop = prefab.GetComponent<CharacterDrop>();
                Procreation procreation = prefab.GetComponent<Procreation>();
                Growup growup = prefab.GetComponent<Growup>();
                Tameable tameable = prefab.GetComponent<Tameable>();
                Humanoid humanoid = prefab.GetComponent<Humanoid>();
                MonsterAI monsterAI = prefab.GetComponent<MonsterAI>();
                Piece piece = prefab.GetComponent<Piece>();
                Features.Taming.TamedStanceProfile stanceProfile = tameable != null
                    ? Features.Taming.TamedStanceRegistry.Resolve(tameable)
                    : Features.Taming.TamedStanceRegistry.Resolve(prefab.name);

                // Every text value goes through Safe, so an embedded tab or line break cannot
                // shift columns. The character type is the runtime class name, which can be a
                // subclass of Character.
                lines.Add(i + "\t"
                    + Safe(prefab.name) + "\t"
                    + BrivovelHashCompat.StableHash(prefab.name) + "\t"
                    + Safe(character.GetType().Name) + "\t"
                    + Safe(GetAiType(prefab)) + "\t"
                    + F(character.m_health) + "\t"
                    + character.m_faction + "\t"
                    + character.IsBoss() + "\t"
                    + CreatureRoleRegistry.Resolve(prefab) + "\t"
                    + authored + "\t"
                    + MinorMutationService.IsEligible(character) + "\t"
                    + Safe(MinorMutationService.GetEligibilityPolicy(character)) + "\t"
                    + LootDropLimitService.GetClass(prefab.name) + "\t"
                    + (LootDropLimitService.IsUnlimited(character, prefab.name) ? "UNLIMITED" : LootDropLimitService.GetBaseSlotLimit(prefab.name).ToString()) + "\t"
                    + Safe(FormatModifiers(character.m_damageModifiers)) + "\t"
                    + (drop != null && drop.m_drops != null ? drop.m_drops.Count : 0) + "\t"
                    + (tameable != null) + "\t"
                    + (tameable != null && tameable.m_commandable) + "\t"
                    + Safe(stanceProfile != null ? stanceProfile.Allowed.ToString() : string.Empty) + "\t"
                    + Safe(stanceProfile != null ? stanceProfile.DefaultStance.ToString() : string.Empty) + "\t"
                    + (piece != null) + "\t"
                    + (monsterAI != null && monsterAI.m_consumeItems != null ? monsterAI.m_consumeItems.Count : 0) + "\t"
                    + Safe(procreation != null && procreation.m_offspring != null ? procreation.m_offspring.name : string.Empty) + "\t"
                    + Safe(growup != null && growup.m_grownPrefab != null ? growup.m_grownPrefab.name : string.Empty) + "\t"
                    + (humanoid != null && humanoid.m_defaultItems != null ? humanoid.m_defaultItems.Length : 0));
            }

            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_Creatures.tsv"), lines.ToArray());
        }



        /// <summary>
        /// Writes MM_LootSelectionPolicy.tsv with one row per drop entry. Each row repeats the
        /// creature's loot budget and explains how that entry would be treated by the slot-limited
        /// selection, as reported by LootDropLimitService.
        /// </summary>
        private static void WriteLootSelectionPolicyCatalog(ZNetScene scene)
        {
            List<string> lines = new List<string>();
            lines.Add("MonsterPrefab\tMonsterPrefabId\tLootClass\tBaseSlots\tBaseCommonSlots\tBaseBetterSlots\tBaseRarePlusCap\tRuntimeLevel\tHighStarTrophyEligible\tDropIndex\tItemPrefab\tLegacyChance\tEffectiveLiteralChanceAtRuntimeLevel\tInferredRarity\tChanceSemantics\tSelectionWeight\tProtected\tProtectionReason\tTrophyRow\tHighStarTrophyPolicy\tAmountMin\tAmountMax\tLevelMultiplier\tDontScale\tOnePerPlayer");
            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                if (prefab == null || string.IsNullOrEmpty(prefab.name) || !MatchesFilter(prefab.name)) continue;
                Character character = prefab.GetComponent<Character>();
                if (character == null || string.Equals(prefab.name, "Player", StringComparison.Ordinal)) continue;
                CharacterDrop drop = prefab.GetComponent<CharacterDrop>();
                if (drop == null || drop.m_drops == null) continue;

                // Lookups here use the normalized prefab name, while MM_Creatures.tsv and
                // MM_Drops.tsv use the raw prefab.name. Compare rows across these files by prefab
                // id or normalized name.
                string monster = SpawnEntry.NormalizePrefabName(prefab.name);
                string lootClass = LootDropLimitService.GetClass(monster);
                // The budget is computed once per creature and shared by all its drop rows. When
                // it is unlimited, all four slot columns print UNLIMITED instead of numbers.
                LootDropLimitService.LootBudget budget = LootDropLimitService.GetBudget(character, monster);
                string baseSlots = budget.Unlimited ? "UNLIMITED" : budget.TotalSlots.ToString(CultureInfo.InvariantCulture);
                string baseCommon = budget.Unlimited ? "UNLIMITED" : budget.CommonSlots.ToString(CultureInfo.InvariantCulture);
                string baseBetter = budget.Unlimited ? "UNLIMITED" : budget.BetterSlots.ToString(CultureInfo.InvariantCulture);
                string baseRarePlusCap = budget.Unlimited ? "UNLIMITED" : budget.RarePlusCap.ToString(CultureInfo.InvariantCulture);
                // The level is clamped to at least 1, so a prefab reporting level 0 is shown, and
                // passed to the service, as level 1.
                int level = Mathf.Max(1, character.GetLevel());
                bool highStarTrophyEligible = LootDropLimitService.IsHighStarTrophyGuaranteeEligible(character, monster);

                for (int dropIndex = 0; dropIndex < drop.m_drops.Count; dropIndex++)
                {
                    CharacterDrop.Drop row = drop.m_drops[dropIndex];
                    string item = row != null && row.m_prefab != null ? SpawnEntry.NormalizePrefabName(row.m_prefab.name) : string.Empty;
                    bool protectedRow = row != null && LootDropLimitService.IsProtectedRow(row);
                    string rarity = row != null ? LootDropLimitService.GetRarity(row).ToString() : "<null>";
                    string weight = row != null ? F(LootDropLimitService.GetSelectionWeight(row)) : "0";
                    string effective = row != null ? F(LootDropLimitService.GetEffectiveLiteralChance(row, character)) : "0";
                    string reason = row != null ? LootDropLimitService.GetProtectionReason(row) : string.Empty;
                    bool trophy = row != null && LootDropLimitService.IsTrophyRow(row);
                    // The high-star trophy policy column is filled only for trophy rows. It prints
                    // the guaranteed policy when the creature is eligible, and the
                    // chance-with-pity policy otherwise.
                    string highPolicy = trophy
                        ? (highStarTrophyEligible ? "GUARANTEED_EXACTLY_ONE_AT_LEVEL_3_PLUS" : "VANILLA_CHANCE_WITH_PITY")
                        : string.Empty;
                    // Rules are checked in this order. An unlimited budget overrides everything. A
                    // protected row comes next. Otherwise the row's rarity decides: Common means
                    // weight-only selection, any other rarity text a literal roll. For example, a
                    // limited budget with an unprotected Common row gives COMMON_WEIGHT_ONLY.
                    string semantics = budget.Unlimited
                        ? "UNLIMITED_LITERAL_ROLL_NO_SLOT_CAP"
                        : (protectedRow
                            ? "LITERAL_PROTECTED_ROLL"
                            : (string.Equals(rarity, LootDropLimitService.LootRarity.Common.ToString(), StringComparison.Ordinal)
                                ? "COMMON_WEIGHT_ONLY"
                                : "LITERAL_BETTER_ROLL"));
                    lines.Add(Safe(monster) + "\t" + BrivovelHashCompat.StableHash(monster) + "\t" + lootClass + "\t" + baseSlots + "\t" + baseCommon + "\t" + baseBetter + "\t" + baseRarePlusCap + "\t" + level + "\t" + highStarTrophyEligible + "\t" + dropIndex + "\t" + Safe(item) + "\t" + (row != null ? F(row.m_chance) : "0") + "\t" + effective + "\t" + rarity + "\t" + semantics + "\t" + weight + "\t" + protectedRow + "\t" + Safe(reason) + "\t" + trophy + "\t" + Safe(highPolicy) + "\t" + (row != null ? row.m_amountMin : 0) + "\t" + (row != null ? row.m_amountMax : 0) + "\t" + (row != null && row.m_levelMultiplier) + "\t" + (row != null && row.m_dontScale) + "\t" + (row != null && row.m_onePerPlayer));
                }
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_LootSelectionPolicy.tsv"), lines.ToArray());
        }

        /// <summary>
        /// Writes MM_Drops.tsv, the raw drop table of each non-player creature. Each row gets a
        /// status from GetDropRowStatus, so invalid entries can be found by filtering that column.
        /// </summary>
        private static void WriteDropCatalog(ZNetScene scene)
        {
            List<string> lines = new List<string>();
            lines.Add("MonsterSceneIndex\tMonsterPrefab\tMonsterPrefabId\tDropIndex\tItemPrefab\tItemPrefabId\tAmountMin\tAmountMax\tChance\tLevelMultiplier\tOnePerPlayer\tStatus");

            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                if (prefab == null || string.IsNullOrEmpty(prefab.name) || !MatchesFilter(prefab.name)) continue;
                if (prefab.GetComponent<Character>() == null || string.Equals(prefab.name, "Player", StringComparison.Ordinal)) continue;
                CharacterDrop drop = prefab.GetComponent<CharacterDrop>();
                if (drop == null || drop.m_drops == null) continue;

                for (int d = 0; d < drop.m_drops.Count; d++)
                {
                    CharacterDrop.Drop row = drop.m_drops[d];
                    string item = row != null && row.m_prefab != null ? SpawnEntry.NormalizePrefabName(row.m_prefab.name) : string.Empty;
                    // The status is computed even for null rows, which show NULL_DROP with zero
                    // amounts and chance, so the row index stays visible.
                    string status = GetDropRowStatus(row);
                    lines.Add(i + "\t"
                        + Safe(prefab.name) + "\t"
                        + BrivovelHashCompat.StableHash(prefab.name) + "\t"
                        + d + "\t"
                        + Safe(item) + "\t"
                        + (string.IsNullOrEmpty(item) ? 0 : BrivovelHashCompat.StableHash(item)) + "\t"
                        + (row != null ? row.m_amountMin : 0) + "\t"
                        + (row != null ? row.m_amountMax : 0) + "\t"
                        + (row != null ? F(row.m_chance) : "0") + "\t"
                        + (row != null ? row.m_levelMultiplier.ToString() : "False") + "\t"
                        + (row != null && row.m_onePerPlayer) + "\t"
                        + status);
                }
            }

            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_Drops.tsv"), lines.ToArray());
        }

        /// <summary>
        /// Returns the first problem that matches, in a fixed order, or OK. Examples: chance 0.5
        /// with min 2 and max 1 gives INVALID_AMOUNT_RANGE. Chance 0.5 with min 0 and max 0 gives
        /// IMPOSSIBLE_ZERO_AMOUNT rather than SUSPICIOUS_ZERO_MIN, because the earlier check wins.
        /// </summary>
        private static string GetDropRowStatus(CharacterDrop.Drop drop)
        {
            // A missing item prefab is reported before any numeric checks, so a row with a missing
            // prefab and a bad range shows only MISSING_ITEM_PREFAB.
            if (drop == null) return "NULL_DROP";
            if (drop.m_prefab == null) return "MISSING_ITEM_PREFAB";
            // The range check runs before the chance checks. A row with an inverted range and a
            // chance of 2 therefore reports INVALID_AMOUNT_RANGE, not INVALID_CHANCE.
            if (drop.m_amountMax < drop.m_amountMin) return "INVALID_AMOUNT_RANGE";
            if (drop.m_chance > 0f && drop.m_amountMax <= 0) return "IMPOSSIBLE_ZERO_AMOUNT";
            if (drop.m_chance < 0f || drop.m_chance > 1f) return "INVALID_CHANCE";
            if (drop.m_amountMin < 0) return "NEGATIVE_AMOUNT_MIN";
            // A minimum of 0 with a positive chance is only flagged as suspicious, since the
            // maximum is already known to be positive at this point. A chance of exactly 0 with a
            // minimum of 0 passes as OK.
            if (drop.m_amountMin == 0 && drop.m_chance > 0f) return "SUSPICIOUS_ZERO_MIN";
            return "OK";
        }

        /// <summary>
        /// Writes MM_HumanoidAttacks.tsv with the AI and damage settings of each default item of
        /// every humanoid creature. It then writes the boss attack-edit rows and the projectile
        /// audit, so those two files are only refreshed when this method runs.
        /// </summary>
        private static void WriteHumanoidAttackCatalog(ZNetScene scene)
        {
            List<string> lines = new List<string>();
            lines.Add("CreatureSceneIndex\tCreaturePrefab\tCreaturePrefabId\tIsBoss\tDefaultItemIndex\tAttackOrItemPrefab\tAttackOrItemPrefabId\tMinHealthPercent\tMaxHealthPercent\tAttackInterval\tAttackRangeMin\tAttackRange\tAttackMaxAngle\tPrioritized\tWhenFlying\tWhenWalking\tWhenSwimming\tDungeonOnly\tMistOnly\tDamageGeneric\tDamageBlunt\tDamageSlash\tDamagePierce\tDamageChop\tDamagePickaxe\tDamageFire\tDamageFrost\tDamageLightning\tDamagePoison\tDamageSpirit\tDamageNonPlayer");

            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                if (prefab == null || string.IsNullOrEmpty(prefab.name) || !MatchesFilter(prefab.name)) continue;
                Humanoid humanoid = prefab.GetComponent<Humanoid>();
                Character character = prefab.GetComponent<Character>();
                if (humanoid == null || character == null || humanoid.m_defaultItems == null) continue;

                for (int d = 0; d < humanoid.m_defaultItems.Length; d++)
                {
                    GameObject itemPrefab = humanoid.m_defaultItems[d];
                    if (itemPrefab == null) continue;
                    ItemDrop drop = itemPrefab.GetComponent<ItemDrop>();
                    if (drop == null || drop.m_itemData == null || drop.m_itemData.m_shared == null) continue;
                    ItemDrop.ItemData.SharedData shared = drop.m_itemData.m_shared;
                    lines.Add(i + "\t"
                        + Safe(prefab.name) + "\t"
                        + BrivovelHashCompat.StableHash(prefab.name) + "\t"
                        + character.IsBoss() + "\t"
                        + d + "\t"
                        + Safe(itemPrefab.name) + "\t"
                        + BrivovelHashCompat.StableHash(itemPrefab.name) + "\t"
                        + F(shared.m_aiMinHealthPercentage) + "\t"
                        + F(shared.m_aiMaxHealthPercentage) + "\t"
                        + F(shared.m_aiAttackInterval) + "\t"
                        + F(shared.m_aiAttackRangeMin) + "\t"
                        + F(shared.m_aiAttackRange) + "\t"
                        + F(shared.m_aiAttackMaxAngle) + "\t"
                        + shared.m_aiPrioritized + "\t"
                        + shared.m_aiWhenFlying + "\t"
                        + shared.m_aiWhenWalking + "\t"
                        + shared.m_aiWhenSwiming + "\t"
                        + shared.m_aiInDungeonOnly + "\t"
                        + shared.m_aiInMistOnly + "\t"
                        + F(shared.m_damages.m_damage) + "\t"
                        + F(shared.m_damages.m_blunt) + "\t"
                        + F(shared.m_damages.m_slash) + "\t"
                        + F(shared.m_damages.m_pierce) + "\t"
                        + F(shared.m_damages.m_chop) + "\t"
                        + F(shared.m_damages.m_pickaxe) + "\t"
                        + F(shared.m_damages.m_fire) + "\t"
                        + F(shared.m_damages.m_frost) + "\t"
                        + F(shared.m_damages.m_lightning) + "\t"
                        + F(shared.m_damages.m_poison) + "\t"
                        + F(shared.m_damages.m_spirit) + "\t"
                        + F(shared.m_damages.m_nonPlayer));
                }
            }

            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_HumanoidAttacks.tsv"), lines.ToArray());
            // The attack-edit rows are copied exactly as BossAttackPhaseService supplies them,
            // header included if it provides one; this method adds no header of its own.
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_BossAttackEdits.tsv"), new List<string>(BossAttackPhaseService.GetAttackEditReportRows()).ToArray());
            WriteBossProjectileReferenceAudit(scene);
        }

        /// <summary>
        /// Checks whether each boss default item that uses a projectile-type attack actually points
        /// to a projectile prefab. Unlike the other catalogs it ignores the prefab filter, and it
        /// covers only bosses with a Humanoid component.
        /// </summary>
        private static void WriteBossProjectileReferenceAudit(ZNetScene scene)
        {
            List<string> lines = new List<string>();
            lines.Add("BossPrefab\tItemDrop\tSlot\tAttackType\tProjectilePrefab\tStatus");
            // Both Attack fields are read by reflection, with public and non-public instance
            // flags, so the audit still runs if their visibility differs. If a field cannot be
            // found, the affected rows report UNKNOWN_API instead of throwing.
            FieldInfo projectileField = typeof(Attack).GetField("m_attackProjectile", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo typeField = typeof(Attack).GetField("m_attackType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                if (prefab == null) continue;
                Character character = prefab.GetComponent<Character>();
                Humanoid humanoid = prefab.GetComponent<Humanoid>();
                if (character == null || !character.IsBoss() || humanoid == null || humanoid.m_defaultItems == null) continue;
                for (int itemIndex = 0; itemIndex < humanoid.m_defaultItems.Length; itemIndex++)
                {
                    GameObject itemObject = humanoid.m_defaultItems[itemIndex];
                    ItemDrop itemDrop = itemObject != null ? itemObject.GetComponent<ItemDrop>() : null;
                    ItemDrop.ItemData.SharedData shared = itemDrop != null && itemDrop.m_itemData != null ? itemDrop.m_itemData.m_shared : null;
                    if (shared == null) continue;
                    Attack attack = shared.m_attack;
                    if (attack == null) continue;
                    // The attack type is stored as its ToString text, and that text is what the
                    // later projectile test searches. When the type field is missing, the text is
                    // UNKNOWN_API, which does not count as a projectile type.
                    string attackType = typeField != null && typeField.GetValue(attack) != null ? typeField.GetValue(attack).ToString() : "UNKNOWN_API";
                    GameObject projectile = projectileField != null ? projectileField.GetValue(attack) as GameObject : null;
                    bool projectileType = attackType.IndexOf("Projectile", StringComparison.OrdinalIgnoreCase) >= 0;
                    // Outcomes in order: unknown field gives UNKNOWN_API; a set reference gives
                    // SET; a type whose name contains "Projectile" without a reference gives
                    // MISSING_PROJECTILE_REFERENCE; anything else gives NO_PROJECTILE_REFERENCE.
                    // For example, a projectile-type attack with a null field value is reported as
                    // missing.
                    string resolution = projectileField == null ? "UNKNOWN_API" : projectile != null ? "SET" : (projectileType ? "MISSING_PROJECTILE_REFERENCE" : "NO_PROJECTILE_REFERENCE");
                    // The slot column is always Primary, because only shared.m_attack is
                    // inspected. Names here are written without Safe, unlike the other catalogs.
                    lines.Add(prefab.name + "\t" + itemObject.name + "\tPrimary\t" + attackType + "\t" + (projectile != null ? projectile.name : "") + "\t" + resolution);
                }
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_BossProjectileReferences.tsv"), lines.ToArray());
        }

        /// <summary>
        /// Writes MM_BossProfiles.tsv, one row per boss prefab that has a resolved combat profile.
        /// Each row combines encounter phase data, group-scaling and regeneration settings, the
        /// attack-rule count, and authored versus configured base health.
        /// </summary>
        private static void WriteBossProfileCatalog(ZNetScene scene)
        {
            List<string> lines = new List<string>();
            lines.Add("SceneIndex\tBossPrefab\tBossPrefabId\tCreatureRole\tEncounterId\tPhaseIndex\tPhaseCount\tFinalPhase\tPreviousPhasePrefab\tNextPhasePrefab\tTransfersLevel\tTransfersMutation\tTransfersBossScaling\tAuthoredProfile\tGroupScaling\tHealthPerExtraPlayerPercent\tDamagePerExtraPlayerPercent\tScalingCapPercent\tScalingRadius\tRegeneration\tRegenPercentPerSecond\tRegenDelaySeconds\tRegenEngagementRadius\tAttackRuleCount\tAuthoredBaseHP\tConfiguredBaseHP\tConfiguredOutgoingFactor");

            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                if (prefab == null || string.IsNullOrEmpty(prefab.name) || !MatchesFilter(prefab.name)) continue;
                Character character = prefab.GetComponent<Character>();
                // The boss test is character.IsBoss(). A boss without a resolved profile is
                // skipped here, although it may still appear in the attack and projectile
                // catalogs.
                if (character == null || !character.IsBoss()) continue;
                BossCombatProfileService.Profile profile = BossCombatProfileService.Resolve(prefab);
                if (profile == null) continue;
                FrozenKingEncounterService.PhaseInfo phase;
                // Outside the FrozenKing encounter, phase values default to 1 of 1, final True,
                // with empty previous and next columns. The three Transfers columns simply repeat
                // whether the prefab belongs to the encounter.
                bool encounter = FrozenKingEncounterService.TryGetPhaseInfo(prefab.name, out phase);
                string encounterId = encounter ? "FrozenKing" : prefab.name;
                string phaseIndex = encounter ? phase.PhaseIndex.ToString(CultureInfo.InvariantCulture) : "1";
                string phaseCount = encounter ? phase.PhaseCount.ToString(CultureInfo.InvariantCulture) : "1";
                bool finalPhase = !encounter || phase.FinalPhase;

                // The scaling and regeneration columns show the current configuration values, or
                // the listed defaults when an entry is null. They are the same for every boss row;
                // only GroupScaling and Regeneration come from the profile.
                lines.Add(i + "\t"
                    + Safe(prefab.name) + "\t"
                    + BrivovelHashCompat.StableHash(prefab.name) + "\t"
                    + CreatureRoleRegistry.Resolve(prefab) + "\t"
                    + Safe(encounterId) + "\t"
                    + phaseIndex + "\t"
                    + phaseCount + "\t"
                    + finalPhase + "\t"
                    + Safe(encounter ? phase.PreviousPrefabId : string.Empty) + "\t"
                    + Safe(encounter ? phase.NextPrefabId : string.Empty) + "\t"
                    + encounter + "\t" + encounter + "\t" + encounter + "\t"
                    + BossCombatProfileService.HasAuthoredProfile(prefab.name) + "\t"
                    + profile.GroupScaling + "\t"
                    + ConfigFloat(MonsterMayhemConfig.BossHealthPerExtraPlayerPercent, 10f) + "\t"
                    + ConfigFloat(MonsterMayhemConfig.BossDamagePerExtraPlayerPercent, 5f) + "\t"
                    + ConfigFloat(MonsterMayhemConfig.BossScalingMaxBonusPercent, 20f) + "\t"
                    + ConfigFloat(MonsterMayhemConfig.BossScalingPlayerRadius, 100f) + "\t"
                    + profile.Regeneration + "\t"
                    + ConfigFloat(MonsterMayhemConfig.BossRegenerationPercentPerSecond, 0.15f) + "\t"
                    + ConfigFloat(MonsterMayhemConfig.BossRegenerationDelaySeconds, 15f) + "\t"
                    + ConfigFloat(MonsterMayhemConfig.BossRegenerationEngagementRadius, 30f) + "\t"
                    + BossAttackPhaseService.GetRegisteredRuleCountForBoss(prefab.name) + "\t"
                    + F(profile.AuthoredBaseHealth) + "\t"
                    + F(MonsterMayhemConfig.GetBossConfiguredBaseHealth(profile.PrefabId, profile.AuthoredBaseHealth)) + "\t"
                    + F(MonsterMayhemConfig.GetBossConfiguredOutgoingFactor(profile.PrefabId)));
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_BossProfiles.tsv"), lines.ToArray());
        }

        /// <summary>
        /// Writes MM_BossEncounters.tsv for the three FrozenKing phase prefabs listed here. Each
        /// row gives the phase position, its neighbours, the prefab's base health and whether
        /// authored resistance and boss profiles exist.
        /// </summary>
        private static void WriteBossEncounterCatalog(ZNetScene scene)
        {
            List<string> lines = new List<string>();
            lines.Add("EncounterId\tPhaseIndex\tPhaseCount\tPrefab\tPrefabId\tRole\tFinalPhase\tPreviousPhasePrefab\tNextPhasePrefab\tTransfersLevel\tTransfersMutation\tTransfersBossScaling\tPhaseHealth\tAuthoredResistance\tAuthoredBossProfile");
            // The phase list is fixed, and the rows are written in this array order, not scene
            // order. The prefab filter does not apply to this file.
            string[] prefabs = new string[] { "FrozenKing", "FrozenKing_p2", "FrozenKing_p3" };
            for (int i = 0; i < prefabs.Length; i++)
            {
                GameObject prefab = RuntimePrefabRegistry.FindExact(prefabs[i]);
                FrozenKingEncounterService.PhaseInfo phase;
                // A phase prefab is written only when the registry finds it by exact name and the
                // encounter service also knows its phase data. If neither holds, the file contains
                // just the header.
                if (prefab == null || !FrozenKingEncounterService.TryGetPhaseInfo(prefabs[i], out phase)) continue;
                Character character = prefab.GetComponent<Character>();
                // The three transfer columns are always written as True here. Phase health falls
                // back to 0 when the prefab has no Character component.
                lines.Add("FrozenKing\t" + phase.PhaseIndex + "\t" + phase.PhaseCount + "\t"
                    + Safe(prefab.name) + "\t" + BrivovelHashCompat.StableHash(prefab.name) + "\t"
                    + CreatureRoleRegistry.Resolve(prefab) + "\t" + phase.FinalPhase + "\t"
                    + Safe(phase.PreviousPrefabId) + "\t" + Safe(phase.NextPrefabId) + "\t"
                    + "True\tTrue\tTrue\t" + F(character != null ? character.m_health : 0f) + "\t"
                    + MonsterResistanceManager.HasAuthoredProfile(prefab.name) + "\t"
                    + BossCombatProfileService.HasAuthoredProfile(prefab.name));
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_BossEncounters.tsv"), lines.ToArray());
        }

        /// <summary>
        /// Writes MM_CreatureRoles.tsv, a narrow view of every non-player creature: resolved role,
        /// boss flag, mutation eligibility and policy, tameability, and which AI components it has.
        /// </summary>
        private static void WriteCreatureRoleCatalog(ZNetScene scene)
        {
            List<string> lines = new List<string>();
            lines.Add("SceneIndex\tPrefabName\tPrefabId\tRole\tIsBoss\tAuthoredResistance\tMutationEligible\tMutationPolicy\tTameable\tHasMonsterAI\tHasAnimalAI");
            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                if (prefab == null || string.IsNullOrEmpty(prefab.name) || !MatchesFilter(prefab.name)) continue;
                Character character = prefab.GetComponent<Character>();
                if (character == null || string.Equals(prefab.name, "Player", StringComparison.Ordinal)) continue;
                Tameable tameable = prefab.GetComponent<Tameable>();
                lines.Add(i + "\t" + Safe(prefab.name) + "\t" + BrivovelHashCompat.StableHash(prefab.name) + "\t"
                    + CreatureRoleRegistry.Resolve(prefab) + "\t" + character.IsBoss() + "\t"
                    + MonsterResistanceManager.HasAuthoredProfile(prefab.name) + "\t"
                    + MinorMutationService.IsEligible(character) + "\t"
                    + Safe(MinorMutationService.GetEligibilityPolicy(character)) + "\t"
                    + (tameable != null) + "\t" + (prefab.GetComponent<MonsterAI>() != null) + "\t"
                    + (prefab.GetComponent<AnimalAI>() != null));
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_CreatureRoles.tsv"), lines.ToArray());
        }

        /// <summary>
        /// Formats a float configuration value, or the given fallback when the entry itself is
        /// null. The fallback is never used when the entry exists.
        /// </summary>
        private static string ConfigFloat(BepInEx.Configuration.ConfigEntry<float> entry, float fallback)
        {
            return F(entry != null ? entry.Value : fallback);
        }

        /// <summary>
        /// Writes MM_ReferenceIssues.tsv. It scans all prefabs, including filtered-out ones, for
        /// duplicate names, stable-hash collisions, null scene entries and missing references in
        /// drop, default-item, procreation and growth components. Severity is ERROR or WARN.
        /// </summary>
        private static void WriteReferenceIssues(ZNetScene scene)
        {
            List<string> lines = new List<string>();
            lines.Add("Severity\tDomain\tOwnerPrefab\tOwnerPrefabId\tRowIndex\tReference\tMessage");

            // These maps keep the first prefab seen for each name and each stable hash. Later
            // prefabs are compared against that first one, so a conflict is reported on the later
            // index.
            Dictionary<string, GameObject> prefabsByName = new Dictionary<string, GameObject>(StringComparer.Ordinal);
            Dictionary<int, GameObject> prefabsById = new Dictionary<int, GameObject>();

            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                // A null scene entry is reported with an empty owner and id 0. The scene index is
                // placed in the row column so the entry can be found again.
                if (prefab == null)
                {
                    lines.Add("WARN\tZNetScene\t\t0\t" + i + "\t<null>\tNull prefab entry in ZNetScene.m_prefabs");
                    continue;
                }

                string name = prefab.name ?? string.Empty;
                int id = BrivovelHashCompat.StableHash(name);
                GameObject byName;
                // The same object listed twice is not an error; only a different object under an
                // existing name is. For the hash check, a same-named duplicate is excluded,
                // because the name check already reported it.
                if (prefabsByName.TryGetValue(name, out byName) && !ReferenceEquals(byName, prefab))
                    lines.Add("ERROR\tPrefabIdentity\t" + Safe(name) + "\t" + id + "\t" + i + "\t" + Safe(name) + "\tDuplicate GameObject.name points to a different prefab object");
                else if (!prefabsByName.ContainsKey(name)) prefabsByName.Add(name, prefab);

                GameObject byId;
                if (prefabsById.TryGetValue(id, out byId) && !ReferenceEquals(byId, prefab) && !string.Equals(byId.name, name, StringComparison.Ordinal))
                    lines.Add("ERROR\tPrefabIdentity\t" + Safe(name) + "\t" + id + "\t" + i + "\t" + Safe(byId.name) + "\tStable prefab hash collision between different names");
                else if (!prefabsById.ContainsKey(id)) prefabsById.Add(id, prefab);

                Character character = prefab.GetComponent<Character>();
                // The identity checks above run for every prefab. The component checks below apply
                // only to non-player prefabs with a Character component.
                if (character == null || string.Equals(name, "Player", StringComparison.Ordinal)) continue;

                CharacterDrop drop = prefab.GetComponent<CharacterDrop>();
                if (drop != null && drop.m_drops != null)
                {
                    for (int d = 0; d < drop.m_drops.Count; d++)
                    {
                        CharacterDrop.Drop row = drop.m_drops[d];
                        if (row == null) lines.Add("ERROR\tCharacterDrop\t" + Safe(name) + "\t" + id + "\t" + d + "\t<null>\tNull CharacterDrop row");
                        else if (row.m_prefab == null) lines.Add("ERROR\tCharacterDrop\t" + Safe(name) + "\t" + id + "\t" + d + "\t<null>\tDrop row has no item prefab");
                    }
                }

                Humanoid humanoid = prefab.GetComponent<Humanoid>();
                if (humanoid != null && humanoid.m_defaultItems != null)
                {
                    for (int d = 0; d < humanoid.m_defaultItems.Length; d++)
                        if (humanoid.m_defaultItems[d] == null) lines.Add("WARN\tHumanoidDefaultItems\t" + Safe(name) + "\t" + id + "\t" + d + "\t<null>\tNull default item/attack reference");
                }

                Procreation procreation = prefab.GetComponent<Procreation>();
                if (procreation != null && procreation.m_offspring == null) lines.Add("WARN\tProcreation\t" + Safe(name) + "\t" + id + "\t-1\t<null>\tProcreation component has no offspring prefab");

                Growup growup = prefab.GetComponent<Growup>();
                if (growup != null)
                {
                    bool primary = growup.m_grownPrefab != null;
                    bool alternative = false;
                    if (growup.m_altGrownPrefabs != null)
                        for (int a = 0; a < growup.m_altGrownPrefabs.Count; a++)
                        {
                            Growup.GrownEntry entry = growup.m_altGrownPrefabs[a];
                            if (entry != null && entry.m_prefab != null) { alternative = true; break; }
                        }
                    // Growth is reported only when neither the primary prefab nor any alternative
                    // entry is set. A single non-null alternative is enough to pass, even with the
                    // primary empty.
                    if (!primary && !alternative) lines.Add("ERROR\tGrowup\t" + Safe(name) + "\t" + id + "\t-1\t<null>\tGrowup component has neither a primary nor an alternative grown prefab");
                }
            }

            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_ReferenceIssues.tsv"), lines.ToArray());
        }

        /// <summary>
        /// Writes MM_SpawnIssues.tsv in three passes. First it checks the structure of every spawn
        /// list and row. Next it checks that each Golden Master definition produced exactly one
        /// matching row. Last it checks the single TrollFrost ultra-rare row against fixed values.
        /// </summary>
        private static void WriteSpawnIssues(SpawnSystem spawnSystem)
        {
            List<string> lines = new List<string>();
            lines.Add("Severity\tListIndex\tListName\tRowIndex\tSpawnName\tPrefab\tMessage");
            // Null lists, null spawner collections and null rows are reported and skipped. A row
            // missing its prefab can also get a second WARN line if its name is empty.
            if (spawnSystem != null && spawnSystem.m_spawnLists != null)
            {
                for (int li = 0; li < spawnSystem.m_spawnLists.Count; li++)
                {
                    SpawnSystemList list = spawnSystem.m_spawnLists[li];
                    if (list == null)
                    {
                        lines.Add("ERROR\t" + li + "\t<null>\t-1\t\t\tNull SpawnSystemList");
                        continue;
                    }

                    if (list.m_spawners == null)
                    {
                        lines.Add("ERROR\t" + li + "\t" + Safe(list.name) + "\t-1\t\t\tSpawnSystemList has null m_spawners");
                        continue;
                    }

                    for (int ri = 0; ri < list.m_spawners.Count; ri++)
                    {
                        SpawnSystem.SpawnData row = list.m_spawners[ri];
                        if (row == null)
                        {
                            lines.Add("ERROR\t" + li + "\t" + Safe(list.name) + "\t" + ri + "\t\t\tNull SpawnData row");
                            continue;
                        }
                        if (row.m_prefab == null) lines.Add("ERROR\t" + li + "\t" + Safe(list.name) + "\t" + ri + "\t" + Safe(row.m_name) + "\t<null>\tSpawnData has no prefab");
                        if (string.IsNullOrEmpty(row.m_name)) lines.Add("WARN\t" + li + "\t" + Safe(list.name) + "\t" + ri + "\t<empty>\t" + Safe(row.m_prefab != null ? row.m_prefab.name : string.Empty) + "\tSpawnData has empty m_name");
                    }
                }
            }

            // The definition index is written in the row column, so an error points back to
            // SpawnDefinitions.Entries rather than to a spawn list.
            if (SpawnDefinitions.Entries != null)
            {
                for (int i = 0; i < SpawnDefinitions.Entries.Count; i++)
                {
                    SpawnEntry entry = SpawnDefinitions.Entries[i];
                    if (entry == null || string.IsNullOrEmpty(entry.SpawnName)) continue;
                    // Template-added entries are expected to produce their target prefab; other
                    // modes are expected to keep their match prefab. The chosen name is then
                    // resolved through the alias table before any comparison.
                    string expected = entry.Mode == SpawnEntryMode.AddFromTemplate ? entry.TargetPrefabName : entry.MatchPrefabName;
                    expected = SpawnDefinitions.ResolvePrefabAlias(expected);
                    // A template target missing from the registry is skipped silently if it is
                    // resolved from the scene, and noted as INFO if it is dormant. Any other
                    // missing target falls through, is counted as 0, and is reported as an error.
                    if (entry.Mode == SpawnEntryMode.AddFromTemplate && RuntimePrefabRegistry.FindExact(expected) == null)
                    {
                        if (SpawnDefinitions.IsSceneResolvedSpawnTarget(expected)) continue;
                        if (SpawnDefinitions.IsDormantGoldenMasterTarget(expected))
                        {
                            lines.Add("INFO\t-1\t<golden-master>\t" + i + "\t" + Safe(entry.SpawnName) + "\t" + Safe(expected) + "\tSkipped: dormant prefab not present in ZNetScene");
                            continue;
                        }
                    }
                    // This count reads m_spawnLists without a null check, relying on the guard in
                    // WriteSpawnReports. It compares the row name and raw prefab name ordinally,
                    // so both must match exactly.
                    int count = 0;
                    for (int li = 0; li < spawnSystem.m_spawnLists.Count; li++)
                    {
                        SpawnSystemList list = spawnSystem.m_spawnLists[li];
                        if (list == null || list.m_spawners == null) continue;
                        for (int ri = 0; ri < list.m_spawners.Count; ri++)
                        {
                            SpawnSystem.SpawnData row = list.m_spawners[ri];
                            if (row == null || row.m_prefab == null) continue;
                            if (string.Equals(row.m_name, entry.SpawnName, StringComparison.Ordinal) && string.Equals(row.m_prefab.name, expected, StringComparison.Ordinal)) count++;
                        }
                    }
                    // Both zero and duplicate rows are errors. For example, a definition applied
                    // twice yields "actual=2".
                    if (count != 1)
                    {
                        lines.Add("ERROR\t-1\t<golden-master>\t" + i + "\t" + Safe(entry.SpawnName) + "\t" + Safe(expected) + "\tExpected Golden Master output count=1, actual=" + count);
                    }
                }
            }

            // Rows are selected by their exact row name plus the normalized prefab name
            // TrollFrost. Every selected row is validated, and the total number of selected rows
            // is checked after the loop.
            int trollFrostRowCount = 0;
            if (spawnSystem != null && spawnSystem.m_spawnLists != null)
                for (int li = 0; li < spawnSystem.m_spawnLists.Count; li++)
                {
                    SpawnSystemList list = spawnSystem.m_spawnLists[li];
                    if (list == null || list.m_spawners == null) continue;
                    for (int ri = 0; ri < list.m_spawners.Count; ri++)
                    {
                        SpawnSystem.SpawnData row = list.m_spawners[ri];
                        if (row == null || row.m_prefab == null) continue;
                        if (!string.Equals(row.m_name, "MM Deep North - TrollFrost Ultra Rare", StringComparison.Ordinal)
                            || !string.Equals(SpawnEntry.NormalizePrefabName(row.m_prefab.name), "TrollFrost", StringComparison.Ordinal)) continue;
                        trollFrostRowCount++;
                        // The biome test only requires the DeepNorth flag to be set, so extra
                        // biome flags still pass. Chance and interval are compared within 0.001,
                        // and all other fields must match exactly.
                        bool ok = (row.m_biome & Heightmap.Biome.DeepNorth) != 0
                            && System.Math.Abs(row.m_spawnChance - 1f) < 0.001f
                            && System.Math.Abs(row.m_spawnInterval - 7200f) < 0.001f
                            && row.m_maxSpawned == 1
                            && row.m_spawnAtDay
                            && row.m_spawnAtNight
                            && row.m_minLevel == 1
                            && row.m_maxLevel == 4;
                        if (!ok) lines.Add("ERROR\t" + li + "\t" + Safe(list.name) + "\t" + ri + "\t" + Safe(row.m_name) + "\tTrollFrost\tUltra-rare TrollFrost row exists but its 1%/7200s/max1/DeepNorth/day+night/level1-4 contract is broken");
                    }
                }
            // This adds a separate error when the count is not exactly one. Two matching rows with
            // valid settings still produce this line, and zero rows produce only this line.
            if (trollFrostRowCount != 1) lines.Add("ERROR\t-1\t<trollfrost-contract>\t-1\tMM Deep North - TrollFrost Ultra Rare\tTrollFrost\tExpected exactly one ultra-rare TrollFrost natural spawn row, actual=" + trollFrostRowCount);

            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_SpawnIssues.tsv"), lines.ToArray());
        }

        /// <summary>
        /// Writes two linked files: MM_RandomEvents.tsv with one row per event, and
        /// MM_RandomEventSpawns.tsv with one row per spawn entry. They share the event index and
        /// name so spawns can be joined back to their event.
        /// </summary>
        private static void WriteRandomEventCatalog()
        {
            List<string> events = new List<string>();
            List<string> eventSpawns = new List<string>();
            events.Add("EventIndex\tEventId\tEnabled\tDevDisabled\tBiome\tDuration\tRandom\tNearBaseOnly\tPauseIfNoPlayer\tRequiredGlobalKeys\tNotRequiredGlobalKeys\tForceEnvironment\tForceMusic\tSpawnRows");
            eventSpawns.Add("EventIndex\tEventId\tSpawnIndex\tSpawnName\tPrefab\tPrefabId\tEnabled\tMaxSpawned\tInterval\tChance\tGroupMin\tGroupMax\tMinLevel\tMaxLevel\tBiome\tBiomeArea\tDay\tNight\tHuntPlayer\tPersistentEvent");

            if (RandEventSystem.instance != null && RandEventSystem.instance.m_events != null)
            {
                for (int i = 0; i < RandEventSystem.instance.m_events.Count; i++)
                {
                    RandomEvent evt = RandEventSystem.instance.m_events[i];
                    // The prefab filter is matched against the event name, not the spawned
                    // prefabs. Spawns of a filtered-out event are left out, even if their prefab
                    // would match.
                    if (evt == null || !MatchesFilter(evt.m_name)) continue;
                    events.Add(i + "\t"
                        + Safe(evt.m_name) + "\t"
                        + evt.m_enabled + "\t"
                        + evt.m_devDisabled + "\t"
                        + evt.m_biome + "\t"
                        + F(evt.m_duration) + "\t"
                        + evt.m_random + "\t"
                        + evt.m_nearBaseOnly + "\t"
                        + evt.m_pauseIfNoPlayerInArea + "\t"
                        + Safe(JoinStrings(evt.m_requiredGlobalKeys)) + "\t"
                        + Safe(JoinStrings(evt.m_notRequiredGlobalKeys)) + "\t"
                        + Safe(evt.m_forceEnvironment) + "\t"
                        + Safe(evt.m_forceMusic) + "\t"
                        + (evt.m_spawn != null ? evt.m_spawn.Count : 0));

                    // An event with no spawn list still gets its event row, with a spawn count of
                    // 0.
                    if (evt.m_spawn == null) continue;
                    for (int s = 0; s < evt.m_spawn.Count; s++)
                    {
                        SpawnSystem.SpawnData data = evt.m_spawn[s];
                        if (data == null) continue;
                        string prefab = data.m_prefab != null ? SpawnEntry.NormalizePrefabName(data.m_prefab.name) : string.Empty;
                        eventSpawns.Add(i + "\t"
                            + Safe(evt.m_name) + "\t"
                            + s + "\t"
                            + Safe(data.m_name) + "\t"
                            + Safe(prefab) + "\t"
                            + (string.IsNullOrEmpty(prefab) ? 0 : BrivovelHashCompat.StableHash(prefab)) + "\t"
                            + data.m_enabled + "\t"
                            + data.m_maxSpawned + "\t"
                            + F(data.m_spawnInterval) + "\t"
                            + F(data.m_spawnChance) + "\t"
                            + data.m_groupSizeMin + "\t"
                            + data.m_groupSizeMax + "\t"
                            + data.m_minLevel + "\t"
                            + data.m_maxLevel + "\t"
                            + data.m_biome + "\t"
                            + data.m_biomeArea + "\t"
                            + data.m_spawnAtDay + "\t"
                            + data.m_spawnAtNight + "\t"
                            + data.m_huntPlayer + "\t"
                            + Safe(SpawnSystemCompatibility.GetRequiredPersistentEvent(data)));
                    }
                }
            }

            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_RandomEvents.tsv"), events.ToArray());
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_RandomEventSpawns.tsv"), eventSpawns.ToArray());
        }

        /// <summary>
        /// Writes MM_SpawnSystem.tsv, a full dump of every spawn row's fields, indexed by list and
        /// row. The header order has to stay in step with the long concatenation below.
        /// </summary>
        private static void WriteSpawnCatalog(SpawnSystem spawnSystem)
        {
            List<string> lines = new List<string>();
            lines.Add("ListIndex\tListName\tRowIndex\tSpawnName\tPrefab\tPrefabId\tEnabled\tDevDisabled\tBiome\tBiomeArea\tMaxSpawned\tSpawnInterval\tSpawnChance\tSpawnDistance\tSpawnRadiusMin\tSpawnRadiusMax\tRequiredGlobalKey\tRequiredEnvironments\tRequiredPersistentEvent\tGroupMin\tGroupMax\tGroupRadius\tDay\tNight\tMinAltitude\tMaxAltitude\tMinTilt\tMaxTilt\tInForest\tOutsideForest\tInLava\tOutsideLava\tCanSpawnCloseToPlayer\tInsidePlayerBase\tMinOceanDepth\tMaxOceanDepth\tHuntPlayer\tGroundOffset\tGroundOffsetRandom\tMinDistanceFromCenter\tMaxDistanceFromCenter\tMinLevel\tMaxLevel\tLevelUpMinCenterDistance\tOverrideLevelupChance\tFoldout");

            for (int li = 0; li < spawnSystem.m_spawnLists.Count; li++)
            {
                SpawnSystemList list = spawnSystem.m_spawnLists[li];
                if (list == null || list.m_spawners == null) continue;
                // An unnamed list is labelled with its index, for example SpawnList_3, so the list
                // column is never blank for a real list.
                string listName = list.name ?? ("SpawnList_" + li);
                for (int ri = 0; ri < list.m_spawners.Count; ri++)
                {
                    SpawnSystem.SpawnData data = list.m_spawners[ri];
                    if (data == null) continue;
                    string prefab = data.m_prefab != null ? SpawnEntry.NormalizePrefabName(data.m_prefab.name) : string.Empty;
                    // A row is kept if either its normalized prefab name or its own spawn name
                    // matches the filter. A row with no prefab can still appear through its name.
                    if (!MatchesFilter(prefab) && !MatchesFilter(data.m_name)) continue;

                    lines.Add(li + "\t"
                        + Safe(listName) + "\t"
                        + ri + "\t"
                        + Safe(data.m_name) + "\t"
                        + Safe(prefab) + "\t"
                        + (string.IsNullOrEmpty(prefab) ? 0 : BrivovelHashCompat.StableHash(prefab)) + "\t"
                        + data.m_enabled + "\t"
                        + data.m_devDisabled + "\t"
                        + data.m_biome + "\t"
                        + data.m_biomeArea + "\t"
                        + data.m_maxSpawned + "\t"
                        + F(data.m_spawnInterval) + "\t"
                        + F(data.m_spawnChance) + "\t"
                        + F(data.m_spawnDistance) + "\t"
                        + F(data.m_spawnRadiusMin) + "\t"
                        + F(data.m_spawnRadiusMax) + "\t"
                        + Safe(data.m_requiredGlobalKey) + "\t"
                        + Safe(JoinStrings(data.m_requiredEnvironments)) + "\t"
                        + Safe(SpawnSystemCompatibility.GetRequiredPersistentEvent(data)) + "\t"
                        + data.m_groupSizeMin + "\t"
                        + data.m_groupSizeMax + "\t"
                        + F(data.m_groupRadius) + "\t"
                        + data.m_spawnAtDay + "\t"
                        + data.m_spawnAtNight + "\t"
                        + F(data.m_minAltitude) + "\t"
                        + F(data.m_maxAltitude) + "\t"
                        + F(data.m_minTilt) + "\t"
                        + F(data.m_maxTilt) + "\t"
                        + data.m_inForest + "\t"
                        + data.m_outsideForest + "\t"
                        + data.m_inLava + "\t"
                        + data.m_outsideLava + "\t"
                        + data.m_canSpawnCloseToPlayer + "\t"
                        + data.m_insidePlayerBase + "\t"
                        + F(data.m_minOceanDepth) + "\t"
                        + F(data.m_maxOceanDepth) + "\t"
                        + data.m_huntPlayer + "\t"
                        + F(data.m_groundOffset) + "\t"
                        + F(data.m_groundOffsetRandom) + "\t"
                        + F(data.m_minDistanceFromCenter) + "\t"
                        + F(data.m_maxDistanceFromCenter) + "\t"
                        + data.m_minLevel + "\t"
                        + data.m_maxLevel + "\t"
                        + F(data.m_levelUpMinCenterDistance) + "\t"
                        + F(data.m_overrideLevelupChance) + "\t"
                        + data.m_foldout);
                }
            }

            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_SpawnSystem.tsv"), lines.ToArray());
        }

        /// <summary>
        /// Writes MM_PersistentEvents.tsv and MM_PersistentEventObjects.tsv. All data is read by
        /// reflection from loaded PersistentEventSystem objects, so the code compiles and runs even
        /// when that type is missing; in that case both files contain only their headers.
        /// </summary>
        private static void WritePersistentEventCatalog()
        {
            List<string> events = new List<string>();
            List<string> objects = new List<string>();
            events.Add("SystemIndex\tEventIndex\tInternalName\tMinRadius\tMaxRadius\tMaxConcurrent\tHasDuration\tMinDurationSeconds\tMaxDurationSeconds\tLocationToSpawn\tEnvironmentOverride\tBiomeEntries\tObjectGroups");
            objects.Add("SystemIndex\tEventIndex\tInternalName\tGroupIndex\tGroupName\tMinCount\tMaxCount\tImportant\tRandomRotation\tWaterSpawning\tMinDistanceFromOtherObjects\tMaxDistanceFromEventCenter\tPrefabs");

            // The type is found by name through HarmonyLib at runtime. Every later field access
            // goes through the Read helpers, which return null, 0 or false for missing or
            // differently-typed fields instead of throwing.
            System.Type systemType = AccessTools.TypeByName("PersistentEventSystem");
            if (systemType != null)
            {
                // FindObjectsOfTypeAll returns every loaded instance, not just active scene
                // objects. The first column is this array's index, which can differ between runs.
                UnityEngine.Object[] systems = Resources.FindObjectsOfTypeAll(systemType);
                FieldInfo possibleField = AccessTools.Field(systemType, "m_possibleEvents");
                if (systems != null && possibleField != null)
                {
                    for (int s = 0; s < systems.Length; s++)
                    {
                        // m_possibleEvents must hold an IList. Any other value makes that system
                        // produce no rows.
                        IList possible = possibleField.GetValue(systems[s]) as IList;
                        if (possible == null) continue;
                        for (int e = 0; e < possible.Count; e++)
                        {
                            object evt = possible[e];
                            if (evt == null) continue;
                            Type type = evt.GetType();
                            // Events are filtered by their internal name; an event whose name
                            // cannot be read counts as empty. The object groups of a filtered-out
                            // event are not written either.
                            string name = ReadString(type, evt, "internalName") ?? string.Empty;
                            if (!MatchesFilter(name)) continue;
                            IList groups = ReadList(type, evt, "objectsToSpawn");
                            IList biomes = ReadList(type, evt, "biomes");
                            events.Add(s + "\t"
                                + e + "\t"
                                + Safe(name) + "\t"
                                + F(ReadFloat(type, evt, "minRadius")) + "\t"
                                + F(ReadFloat(type, evt, "maxRadius")) + "\t"
                                + ReadInt(type, evt, "maxConcurrent") + "\t"
                                + ReadBool(type, evt, "hasDuration") + "\t"
                                + F(ReadFloat(type, evt, "minDurationInSeconds")) + "\t"
                                + F(ReadFloat(type, evt, "maxDurationInSeconds")) + "\t"
                                + Safe(ReadObjectName(type, evt, "locationToSpawn")) + "\t"
                                + Safe(ReadString(type, evt, "environmentOverride")) + "\t"
                                + (biomes != null ? biomes.Count : 0) + "\t"
                                + (groups != null ? groups.Count : 0));
                            if (groups == null) continue;
                            for (int g = 0; g < groups.Count; g++)
                            {
                                object group = groups[g];
                                if (group == null) continue;
                                Type gType = group.GetType();
                                IList prefabs = ReadList(gType, group, "prefabs");
                                objects.Add(s + "\t"
                                    + e + "\t"
                                    + Safe(name) + "\t"
                                    + g + "\t"
                                    + Safe(ReadString(gType, group, "name")) + "\t"
                                    + ReadInt(gType, group, "minCount") + "\t"
                                    + ReadInt(gType, group, "maxCount") + "\t"
                                    + ReadBool(gType, group, "important") + "\t"
                                    + ReadBool(gType, group, "randomRotation") + "\t"
                                    + ReadBool(gType, group, "waterSpawning") + "\t"
                                    + F(ReadFloat(gType, group, "minDistanceFromOtherEventObjects")) + "\t"
                                    + F(ReadFloat(gType, group, "maxDistanceFromEventCenter")) + "\t"
                                    + Safe(JoinObjectNames(prefabs)));
                            }
                        }
                    }
                }
            }

            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_PersistentEvents.tsv"), events.ToArray());
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_PersistentEventObjects.tsv"), objects.ToArray());
        }

        /// <summary>
        /// Writes MM_AltBiomes.tsv and MM_AltBiomeSpawns.tsv from loaded AltBiomeList objects by
        /// reflection. Both type names must resolve; otherwise only the headers are written.
        /// </summary>
        private static void WriteAltBiomeCatalog()
        {
            List<string> altBiomes = new List<string>();
            List<string> spawns = new List<string>();
            altBiomes.Add("ListIndex\tAltBiomeIndex\tName\tBiome\tAddedSpawnRows\tBlockedSpawnNames\tIncompatibleAltBiomes\tBlockedNames");
            spawns.Add("ListIndex\tAltBiomeIndex\tAltBiomeName\tSpawnIndex\tSpawnName\tPrefab\tPrefabId\tBiome\tPersistentEvent");

            // The AltBiome type only acts as a presence check. Fields are read from each element's
            // actual runtime type, as returned by GetType.
            System.Type listType = AccessTools.TypeByName("AltBiomeList");
            System.Type altType = AccessTools.TypeByName("AltBiome");
            if (listType != null && altType != null)
            {
                UnityEngine.Object[] lists = Resources.FindObjectsOfTypeAll(listType);
                FieldInfo altField = AccessTools.Field(listType, "m_altBiomes");
                if (lists != null && altField != null)
                {
                    for (int li = 0; li < lists.Length; li++)
                    {
                        // Fields are read with the same null-tolerant helpers, so a missing
                        // m_biome leaves the biome column empty, and missing lists count as zero.
                        IList alts = altField.GetValue(lists[li]) as IList;
                        if (alts == null) continue;
                        for (int altBiomeIndex = 0; altBiomeIndex < alts.Count; altBiomeIndex++)
                        {
                            object alt = alts[altBiomeIndex];
                            if (alt == null) continue;
                            Type type = alt.GetType();
                            string name = ReadString(type, alt, "m_name") ?? string.Empty;
                            if (!MatchesFilter(name)) continue;
                            IList added = ReadList(type, alt, "m_spawn");
                            IList blocked = ReadList(type, alt, "m_blockSpawnNames");
                            IList incompatible = ReadList(type, alt, "m_incompatibleAltBiomes");
                            object biome = ReadValue(type, alt, "m_biome");
                            altBiomes.Add(li + "\t"
                                + altBiomeIndex + "\t"
                                + Safe(name) + "\t"
                                + Safe(biome != null ? biome.ToString() : string.Empty) + "\t"
                                + (added != null ? added.Count : 0) + "\t"
                                + (blocked != null ? blocked.Count : 0) + "\t"
                                + (incompatible != null ? incompatible.Count : 0) + "\t"
                                + Safe(JoinValues(blocked)));
                            // Only entries of the added-spawn list that are actual SpawnData
                            // objects become spawn rows. Other element types are skipped without
                            // notice.
                            if (added == null) continue;
                            for (int si = 0; si < added.Count; si++)
                            {
                                SpawnSystem.SpawnData data = added[si] as SpawnSystem.SpawnData;
                                if (data == null) continue;
                                string prefab = data.m_prefab != null ? SpawnEntry.NormalizePrefabName(data.m_prefab.name) : string.Empty;
                                spawns.Add(li + "\t"
                                    + altBiomeIndex + "\t"
                                    + Safe(name) + "\t"
                                    + si + "\t"
                                    + Safe(data.m_name) + "\t"
                                    + Safe(prefab) + "\t"
                                    + (string.IsNullOrEmpty(prefab) ? 0 : BrivovelHashCompat.StableHash(prefab)) + "\t"
                                    + data.m_biome + "\t"
                                    + Safe(SpawnSystemCompatibility.GetRequiredPersistentEvent(data)));
                            }
                        }
                    }
                }
            }

            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_AltBiomes.tsv"), altBiomes.ToArray());
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_AltBiomeSpawns.tsv"), spawns.ToArray());
        }

        /// <summary>
        /// Writes MM_RuntimeSummary.txt as key=value lines: version, reason, timestamp, counts of
        /// creatures, bosses, drop rows and authored resistance profiles, registry sizes, and the
        /// main feature switches.
        /// </summary>
        private static void WriteSceneSummary(ZNetScene scene, string reason)
        {
            int characters = 0;
            int mapped = 0;
            int drops = 0;
            int bossCount = 0;
            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                // The counts ignore the prefab filter. They describe the whole scene even when the
                // catalogs above are filtered.
                if (prefab == null || string.IsNullOrEmpty(prefab.name)) continue;
                Character character = prefab.GetComponent<Character>();
                if (character == null || string.Equals(prefab.name, "Player", StringComparison.Ordinal)) continue;
                characters++;
                if (character.IsBoss()) bossCount++;
                if (MonsterResistanceManager.HasAuthoredProfile(prefab.name)) mapped++;
                CharacterDrop drop = prefab.GetComponent<CharacterDrop>();
                if (drop != null && drop.m_drops != null) drops += drop.m_drops.Count;
            }

            List<string> summary = new List<string>();
            summary.Add("SolriTia runtime creature diagnostic");
            summary.Add("Version=" + Launch.PluginVersion);
            summary.Add("Reason=" + (reason ?? string.Empty));
            // The timestamp is local time in the round-trip "O" format, which includes the UTC
            // offset. For example, a value ends in something like +02:00.
            summary.Add("Timestamp=" + DateTime.Now.ToString("O", CultureInfo.InvariantCulture));
            summary.Add("ZNetPrefabs=" + scene.m_prefabs.Count);
            summary.Add("Characters=" + characters);
            summary.Add("Bosses=" + bossCount);
            summary.Add("CharacterDropRows=" + drops);
            summary.Add("ExplicitResistanceProfiles=" + mapped);
            summary.Add("GoldenMasterEntries=" + SpawnDefinitions.GoldenMasterEntryCount);
            summary.Add("RuntimePrefabRegistry=" + RuntimePrefabRegistry.Count);
            summary.Add("IdentityBaseline=" + PrefabIdentityAuditService.CapturedCount);
            summary.Add("Config.EnableCreatureRules=" + Value(MonsterMayhemConfig.EnableCreatureRules));
            summary.Add("Config.EnableResistanceOverhaul=" + Value(MonsterMayhemConfig.EnableResistanceOverhaul));
            summary.Add("Config.EnableSpawnOverhaul=" + Value(MonsterMayhemConfig.EnableSpawnOverhaul));
            summary.Add("Config.EnableEventOverhaul=" + Value(MonsterMayhemConfig.EnableEventOverhaul));
            summary.Add("Config.EnableBossAttackRules=" + Value(MonsterMayhemConfig.EnableBossAttackRules));
            summary.Add("Config.EnableGeneratedCreatureSpawners=" + Value(MonsterMayhemConfig.EnableGeneratedCreatureSpawners));
            summary.Add("Config.EnableEggHatching=" + Value(MonsterMayhemConfig.EnableEggHatching));
            summary.Add("Config.EnableGrowth=" + Value(MonsterMayhemConfig.EnableGrowth));
            summary.Add("Config.EnableTaming=" + Value(MonsterMayhemConfig.EnableTaming));
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_RuntimeSummary.txt"), summary.ToArray());
        }

        /// <summary>
        /// Writes MM_SpawnSummary.txt with the number of lists and rows, the number of rows gated
        /// by a persistent event, the scene prefab count and the Golden Master entry count.
        /// </summary>
        private static void WriteSpawnSummary(SpawnSystem spawnSystem, ZNetScene scene, string reason)
        {
            int rows = 0;
            int gates = 0;
            if (spawnSystem.m_spawnLists != null)
            {
                for (int li = 0; li < spawnSystem.m_spawnLists.Count; li++)
                {
                    SpawnSystemList list = spawnSystem.m_spawnLists[li];
                    if (list == null || list.m_spawners == null) continue;
                    // Rows are counted by collection size, so null row entries are included in
                    // SpawnRows. Only non-null rows can count as gates.
                    rows += list.m_spawners.Count;
                    for (int ri = 0; ri < list.m_spawners.Count; ri++)
                    {
                        SpawnSystem.SpawnData data = list.m_spawners[ri];
                        // A row counts as gated when the compatibility lookup returns a non-empty
                        // event name; both null and empty count as ungated.
                        if (data != null && !string.IsNullOrEmpty(SpawnSystemCompatibility.GetRequiredPersistentEvent(data))) gates++;
                    }
                }
            }

            List<string> lines = new List<string>();
            lines.Add("SolriTia SpawnSystem diagnostic");
            lines.Add("Version=" + Launch.PluginVersion);
            lines.Add("Reason=" + (reason ?? string.Empty));
            lines.Add("Timestamp=" + DateTime.Now.ToString("O", CultureInfo.InvariantCulture));
            lines.Add("SpawnLists=" + (spawnSystem.m_spawnLists != null ? spawnSystem.m_spawnLists.Count : 0));
            lines.Add("SpawnRows=" + rows);
            lines.Add("PersistentEventGates=" + gates);
            lines.Add("ZNetPrefabs=" + (scene != null && scene.m_prefabs != null ? scene.m_prefabs.Count : 0));
            lines.Add("GoldenMasterEntries=" + SpawnDefinitions.GoldenMasterEntryCount);
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_SpawnSummary.txt"), lines.ToArray());
        }

        /// <summary>
        /// MonsterAI is checked before AnimalAI. Any other component found as BaseAI is reported by
        /// its concrete class name, and a prefab with none reports empty text.
        /// </summary>
        private static string GetAiType(GameObject prefab)
        {
            if (prefab.GetComponent<MonsterAI>() != null) return "MonsterAI";
            if (prefab.GetComponent<AnimalAI>() != null) return "AnimalAI";
            if (prefab.GetComponent<BaseAI>() != null) return prefab.GetComponent<BaseAI>().GetType().Name;
            return string.Empty;
        }

        /// <summary>
        /// Produces one comma-separated key=value list of the ten resistance modifiers, printing
        /// each enum value by name. The output has no tabs, so it fits in a single TSV column.
        /// </summary>
        private static string FormatModifiers(HitData.DamageModifiers mods)
        {
            return "blunt=" + mods.m_blunt
                + ",slash=" + mods.m_slash
                + ",pierce=" + mods.m_pierce
                + ",chop=" + mods.m_chop
                + ",pickaxe=" + mods.m_pickaxe
                + ",fire=" + mods.m_fire
                + ",frost=" + mods.m_frost
                + ",lightning=" + mods.m_lightning
                + ",poison=" + mods.m_poison
                + ",spirit=" + mods.m_spirit;
        }

        /// <summary>
        /// A blank or whitespace-only filter matches everything. Otherwise the filter is trimmed
        /// and searched for as a case-insensitive substring. For example, " troll " matches
        /// "TrollFrost".
        /// </summary>
        private static bool MatchesFilter(string value)
        {
            string filter = MonsterMayhemConfig.DiagnosticPrefabFilter != null ? MonsterMayhemConfig.DiagnosticPrefabFilter.Value : string.Empty;
            if (string.IsNullOrWhiteSpace(filter)) return true;
            // With an active filter, a null or empty value never matches. Unnamed rows therefore
            // disappear from filtered catalogs.
            return !string.IsNullOrEmpty(value) && value.IndexOf(filter.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Copies the list into an array before joining, so any IList&lt;string&gt; works. Null
        /// elements become empty slots between commas.
        /// </summary>
        private static string JoinStrings(IList<string> values)
        {
            if (values == null || values.Count == 0) return string.Empty;
            string[] array = new string[values.Count];
            for (int i = 0; i < values.Count; i++) array[i] = values[i];
            return string.Join(",", array);
        }

        /// <summary>
        /// Only Unity objects that are still alive are named. Destroyed objects and non-Unity
        /// elements are dropped rather than printed as empty slots.
        /// </summary>
        private static string JoinObjectNames(IList values)
        {
            if (values == null || values.Count == 0) return string.Empty;
            List<string> names = new List<string>();
            for (int i = 0; i < values.Count; i++)
            {
                UnityEngine.Object obj = values[i] as UnityEngine.Object;
                if (obj != null) names.Add(obj.name);
            }
            return string.Join(",", names.ToArray());
        }

        /// <summary>
        /// Null elements are skipped; every other element is printed with ToString. Enum values
        /// therefore appear by name.
        /// </summary>
        private static string JoinValues(IList values)
        {
            if (values == null || values.Count == 0) return string.Empty;
            List<string> text = new List<string>();
            for (int i = 0; i < values.Count; i++) if (values[i] != null) text.Add(values[i].ToString());
            return string.Join(",", text.ToArray());
        }

        /// <summary>
        /// Looks up a public or non-public instance field by name on the given type. A null type, a
        /// missing field or an unknown name all return null instead of throwing.
        /// </summary>
        private static object ReadValue(System.Type type, object instance, string fieldName)
        {
            FieldInfo field = type != null ? type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
            return field != null ? field.GetValue(instance) : null;
        }

        private static string ReadString(System.Type type, object instance, string fieldName)
        {
            return ReadValue(type, instance, fieldName) as string;
        }

        /// <summary>
        /// Only a boxed int is accepted. Any other numeric type, such as long or short, reads as 0.
        /// </summary>
        private static int ReadInt(System.Type type, object instance, string fieldName)
        {
            object value = ReadValue(type, instance, fieldName);
            return value is int ? (int)value : 0;
        }

        /// <summary>
        /// Accepts a boxed float or int, converting the int, so a whole-number field still prints
        /// correctly. A double or anything else reads as 0.
        /// </summary>
        private static float ReadFloat(System.Type type, object instance, string fieldName)
        {
            object value = ReadValue(type, instance, fieldName);
            if (value is float) return (float)value;
            if (value is int) return (int)value;
            return 0f;
        }

        /// <summary>
        /// Anything other than a boxed true, including a missing field, reads as false.
        /// </summary>
        private static bool ReadBool(System.Type type, object instance, string fieldName)
        {
            object value = ReadValue(type, instance, fieldName);
            return value is bool && (bool)value;
        }

        private static IList ReadList(System.Type type, object instance, string fieldName)
        {
            return ReadValue(type, instance, fieldName) as IList;
        }

        /// <summary>
        /// Returns the Unity object's name, or null if the field is missing, is not a Unity object,
        /// or holds a destroyed object. Callers pass the result through Safe.
        /// </summary>
        private static string ReadObjectName(System.Type type, object instance, string fieldName)
        {
            UnityEngine.Object obj = ReadValue(type, instance, fieldName) as UnityEngine.Object;
            return obj != null ? obj.name : null;
        }

        /// <summary>
        /// Formats a configuration value with invariant culture. A missing entry prints as
        /// "&lt;null&gt;", so an unset entry can be told apart from one holding an empty value.
        /// </summary>
        private static string Value<T>(BepInEx.Configuration.ConfigEntry<T> entry)
        {
            return entry != null ? Convert.ToString(entry.Value, CultureInfo.InvariantCulture) : "<null>";
        }

        /// <summary>
        /// Turns null into empty text and replaces tabs, carriage returns and line feeds with
        /// spaces. This keeps each value in its own column and on its own line of the TSV.
        /// </summary>
        private static string Safe(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            return value.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }

        /// <summary>
        /// Uses invariant culture with at most six decimals and no trailing zeros. For example, 2f
        /// gives "2", 1.5f gives "1.5", and 0.1234567f gives "0.123457". Decimal points therefore
        /// stay dots on every system locale.
        /// </summary>
        private static string F(float value)
        {
            return value.ToString("0.######", CultureInfo.InvariantCulture);
        }
    }
}
