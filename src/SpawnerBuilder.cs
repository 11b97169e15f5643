/*
 * Runs one pass that applies the SpawnDefinitions entries and generated monster variant spawns to
 * the spawn lists. ProcessAllSpawnLists resets the counters and builds a SpawnPrefabCache, which
 * every later step reaches through a shared SpawnEditContext. It then runs edits, then additions,
 * then variant spawners, then a check that each named output exists. Finally it reports the
 * counts, with audits running before and after the changes. Edits pass the old names to
 * ReindexSpawn after Apply, so later lookups go through the updated cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SolriTia.Config;

namespace SolriTia
{
    public sealed class SpawnerBuilder
    {
        /// <summary>
        /// Pass counters read by ReportPass: "reused" counts work already present, and the others
        /// count entries that could not be resolved.
        /// </summary>
        private int _reusedEdits;
        private int _reusedAdds;

        private int _skippedEdits;
        private int _missingTemplates;
        private int _missingPrefabs;
        private int _unresolvedOutputs;

        private void ReportPass()
        {
            if (Launch.IsVerboseDiagnosticsEnabled)
            {
                Launch.LogVerbose(
                    "Spawn registry summary: already-edited=" + _reusedEdits +
                    ", already-added=" + _reusedAdds +
                    ", unresolved-edits=" + _skippedEdits +
                    ", unavailable-templates=" + _missingTemplates +
                    ", unavailable-prefabs=" + _missingPrefabs +
                    ", unresolved-outputs=" + _unresolvedOutputs + ".");
            }
        }
        public void ProcessAllSpawnLists(
    IList<SpawnSystemList> spawnSystemLists,
    List<GameObject> znetPrefabs)
        {
            // Returns before the counters are reset and before any audit runs.
            if (spawnSystemLists == null || spawnSystemLists.Count == 0)
            {
                SpawnEntry.LogWarning("SpawnSystem contains no SpawnSystemList objects.");
                return;
            }
            _reusedEdits = 0;
            _reusedAdds = 0;
            _skippedEdits = 0;
            _missingTemplates = 0;
            _missingPrefabs = 0;
            _unresolvedOutputs = 0;

            // Captures the list layout before any change so Validate can compare it after all
            // edits and additions.
            var topologyAudit = new SpawnTopologyAudit();
            topologyAudit.Capture(spawnSystemLists);
            var prefabCache = new SpawnPrefabCache(spawnSystemLists, znetPrefabs);

            var context = new SpawnEditContext(
                spawnSystemLists,
                znetPrefabs,
                prefabCache
            );

            DeepNorthSpawnAuditService.AuditBeforeEdits(spawnSystemLists);

            // Edits run first, so template lookups made by additions and variants see spawns that
            // have already been edited.
            ApplyEntries(context, SpawnEntryMode.EditExisting);
            ApplyEntries(context, SpawnEntryMode.AddFromTemplate);
            CreateVariantSpawners(context);
            ValidateGoldenMaster(context);
            ReportPass();
            topologyAudit.Validate(spawnSystemLists);
            DeepNorthSpawnAuditService.AuditAfterEdits(spawnSystemLists);
            // The ?.Value == true form treats a missing config entry as off; both flags must be
            // on.
            if (MonsterMayhemConfig.DiagnosticsEnabled?.Value == true &&
                        MonsterMayhemConfig.VerboseDiagnosticLogging?.Value == true)
            {
                PersistentEventAuditService.Audit(spawnSystemLists);
                AltBiomeSpawnAuditService.Audit();
            }
        }

        /// <summary>
        /// Defaults to SpawnDefinitions.Entries. Each entry runs in its own try, so one failure
        /// logs a warning and the rest still run.
        /// </summary>
        private void ApplyEntries(
            SpawnEditContext context,
            SpawnEntryMode mode,
            IList<SpawnEntry> entries = null)
        {
            if (context == null || context.Cache == null)
                return;

            if (entries == null)
                entries = SpawnDefinitions.Entries;

            if (entries == null)
                return;

            for (int i = 0; i < entries.Count; i++)
            {
                SpawnEntry entry = entries[i];

                if (entry == null || entry.Mode != mode)
                    continue;

                try
                {
                    if (mode == SpawnEntryMode.EditExisting)
                        ApplyEdit(entry, context);
                    else
                        ApplyAdd(entry, context);
                }
                catch (Exception ex)
                {
                    SpawnEntry.LogWarning("Entry failed: " + entry.GetDescription() + " / " + ex);
                }
            }
        }

        private void ApplyEdit(SpawnEntry entry, SpawnEditContext context)
        {
            if (entry == null || context == null || context.Cache == null)
                return;

            int matchCount;
            bool usedFallback;

            SpawnSystem.SpawnData spawn = context.Cache.FindMatchingSpawn(
                entry.MatchSpawnName,
                entry.MatchPrefabName,
                entry.MatchCriteria,
                out matchCount,
                out usedFallback);

            // Runs when the lookup failed or matched only by prefab while the entry renames the
            // spawn. If a spawn already has the new name and the matched prefab, after alias
            // resolution, the edit counts as already done and is not applied again. Example: with
            // Edit("Troll") and SpawnName "Troll_Deep", a spawn named "Troll_Deep" using prefab
            // Troll is counted under already-edited.
            if ((spawn == null || usedFallback) &&
                !string.IsNullOrEmpty(entry.SpawnName) &&
                !SpawnEntry.NamesEqual(entry.SpawnName, entry.MatchSpawnName))
            {
                List<SpawnSystem.SpawnData> existing =
                    context.Cache.FindSpawnsByName(entry.SpawnName);

                if (existing != null)
                {
                    for (int i = 0; i < existing.Count; i++)
                    {
                        SpawnSystem.SpawnData candidate = existing[i];
                        if (candidate != null &&
                            candidate.m_prefab != null &&
                            SpawnEntry.PrefabNamesEqual(
                                candidate.m_prefab.name,
                                SpawnDefinitions.ResolvePrefabAlias(entry.MatchPrefabName)))
                        {
                            _reusedEdits++;
                            return;
                        }
                    }
                }
            }

            if (spawn == null)
            {
                _skippedEdits++;
                return;
            }

            if (usedFallback)
                entry.LogEditFallbackFound(spawn);

            // Taken before Apply, which can change m_name, and Configure, which can change the
            // prefab; ReindexSpawn needs the old keys.
            string oldSpawnName = spawn.m_name;
            string oldPrefabName = spawn.m_prefab != null ? spawn.m_prefab.name : null;

            entry.Apply(spawn);

            context.Cache.ReindexSpawn(spawn, oldSpawnName, oldPrefabName);
        }

        /// <summary>
        /// A template, when one is named, decides both the starting values and the owning list.
        /// Without one, the first usable list is the owner.
        /// </summary>
        private void ApplyAdd(SpawnEntry entry, SpawnEditContext context)
        {
            if (entry == null || context == null || context.Cache == null)
                return;

            SpawnSystem.SpawnData template = null;
            SpawnSystemList owner = null;

            if (entry.HasTemplate())
            {
                int matchCount;
                bool usedFallback;

                template = context.Cache.FindMatchingSpawn(
                    entry.TemplateSpawnName,
                    entry.TemplatePrefabName,
                    entry.TemplateCriteria,
                    out matchCount,
                    out usedFallback);

                if (template == null)
                {
                    _missingTemplates++;
                    return;
                }

                if (usedFallback)
                    entry.LogTemplateFallbackFound(template);

                owner = context.Cache.GetOwner(template);
            }
            else
            {
                owner = context.Cache.GetFirstUsableList();
            }

            if (owner == null)
            {
                SpawnEntry.LogWarning(
                    "No owner SpawnSystemList could be selected for " + entry.GetDescription() + ".");
                return;
            }

            GameObject prefab = context.Cache.FindPrefab(entry.TargetPrefabName);

            if (prefab == null)
            {
                _missingPrefabs++;
                return;
            }

            // If the owner already has a spawner with this output name and prefab, the addition
            // counts as reused and nothing is added.
            if (context.Cache.HasSpawner(
                owner,
                entry.GetOutputSpawnName(),
                prefab.name))
            {
                _reusedAdds++;
                return;
            }

            // Starts from the template's values when there is one, otherwise from a new SpawnData.
            SpawnSystem.SpawnData spawnData =
            template != null
            ? template.Clone()
            : new SpawnSystem.SpawnData();

            spawnData.m_prefab = prefab;
            spawnData.m_name = entry.GetOutputSpawnName();

            // Unless the entry sets its own persistent event, the one copied from the template is
            // cleared, so the new spawn doesn't inherit it.
            if (!entry.HasRequiredPersistentEventOverride)
            {
                SpawnSystemCompatibility.SetRequiredPersistentEvent(
                    spawnData,
                    null);
            }

            entry.Apply(spawnData);

            // AddSpawn returning false is counted the same as an existing spawner.
            if (!context.Cache.AddSpawn(owner, spawnData))
                _reusedAdds++;
        }

        /// <summary>
        /// Counts entries with a SpawnName whose prefab exists but where no spawn has that name and
        /// that prefab after alias resolution. Edit entries are checked against MatchPrefabName,
        /// add entries against TargetPrefabName.
        /// </summary>
        private void ValidateGoldenMaster(SpawnEditContext context)
        {
            if (context == null || context.Cache == null || SpawnDefinitions.Entries == null) return;
            for (int i = 0; i < SpawnDefinitions.Entries.Count; i++)
            {
                SpawnEntry entry = SpawnDefinitions.Entries[i];
                if (entry == null || string.IsNullOrEmpty(entry.SpawnName)) continue;
                string prefab = entry.Mode == SpawnEntryMode.AddFromTemplate ? entry.TargetPrefabName : entry.MatchPrefabName;
                // Entries whose prefab is absent are skipped here and not counted again.
                if (context.Cache.FindPrefab(prefab) == null) continue;
                List<SpawnSystem.SpawnData> outputs = context.Cache.FindSpawnsByName(entry.SpawnName);
                bool found = false;
                if (outputs != null)
                {
                    for (int j = 0; j < outputs.Count; j++)
                    {
                        SpawnSystem.SpawnData output = outputs[j];
                        if (output != null && output.m_prefab != null &&
                            SpawnEntry.PrefabNamesEqual(output.m_prefab.name, SpawnDefinitions.ResolvePrefabAlias(prefab)))
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (!found) _unresolvedOutputs++;
            }
        }

        /// <summary>
        /// Adds one spawn per variant flagged AddGeneratedSpawn. It copies a template found by
        /// spawner name and prefab name with no extra criteria. A missing prefab, template or owner
        /// skips that variant without touching any counter.
        /// </summary>
        private static void CreateVariantSpawners(SpawnEditContext context)
        {
            if (context == null || context.Cache == null ||
                MonsterVariantRegistry.Variants == null)
            {
                return;
            }

            foreach (MonsterVariantDefinition definition in MonsterVariantRegistry.Variants)
            {
                if (definition == null || !definition.AddGeneratedSpawn)
                {
                    continue;
                }

                GameObject prefab = context.Cache.FindPrefab(definition.NewName);
                if (prefab == null)
                {
                    continue;
                }

                // The template prefab defaults to the variant's OriginalName when no
                // SpawnTemplateName is given.
                string templateName = string.IsNullOrEmpty(definition.SpawnTemplateName)
                    ? definition.OriginalName
                    : definition.SpawnTemplateName;

                string templateSpawner = definition.SpawnTemplateSpawnerName ?? string.Empty;

                int matchCount;
                bool usedFallback;
                SpawnSystem.SpawnData template = context.Cache.FindMatchingSpawn(
                    templateSpawner,
                    templateName,
                    null,
                    out matchCount,
                    out usedFallback);

                if (template == null)
                {
                    continue;
                }

                SpawnSystemList owner = context.Cache.GetOwner(template);
                if (owner == null)
                {
                    continue;
                }

                SpawnSystem.SpawnData spawn = template.Clone();
                spawn.m_name = definition.NewName;
                spawn.m_prefab = prefab;

                // Runs after the name and prefab are set, so the hook can still change them before
                // the spawn is added.
                definition.ConfigureSpawn?.Invoke(spawn);

                context.Cache.AddSpawn(owner, spawn);
            }
        }
    }
}
