/*
 * Builds a set of diagnostic text and tab-separated report files from the loaded scene's prefab
 * list and the mod's registries, configuration and services. WriteSceneHealthReports runs every
 * report writer in a fixed order, and WriteSpawnLifecycleSummary rewrites only the lifecycle
 * summary. Each writer collects rows in a list with a header first, then overwrites one file from
 * DiagnosticReportPaths.GetPath. The readiness writer also writes the lifecycle contracts file and
 * folds its error count into its verdict. There is no exception handling here, so a failed write
 * stops every writer after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using SolriTia.Config;
using SolriTia.Features.Taming;
using BepInEx.Configuration;
using UnityEngine;

namespace SolriTia.Diagnostics
{
    internal static class ProjectHealthReportService
    {
        /// <summary>
        /// Stamped into both the release-readiness and lifecycle-summary text files, so a reader of
        /// those files can tell which layout of keys produced them.
        /// </summary>
        internal const int ReportSchemaVersion = 6;

        internal static void WriteSceneHealthReports(ZNetScene scene, string reason)
        {
            // Without a scene or prefab list, no file is written at all, not even the lifecycle
            // summary, although WriteLifecycleSummary could handle a null scene on its own.
            if (scene == null || scene.m_prefabs == null) return;
            WriteExpectedPrefabCoverage(scene);
            WriteDeepNorthCoverage(scene);
            WriteTamingProfiles(scene);
            WriteCreatureSpawnerCoverage(scene);
            WriteLevelEffectsCoverage(scene);
            WriteLevelEffectsTodo(scene);
            WriteFxRebindingDiagnostics();
            WriteConfigSnapshot();
            // The readiness report calls WriteLifecycleContracts itself, so the lifecycle
            // contracts file is written at this step and not as a separate call.
            WriteReleaseReadiness(scene, reason);
            WriteLifecycleSummary(scene, reason);
        }

        internal static void WriteSpawnLifecycleSummary(ZNetScene scene, string reason)
        {
            // Usable before the scene is ready, because WriteLifecycleSummary reports a missing
            // scene as not ready with zero prefabs instead of returning early.
            WriteLifecycleSummary(scene, reason);
        }

        private static void WriteExpectedPrefabCoverage(ZNetScene scene)
        {
            List<string> rows = new List<string>();
            rows.Add("Source\tEntryIndex\tExpectedPrefab\tStablePrefabId\tPresent\tSceneIndex\tActualName\tStatus");
            AppendExpected(rows, scene, "MonsterList", MonsterList.monsters);
            AppendExpected(rows, scene, "AttackList", AttackList.attacks);
            AppendExpected(rows, scene, "OtherObjectList", OtherObjectList.other);
            AppendExpected(rows, scene, "Generated", new string[] { "Kvastur_bal" });
            // Only this source passes optional as true, so a missing entry here is reported as
            // OPTIONAL_MISSING instead of MISSING.
            AppendExpected(rows, scene, "BAOOptionalProvider", new string[] { "KvasturCharm_bal" }, true);
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_ExpectedPrefabCoverage.tsv"), rows.ToArray());
        }

        /// <summary>
        /// Appends one row per non-empty name. EntryIndex is the position in the source array, so
        /// skipped empty entries leave gaps in the numbering. The Present column prints as True or
        /// False. SceneIndex is -1 when the prefab is not found by the registry or is not in the
        /// scene's own list.
        /// </summary>
        private static void AppendExpected(List<string> rows, ZNetScene scene, string source, string[] names, bool optional = false)
        {
            if (names == null) return;
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                if (string.IsNullOrEmpty(name)) continue;
                GameObject prefab = RuntimePrefabRegistry.FindExact(name);
                int sceneIndex = FindSceneIndex(scene, prefab);
                bool present = prefab != null;
                // The stable hash is computed from the expected name, not the found prefab's name,
                // so it is filled in even for missing rows.
                rows.Add(source + "\t" + i + "\t" + Safe(name) + "\t" + BrivovelHashCompat.StableHash(name) + "\t" + present + "\t" + sceneIndex + "\t" + Safe(prefab != null ? prefab.name : string.Empty) + "\t" + (present ? "OK" : (optional ? "OPTIONAL_MISSING" : "MISSING")));
            }
        }

        private static void WriteDeepNorthCoverage(ZNetScene scene)
        {
            List<string> rows = new List<string>();
            rows.Add("EntryIndex\tExpectedPrefab\tStablePrefabId\tPresent\tSceneIndex\tHasCharacter\tHasResistanceProfile\tStatus");
            string[] ids = DeepNorthCreatureService.GetAuditedPrefabIds();
            for (int i = 0; i < ids.Length; i++)
            {
                string id = ids[i];
                GameObject prefab = RuntimePrefabRegistry.FindExact(id);
                bool present = prefab != null;
                bool character = present && prefab.GetComponent<Character>() != null;
                // The resistance lookup uses the audited id, so it runs even when the prefab is
                // missing, but the status below reports MISSING first.
                bool resistance = MonsterResistanceManager.HasAuthoredProfile(id);
                // Status precedence is missing prefab, then missing Character component, then
                // missing resistance profile. Only a row that passes all three checks is OK.
                string status = !present ? "MISSING" : !character ? "NO_CHARACTER" : !resistance ? "NO_RESISTANCE_PROFILE" : "OK";
                rows.Add(i + "\t" + Safe(id) + "\t" + BrivovelHashCompat.StableHash(id) + "\t" + present + "\t" + FindSceneIndex(scene, prefab) + "\t" + character + "\t" + resistance + "\t" + status);
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_DeepNorthCoverage.tsv"), rows.ToArray());
        }

        private static void WriteTamingProfiles(ZNetScene scene)
        {
            List<string> rows = new List<string>();
            rows.Add("SceneIndex\tPrefab\tPrefabId\tHasTameable\tStartsTamed\tVanillaCommandable\tAIType\tAllowedStances\tDefaultStance\tLocomotion\tCombatRole\tJuvenile\tProfileStatus");
            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                if (prefab == null) continue;
                Tameable tameable = prefab.GetComponent<Tameable>();
                // The profile is resolved from the Tameable component when there is one, and
                // otherwise by prefab name. Prefabs with neither a component nor a named profile
                // are left out.
                TamedStanceProfile profile = tameable != null ? TamedStanceRegistry.Resolve(tameable) : TamedStanceRegistry.Resolve(prefab.name);
                if (tameable == null && profile == null) continue;
                BaseAI ai = prefab.GetComponent<BaseAI>();
                string aiName = ai != null ? ai.GetType().Name : "<none>";
                rows.Add(i + "\t" + Safe(prefab.name) + "\t" + BrivovelHashCompat.StableHash(prefab.name) + "\t" + (tameable != null) + "\t" + (tameable != null && tameable.m_startsTamed) + "\t" + (tameable != null && tameable.m_commandable) + "\t" + Safe(aiName) + "\t" + (profile != null ? profile.Allowed.ToString() : "<none>") + "\t" + (profile != null ? profile.DefaultStance.ToString() : "<none>") + "\t" + (profile != null ? profile.Locomotion.ToString() : "<none>") + "\t" + (profile != null ? profile.CombatRole.ToString() : "<none>") + "\t" + (profile != null && profile.Juvenile) + "\t" + TamedStanceRegistry.GetDiagnosticStatus(prefab.name, tameable, profile));
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_TamingProfiles.tsv"), rows.ToArray());
        }

        private static void WriteCreatureSpawnerCoverage(ZNetScene scene)
        {
            List<string> rows = new List<string>();
            rows.Add("CreaturePrefab\tSpawnerPrefab\tCreaturePresent\tSpawnerPresent\tHasCreatureSpawner\tTargetPrefab\tTargetMatches\tStatus");
            for (int i = 0; i < MonsterList.monsters.Length; i++)
            {
                string creatureName = MonsterList.monsters[i];
                if (string.IsNullOrEmpty(creatureName)) continue;
                GameObject creature = RuntimePrefabRegistry.FindExact(creatureName);
                // Spawners are looked up by naming convention only. A creature named Wolf is
                // expected to have a prefab named Spawner_Wolf.
                string spawnerName = "Spawner_" + creatureName;
                GameObject spawner = RuntimePrefabRegistry.FindExact(spawnerName);
                CreatureSpawner component = spawner != null ? spawner.GetComponent<CreatureSpawner>() : null;
                GameObject target = component != null ? component.m_creaturePrefab : null;
                // The spawner's target name is normalized before the case-insensitive comparison,
                // so the name of a spawner aimed at the right creature still matches.
                string targetName = target != null ? SpawnEntry.NormalizePrefabName(target.name) : string.Empty;
                bool matches = target != null && string.Equals(targetName, creatureName, StringComparison.OrdinalIgnoreCase);
                // Checks stop at the first failure in this order: creature, spawner prefab,
                // CreatureSpawner component, then target match.
                string status = creature == null ? "MISSING_CREATURE" : spawner == null ? "MISSING_SPAWNER" : component == null ? "NO_CREATURESPAWNER_COMPONENT" : !matches ? "TARGET_MISMATCH" : "OK";
                rows.Add(Safe(creatureName) + "\t" + Safe(spawnerName) + "\t" + (creature != null) + "\t" + (spawner != null) + "\t" + (component != null) + "\t" + Safe(targetName) + "\t" + matches + "\t" + status);
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_CreatureSpawners.tsv"), rows.ToArray());
        }

        private static void WriteLevelEffectsCoverage(ZNetScene scene)
        {
            List<string> rows = new List<string>();
            rows.Add("SceneIndex\tPrefab\tRole\tOwnsLevelEffects\tExplicitlyExcluded\tHasVisualRoot\tHasLevelEffects\tSetupCount\tStatus");
            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                // The Player prefab and every prefab without a Character component are left out of
                // this report.
                if (prefab == null || string.Equals(prefab.name, "Player", StringComparison.OrdinalIgnoreCase)) continue;
                Character character = prefab.GetComponent<Character>();
                if (character == null) continue;
                CreatureRole role = CreatureRoleRegistry.Resolve(prefab);
                bool owned = MonsterManager.ShouldOwnLevelEffects(prefab);
                bool excluded = MonsterManager.IsLevelVisualExplicitlyExcluded(prefab.name);
                // Transform.Find with a plain name only searches direct children, so a Visual
                // object nested deeper counts as no visual root.
                Transform visual = prefab.transform.Find("Visual");
                LevelEffects levelEffects = prefab.GetComponentInChildren<LevelEffects>();
                int setups = levelEffects != null && levelEffects.m_levelSetups != null ? levelEffects.m_levelSetups.Count : 0;
                // A prefab outside level-effect ownership is reported as ignored before the
                // exclusion, visual root or setup checks are considered.
                string status = !owned ? "IGNORED_ROLE_OR_AI" : excluded ? "EXPLICITLY_EXCLUDED" : visual == null ? "NO_VISUAL_ROOT" : levelEffects == null ? "MISSING_LEVEL_EFFECTS" : setups < 6 ? "INCOMPLETE_LEVEL_EFFECTS" : "OK";
                rows.Add(i + "\t" + Safe(prefab.name) + "\t" + role + "\t" + owned + "\t" + excluded + "\t" + (visual != null) + "\t" + (levelEffects != null) + "\t" + setups + "\t" + status);
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_LevelEffects.tsv"), rows.ToArray());
        }

        private static void WriteLevelEffectsTodo(ZNetScene scene)
        {
            List<string> rows = new List<string>();
            rows.Add("Prefab\tRole\tCurrentStatus\tSkinnedMeshRenderers\tMeshRenderers\tParticleRenderers\tLights\tTrails\tSuggestedAction");
            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                // Unlike the coverage report, this one does not require a Character component. It
                // only keeps prefabs that are owned and not explicitly excluded.
                if (prefab == null || !MonsterManager.ShouldOwnLevelEffects(prefab) || MonsterManager.IsLevelVisualExplicitlyExcluded(prefab.name)) continue;
                Transform visual = prefab.transform.Find("Visual");
                LevelEffects levelEffects = prefab.GetComponentInChildren<LevelEffects>();
                int setups = levelEffects != null && levelEffects.m_levelSetups != null ? levelEffects.m_levelSetups.Count : 0;
                // Prefabs that already pass every check are skipped, so this file lists only work
                // still to do.
                if (visual != null && levelEffects != null && setups >= 6) continue;
                // Passing true includes inactive children in the renderer and light counts.
                // Without a visual root, every count is zero.
                int skinned = visual != null ? visual.GetComponentsInChildren<SkinnedMeshRenderer>(true).Length : 0;
                int meshes = visual != null ? visual.GetComponentsInChildren<MeshRenderer>(true).Length : 0;
                int particles = visual != null ? visual.GetComponentsInChildren<ParticleSystemRenderer>(true).Length : 0;
                int lights = visual != null ? visual.GetComponentsInChildren<Light>(true).Length : 0;
                int trails = visual != null ? visual.GetComponentsInChildren<TrailRenderer>(true).Length : 0;
                string status = visual == null ? "NO_VISUAL_ROOT" : levelEffects == null ? "MISSING_LEVEL_EFFECTS" : "INCOMPLETE_LEVEL_EFFECTS";
                // The suggested action follows the first renderer kind found, in the order
                // skinned, plain mesh, then particles, lights or trails. For example, a visual
                // with no skinned renderers and two mesh renderers gets
                // CUSTOM_MESH_LEVEL_VISUAL_RULE_REQUIRED.
                string action = visual == null ? "UNITY_OR_PATH_EXCEPTION_REQUIRED" : skinned > 0 ? "GENERIC_SKINNED_PIPELINE_RETRY_OR_PATH_OVERRIDE" : meshes > 0 ? "CUSTOM_MESH_LEVEL_VISUAL_RULE_REQUIRED" : (particles > 0 || lights > 0 || trails > 0) ? "CUSTOM_FX_LEVEL_VISUAL_RULE_REQUIRED" : "CUSTOM_LEVEL_VISUAL_RULE_REQUIRED";
                rows.Add(Safe(prefab.name) + "\t" + CreatureRoleRegistry.Resolve(prefab) + "\t" + status + "\t" + skinned + "\t" + meshes + "\t" + particles + "\t" + lights + "\t" + trails + "\t" + action);
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_LevelEffects_TODO.tsv"), rows.ToArray());
        }

        private static void WriteFxRebindingDiagnostics()
        {
            List<string> rows = new List<string>();
            rows.Add("Reference\tClassification\tSeverity\tAction");
            // Reads the FX replacement object from the launcher's resource loader, which must
            // already exist when this runs.
            FxReplacment fx = Launch.modResourceLoader.fxReplacment;
            string[] owned = fx.GetOwnedBalReferences();
            string[] local = fx.GetLocalNonNetworkReferences();
            string[] unresolved = fx.GetUnresolvedNetworkedReferences();
            for (int i = 0; i < owned.Length; i++) rows.Add(Safe(owned[i]) + "\tAUTHORED_BAL_REFERENCE\tINFO\tKEEP_SERIALIZED_REFERENCE_NO_SWAP");
            for (int i = 0; i < local.Length; i++) rows.Add(Safe(local[i]) + "\tLOCAL_NON_NETWORK_REFERENCE\tINFO\tKEEP_SERIALIZED_REFERENCE_NO_SWAP");
            // Of the three reference groups, only unresolved networked references are marked
            // ERROR. Owned and local references are informational and kept as serialized.
            for (int i = 0; i < unresolved.Length; i++) rows.Add(Safe(unresolved[i]) + "\tUNRESOLVED_NETWORK_REFERENCE\tERROR\tFIX_PROVIDER_OR_REFERENCE");
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_FxRebinding.tsv"), rows.ToArray());
        }

        private static int WriteLifecycleContracts(ZNetScene scene)
        {
            List<string> rows = new List<string>();
            rows.Add("System\tSourcePrefab\tPrimaryTarget\tSecondaryTarget\tSourcePresent\tPrimaryPresent\tSecondaryPresent\tComponentPresent\tConfiguredTime\tStatus");
            int contractErrors = 0;
            // A config entry that has not been bound yet counts as enabled, so early calls still
            // check both lifecycle systems.
            bool growthEnabled = MonsterMayhemConfig.EnableGrowth == null || MonsterMayhemConfig.EnableGrowth.Value;
            bool hatchingEnabled = MonsterMayhemConfig.EnableEggHatching == null || MonsterMayhemConfig.EnableEggHatching.Value;
            if (growthEnabled) contractErrors += GrowthService.AppendRuntimeContractRows(scene, rows);
            if (hatchingEnabled) contractErrors += EggHatchService.AppendRuntimeContractRows(scene, rows);
            // The header is written even when both systems are disabled, in which case the file
            // has one line and the count returned is zero.
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_LifecycleContracts.tsv"), rows.ToArray());
            return contractErrors;
        }

        private static void WriteReleaseReadiness(ZNetScene scene, string reason)
        {
            int duplicateMonsterIds = 0;
            int missingActive = 0;
            // Attack and other-object ids are counted against the registry only, with no scene or
            // component checks.
            int missingAttacks = CountMissingExpected(AttackList.attacks);
            int missingOtherObjects = CountMissingExpected(OtherObjectList.other);
            // Only the one generated prefab name is checked, so this count is either zero or one.
            int missingGenerated = RuntimePrefabRegistry.FindExact("Kvastur_bal") == null ? 1 : 0;
            int missingSpawners = 0;
            int missingProfiles = 0;
            int invalidDrops = 0;
            int unmanagedTameables = 0;
            int levelWarnings = 0;
            int unresolvedFx = Launch.modResourceLoader.fxReplacment.UnresolvedNetworkedCount;
            int lifecycleContractErrors = WriteLifecycleContracts(scene);
            // Spawner checks are skipped entirely when generated spawners are disabled, and an
            // unbound entry counts as enabled.
            bool expectGeneratedSpawners = MonsterMayhemConfig.EnableGeneratedCreatureSpawners == null || MonsterMayhemConfig.EnableGeneratedCreatureSpawners.Value;
            HashSet<string> unique = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < MonsterList.monsters.Length; i++)
            {
                string name = MonsterList.monsters[i];
                if (string.IsNullOrEmpty(name)) continue;
                // Names are compared case-insensitively, so Troll and troll count as one
                // duplicate. The repeated entry is still checked below, so its other failures are
                // counted again.
                if (!unique.Add(name)) duplicateMonsterIds++;
                GameObject prefab = RuntimePrefabRegistry.FindExact(name);
                // A missing prefab skips the spawner, resistance, drop and level checks for that
                // name, so it counts only once as missing.
                if (prefab == null) { missingActive++; continue; }
                if (expectGeneratedSpawners)
                {
                    GameObject spawnerPrefab = RuntimePrefabRegistry.FindExact("Spawner_" + name);
                    CreatureSpawner spawner = spawnerPrefab != null ? spawnerPrefab.GetComponent<CreatureSpawner>() : null;
                    // A spawner counts as missing when its prefab, its CreatureSpawner component
                    // or its target is absent, or when the normalized target name differs from the
                    // creature name.
                    if (spawner == null || spawner.m_creaturePrefab == null || !string.Equals(SpawnEntry.NormalizePrefabName(spawner.m_creaturePrefab.name), name, StringComparison.OrdinalIgnoreCase)) missingSpawners++;
                }
                if (!MonsterResistanceManager.HasAuthoredProfile(name)) missingProfiles++;
                CharacterDrop drop = prefab.GetComponent<CharacterDrop>();
                if (drop != null && drop.m_drops != null)
                {
                    for (int d = 0; d < drop.m_drops.Count; d++)
                    {
                        CharacterDrop.Drop item = drop.m_drops[d];
                        // Each drop must have a prefab, a chance from 0 to 1, a minimum of at
                        // least 0 and a maximum at least the minimum. A nonzero chance also needs
                        // a positive maximum. For example, chance 0.5 with min 2 and max 1 is
                        // invalid, while chance 0 with max 0 passes.
                        if (item == null || item.m_prefab == null || item.m_chance < 0f || item.m_chance > 1f || item.m_amountMin < 0 || item.m_amountMax < item.m_amountMin || (item.m_chance > 0f && item.m_amountMax <= 0)) invalidDrops++;
                    }
                }
                if (MonsterManager.ShouldOwnLevelEffects(prefab) && !MonsterManager.IsLevelVisualExplicitlyExcluded(name))
                {
                    Transform visual = prefab.transform.Find("Visual");
                    LevelEffects levelEffects = prefab.GetComponentInChildren<LevelEffects>();
                    int setups = levelEffects != null && levelEffects.m_levelSetups != null ? levelEffects.m_levelSetups.Count : 0;
                    // Level-effect problems are counted here but are not added to the error total,
                    // so they never change the verdict.
                    if (visual == null || levelEffects == null || setups < 6) levelWarnings++;
                }
            }
            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                if (prefab == null) continue;
                Tameable tameable = prefab.GetComponent<Tameable>();
                if (tameable == null) continue;
                TamedStanceProfile profile = tameable != null ? TamedStanceRegistry.Resolve(tameable) : TamedStanceRegistry.Resolve(prefab.name);
                string status = TamedStanceRegistry.GetDiagnosticStatus(prefab.name, tameable, profile);
                // Only a diagnostic status beginning with UNMANAGED, in any letter case, counts as
                // a blocker. Null or empty statuses are ignored.
                if (!string.IsNullOrEmpty(status) && status.StartsWith("UNMANAGED", StringComparison.OrdinalIgnoreCase)) unmanagedTameables++;
            }
            bool strictIdentity = MonsterMayhemConfig.StrictIdentityAudit == null || MonsterMayhemConfig.StrictIdentityAudit.Value;
            // Under strict identity auditing, which is assumed when the entry is unbound, an empty
            // captured baseline adds exactly one blocker.
            int missingIdentityBaseline = strictIdentity && PrefabIdentityAuditService.CapturedCount == 0 ? 1 : 0;
            // Every counter except levelWarnings feeds the blocker total. Any nonzero value gives
            // STRUCTURAL_BLOCKERS_PRESENT.
            int errors = duplicateMonsterIds + missingActive + missingAttacks + missingOtherObjects + missingGenerated + missingSpawners + missingProfiles + invalidDrops + unmanagedTameables + unresolvedFx + lifecycleContractErrors + missingIdentityBaseline;
            List<string> lines = new List<string>();
            lines.Add("SolriTia release-readiness diagnostic");
            lines.Add("ReportSchema=" + ReportSchemaVersion);
            lines.Add("PluginVersion=" + Launch.PluginVersion);
            lines.Add("Reason=" + (reason ?? string.Empty));
            // This counts distinct non-empty names, including names whose prefab was not found.
            lines.Add("ActiveCustomCreatures=" + unique.Count);
            lines.Add("DuplicateMonsterIds=" + duplicateMonsterIds);
            lines.Add("MissingActivePrefabs=" + missingActive);
            lines.Add("MissingAttackPrefabs=" + missingAttacks);
            lines.Add("MissingOtherObjectPrefabs=" + missingOtherObjects);
            lines.Add("MissingGeneratedPrefabs=" + missingGenerated);
            lines.Add("GeneratedSpawnersExpected=" + expectGeneratedSpawners);
            lines.Add("MissingCreatureSpawners=" + missingSpawners);
            lines.Add("MissingResistanceProfiles=" + missingProfiles);
            lines.Add("InvalidCustomDropRows=" + invalidDrops);
            lines.Add("UnmanagedTameables=" + unmanagedTameables);
            lines.Add("LevelEffectsWarnings=" + levelWarnings);
            lines.Add("UnresolvedNetworkFx=" + unresolvedFx);
            lines.Add("LifecycleContractErrors=" + lifecycleContractErrors);
            lines.Add("IdentityBaselineCaptured=" + (PrefabIdentityAuditService.CapturedCount > 0));
            lines.Add("MissingIdentityBaseline=" + missingIdentityBaseline);
            lines.Add("StructuralBlockers=" + errors);
            lines.Add("Verdict=" + (errors == 0 ? "READY_FOR_RUNTIME_REGRESSION" : "STRUCTURAL_BLOCKERS_PRESENT"));
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_ReleaseReadiness.txt"), lines.ToArray());
        }

        private static int CountMissingExpected(string[] ids)
        {
            // A null list counts as nothing missing, and empty ids are skipped rather than
            // counted.
            if (ids == null) return 0;
            int missing = 0;
            for (int i = 0; i < ids.Length; i++)
            {
                string id = ids[i];
                if (!string.IsNullOrEmpty(id) && RuntimePrefabRegistry.FindExact(id) == null) missing++;
            }
            return missing;
        }

        private static void WriteConfigSnapshot()
        {
            List<string> rows = new List<string>();
            rows.Add("Field\tSection\tKey\tValue\tAuthority\tApplyModel");
            // Reflection reads only static non-public fields, and keeps only those whose value is
            // a config entry.
            FieldInfo[] fields = typeof(MonsterMayhemConfig).GetFields(BindingFlags.Static | BindingFlags.NonPublic);
            // Sorting by field name with ordinal comparison keeps the row order the same from run
            // to run, so two snapshots can be compared line by line.
            Array.Sort(fields, (a, b) => string.CompareOrdinal(a.Name, b.Name));
            for (int i = 0; i < fields.Length; i++)
            {
                ConfigEntryBase entry = fields[i].GetValue(null) as ConfigEntryBase;
                if (entry == null) continue;
                string section = entry.Definition.Section ?? string.Empty;
                // Sections whose name starts with 90 - are marked Local, and all others
                // ServerSync. The match is ordinal, so the prefix must appear exactly.
                string authority = section.StartsWith("90 -", StringComparison.Ordinal) ? "Local" : "ServerSync";
                // The value is converted with the invariant culture, so a float such as 0.5 is
                // written with a dot whatever the machine's locale.
                rows.Add(Safe(fields[i].Name) + "\t" + Safe(section) + "\t" + Safe(entry.Definition.Key) + "\t" + Safe(Convert.ToString(entry.BoxedValue, CultureInfo.InvariantCulture)) + "\t" + authority + "\t" + ApplyModel(fields[i].Name, section));
            }
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_ConfigSnapshot.tsv"), rows.ToArray());
        }

        private static string ApplyModel(string field, string section)
        {
            // The section check comes first, so a field in a 90 - section is LiveReadOnly even if
            // its name is in the Live list below.
            if (section.StartsWith("90 -", StringComparison.Ordinal)) return "LiveReadOnly";
            // Field names are matched exactly and with case. A renamed field that is not added
            // here falls through to FullRestartRecommended.
            return field == "MinimumPlayersForRaids" || field == "EnableContainerFeeding" || field == "ContainerSearchRange" || field == "ContainerInteractRange" || field == "ContainerSearchInterval" || field == "TamedRetaliationSeconds" || field == "DefensiveRetaliationRadius" || field == "FollowDistance" || field == "FollowCombatRadius" || field == "GuardRadius" || field == "GuardPursuitRadius" || field == "ProtectCombatRadius" || field == "EnableBossCombatProfiles" || field == "EnableBossGroupScaling" || field == "EnableBossRegeneration" || field == "BossRegenerationPercentPerSecond" || field == "BossRegenerationDelaySeconds" || field == "BossRegenerationEngagementRadius" ? "Live" : "FullRestartRecommended";
        }

        private static void WriteLifecycleSummary(ZNetScene scene, string reason)
        {
            List<string> lines = new List<string>();
            lines.Add("SolriTia lifecycle diagnostic");
            lines.Add("ReportSchema=" + ReportSchemaVersion);
            lines.Add("PluginVersion=" + Launch.PluginVersion);
            lines.Add("Reason=" + (reason ?? string.Empty));
            // Unlike the other writers, this one tolerates a null scene or prefab list. It reports
            // False and a count of zero instead of returning early.
            lines.Add("ZNetSceneReady=" + (scene != null && scene.m_prefabs != null));
            lines.Add("ScenePrefabCount=" + (scene != null && scene.m_prefabs != null ? scene.m_prefabs.Count : 0));
            lines.Add("RuntimePrefabRegistryCount=" + RuntimePrefabRegistry.Count);
            lines.Add("SpawnSceneReady=" + SpawnSystemLifecyclePatch.SceneReady);
            lines.Add("SpawnProcessed=" + SpawnSystemLifecyclePatch.Processed);
            lines.Add("SpawnProcessing=" + SpawnSystemLifecyclePatch.Processing);
            lines.Add("SpawnPending=" + SpawnSystemLifecyclePatch.HasPendingSpawnSystem);
            lines.Add("SceneReportsWritten=" + MonsterDiagnosticsCoordinator.SceneReportsWritten);
            lines.Add("SpawnReportsWritten=" + MonsterDiagnosticsCoordinator.SpawnReportsWritten);
            lines.Add("GoldenMasterEntries=" + SpawnDefinitions.GoldenMasterEntryCount);
            lines.Add("BossCombatAuthoredProfiles=" + BossCombatProfileService.GetAuthoredProfileCount());
            // The dependency and identity-policy lines are fixed text and do not reflect any
            // runtime check.
            lines.Add("Dependencies=AbsoluteOverhaul(Hard),HumanoidRandomizer(Hard)");
            lines.Add("IdentityPolicy=NoRename;NoNativeReindex;ADDAppendOnly");
            File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_LifecycleSummary.txt"), lines.ToArray());
        }

        private static int FindSceneIndex(ZNetScene scene, GameObject prefab)
        {
            if (scene == null || scene.m_prefabs == null || prefab == null) return -1;
            // Matches by object reference, not by name, so a different object with the same name
            // returns -1. Each call scans the whole prefab list.
            for (int i = 0; i < scene.m_prefabs.Count; i++) if (ReferenceEquals(scene.m_prefabs[i], prefab)) return i;
            return -1;
        }

        /// <summary>
        /// Null becomes empty, and tabs, carriage returns and line feeds become spaces, so a value
        /// cannot add columns or split a row in the tab-separated files.
        /// </summary>
        private static string Safe(string value) { return (value ?? string.Empty).Replace("\t", " ").Replace("\r", " ").Replace("\n", " "); }
    }
}
