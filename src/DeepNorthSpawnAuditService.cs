/*
 * Snapshots Deep North related spawn rows before edits and compares them after edits. Changed rows
 * are counted either as explicit EditExisting matches or as unexpected. AuditBeforeEdits fills the
 * static Before map and DiscoveredPrefabs set, and AuditAfterEdits reads them, so the before call
 * must run first. Each new before call discards the earlier baseline. A row is tracked if its
 * biome flags include DeepNorth, it carries a persistent-event gate, or its prefab is a known Deep
 * North prefab. Change detection compares one joined string built from many SpawnData fields.
 */
using System;
using System.Collections.Generic;

namespace SolriTia
{
    /// <summary>
    /// Deep North verification that never imports a Deep North TOML and never changes persistent-event gates.
    /// The runtime lists are native and biome-owned. The event strings remain stored on each SpawnData.
    /// </summary>
    internal static class DeepNorthSpawnAuditService
    {
        /// <summary>
        /// Holds values taken at capture time. Name and Prefab stay at their pre-edit values, so
        /// log lines and edit matching use the original identity even if an edit renames the row.
        /// </summary>
        private sealed class NativeFingerprint
        {
            public SpawnSystem.SpawnData Spawn;
            public string Name;
            public string Prefab;
            public string PersistentEvent;
            public string Fingerprint;
        }

        /// <summary>
        /// Used only to warn when one of these names has no captured row; a missing name never
        /// stops the audit.
        /// </summary>
        private static readonly string[] ExpectedDeepNorthPrefabs =
        {
            "Barka", "JotunWarrior", "Moose", "JotunWitch", "ShadowPerson", "Seal", "Elaking", "Seal_Pup"
        };

        /// <summary>
        /// Keyed by the SpawnData object itself, so the after-edit pass rereads the captured rows
        /// rather than whatever now occupies their old positions.
        /// </summary>
        private static readonly Dictionary<SpawnSystem.SpawnData, NativeFingerprint> Before = new Dictionary<SpawnSystem.SpawnData, NativeFingerprint>();
        /// <summary>
        /// Ordinal comparison, so prefab names that differ only in case count as distinct.
        /// </summary>
        private static readonly HashSet<string> DiscoveredPrefabs = new HashSet<string>(StringComparer.Ordinal);

        public static void AuditBeforeEdits(IList<SpawnSystemList> lists)
        {
            // Clearing first makes each call replace the baseline instead of adding to rows from
            // an earlier run.
            Before.Clear();
            DiscoveredPrefabs.Clear();
            if (lists == null) return;

            for (int li = 0; li < lists.Count; li++)
            {
                SpawnSystemList list = lists[li];
                if (list == null || list.m_spawners == null) continue;
                for (int si = 0; si < list.m_spawners.Count; si++)
                {
                    SpawnSystem.SpawnData spawn = list.m_spawners[si];
                    if (spawn == null) continue;
                    string persistent = SpawnSystemCompatibility.GetRequiredPersistentEvent(spawn);
                    // Bit test on the biome flags: a row whose mask combines DeepNorth with other
                    // biomes also qualifies.
                    bool deepNorthBiome = (spawn.m_biome & Heightmap.Biome.DeepNorth) != 0;
                    string prefab = spawn.m_prefab != null ? SpawnEntry.NormalizePrefabName(spawn.m_prefab.name) : null;
                    bool knownDeepNorthPrefab = DeepNorthCreatureService.IsKnownDeepNorthPrefab(prefab);
                    // A row is skipped only when all three tests fail. For example, a row in
                    // another biome with no event gate is still captured if its prefab is a known
                    // Deep North prefab.
                    if (!deepNorthBiome && string.IsNullOrEmpty(persistent) && !knownDeepNorthPrefab) continue;

                    // Prefab names are normalized before being recorded, so the expected-name
                    // check below compares normalized forms.
                    if (!string.IsNullOrEmpty(prefab)) DiscoveredPrefabs.Add(prefab);
                    // Indexer assignment rather than Add, so a SpawnData object listed twice is
                    // stored once, with the later occurrence's values.
                    Before[spawn] = new NativeFingerprint { Spawn = spawn, Name = spawn.m_name, Prefab = prefab, PersistentEvent = persistent, Fingerprint = BuildFingerprint(spawn) };
                }
            }

            for (int i = 0; i < ExpectedDeepNorthPrefabs.Length; i++)
            {
                if (!DiscoveredPrefabs.Contains(ExpectedDeepNorthPrefabs[i]))
                    SpawnEntry.LogWarning("Deep North native spawn row not found for expected prefab '" + ExpectedDeepNorthPrefabs[i] + "'. It may be dungeon/event-only or renamed in this build.");
            }

            // Rescans all lists independently and only logs; Before is left unchanged.
            ValidatePersistentInvasionRows(lists);
            Launch.LogDiagnostic("Deep North spawn baseline captured: rows=" + Before.Count.ToString() + ", distinct-prefabs=" + DiscoveredPrefabs.Count.ToString() + ".");
        }

        public static void AuditAfterEdits(IList<SpawnSystemList> lists)
        {
            int explicitChanges = 0, unexpectedChanges = 0, lostPersistentGate = 0;

            // Only rows captured before edits are checked; rows that edits added are not seen
            // here.
            foreach (KeyValuePair<SpawnSystem.SpawnData, NativeFingerprint> kvp in Before)
            {
                SpawnSystem.SpawnData spawn = kvp.Key;
                NativeFingerprint before = kvp.Value;
                if (spawn == null) { unexpectedChanges++; continue; }

                string persistentNow = SpawnSystemCompatibility.GetRequiredPersistentEvent(spawn);
                // Counts only a gate that was non-empty before and is empty now. A gate renamed to
                // another event is not counted here, but it still alters the fingerprint below.
                if (!string.IsNullOrEmpty(before.PersistentEvent) && string.IsNullOrEmpty(persistentNow))
                {
                    lostPersistentGate++;
                    SpawnEntry.LogWarning("Deep North persistent-event gate disappeared: prefab='" + (before.Prefab ?? "<null>") + "', event='" + before.PersistentEvent + "'.");
                }

                string fingerprintNow = BuildFingerprint(spawn);
                // Equal fingerprints mean no field covered by BuildFingerprint changed, so the row
                // counts as neither explicit nor unexpected.
                if (string.Equals(before.Fingerprint, fingerprintNow, StringComparison.Ordinal)) continue;

                // Matching uses the captured name and prefab, so a row renamed by an edit is still
                // recognised by its pre-edit identity.
                if (IsExplicitGoldenMasterEdit(before.Name, before.Prefab))
                {
                    explicitChanges++;
                    SpawnEntry.Log("Deep North/native spawn row changed by an explicit Golden Master edit: name='" + (before.Name ?? "<unnamed>") + "', prefab='" + (before.Prefab ?? "<null>") + "'.");
                }
                else
                {
                    unexpectedChanges++;
                    SpawnEntry.LogWarning("Deep North/native event-gated SpawnData changed without an explicit MM edit: name='" + (before.Name ?? "<unnamed>") + "', prefab='" + (before.Prefab ?? "<null>") + "'.");
                }
            }

            Launch.LogDiagnostic("Deep North spawn final audit: captured=" + Before.Count.ToString() +
                ", explicit-MM-changes=" + explicitChanges.ToString() +
                ", unexpected-changes=" + unexpectedChanges.ToString() +
                ", persistent-event-gates-lost=" + lostPersistentGate.ToString() + ".");
        }

        private static bool IsExplicitGoldenMasterEdit(string originalName, string originalPrefab)
        {
            // With no definitions loaded, every changed row counts as unexpected.
            if (SpawnDefinitions.Entries == null) return false;
            for (int i = 0; i < SpawnDefinitions.Entries.Count; i++)
            {
                SpawnEntry entry = SpawnDefinitions.Entries[i];
                if (entry == null || entry.Mode != SpawnEntryMode.EditExisting) continue;
                // Only EditExisting entries with a non-empty match field are considered. Either a
                // name match or a prefab match is enough, and the first match ends the search.
                if (!string.IsNullOrEmpty(entry.MatchSpawnName) && SpawnEntry.NamesEqual(entry.MatchSpawnName, originalName)) return true;
                if (!string.IsNullOrEmpty(entry.MatchPrefabName) && SpawnEntry.PrefabNamesEqual(entry.MatchPrefabName, originalPrefab)) return true;
            }
            return false;
        }

        private static string BuildFingerprint(SpawnSystem.SpawnData s)
        {
            if (s == null) return "<null>";
            // Environment names are joined with a control character that is unlikely to occur in
            // names, so they cannot blend with the outer pipe separators.
            string envRule = s.m_requiredEnvironments != null ? string.Join("\u001F", s.m_requiredEnvironments.ToArray()) : "<null>";
            // Floats use the "R" round-trip format, so even tiny numeric edits change the string.
            // Both passes build fingerprints here, so adding or reordering fields keeps
            // comparisons consistent within one run.
            return string.Join("|", new[]
            {
                s.m_name ?? "", s.m_enabled.ToString(), s.m_devDisabled.ToString(),
                s.m_prefab != null ? SpawnEntry.NormalizePrefabName(s.m_prefab.name) : "<null>",
                ((int)s.m_biome).ToString(), ((int)s.m_biomeArea).ToString(), s.m_maxSpawned.ToString(),
                s.m_spawnInterval.ToString("R"), s.m_spawnChance.ToString("R"), s.m_spawnDistance.ToString("R"),
                s.m_spawnRadiusMin.ToString("R"), s.m_spawnRadiusMax.ToString("R"), s.m_requiredGlobalKey ?? "", envRule,
                SpawnSystemCompatibility.GetRequiredPersistentEvent(s) ?? "", s.m_groupSizeMin.ToString(), s.m_groupSizeMax.ToString(), s.m_groupRadius.ToString("R"),
                s.m_spawnAtNight.ToString(), s.m_spawnAtDay.ToString(), s.m_minAltitude.ToString("R"), s.m_maxAltitude.ToString("R"),
                s.m_minTilt.ToString("R"), s.m_maxTilt.ToString("R"), s.m_inForest.ToString(), s.m_outsideForest.ToString(),
                s.m_inLava.ToString(), s.m_outsideLava.ToString(), s.m_canSpawnCloseToPlayer.ToString(), s.m_insidePlayerBase.ToString(),
                s.m_minOceanDepth.ToString("R"), s.m_maxOceanDepth.ToString("R"), s.m_huntPlayer.ToString(), s.m_groundOffset.ToString("R"),
                s.m_groundOffsetRandom.ToString("R"), s.m_minDistanceFromCenter.ToString("R"), s.m_maxDistanceFromCenter.ToString("R"),
                s.m_maxLevel.ToString(), s.m_minLevel.ToString(), s.m_levelUpMinCenterDistance.ToString("R"),
                s.m_overrideLevelupChance.ToString("R"), s.m_foldout.ToString()
            });
        }

        private static void ValidatePersistentInvasionRows(IList<SpawnSystemList> lists)
        {
            // Without the field every gate read returns null, and all three prefabs below would be
            // reported as ungated; stopping avoids those warnings.
            if (!SpawnSystemCompatibility.SupportsPersistentEvents)
            {
                SpawnEntry.LogWarning("Current SpawnData API has no m_requiredPersistentEvent; Deep North persistent-event rows cannot be audited safely.");
                return;
            }

            // Only these three prefabs are checked for event gates.
            string[] invaders = { "JotunWarrior", "JotunWitch", "Elaking" };
            for (int i = 0; i < invaders.Length; i++)
            {
                string prefab = invaders[i];
                // Gathers the non-empty gate of every matching row across all lists, so an event
                // shared by two rows appears twice.
                List<string> events = new List<string>();
                if (lists != null)
                {
                    for (int li = 0; li < lists.Count; li++)
                    {
                        SpawnSystemList list = lists[li];
                        if (list == null || list.m_spawners == null) continue;
                        for (int si = 0; si < list.m_spawners.Count; si++)
                        {
                            SpawnSystem.SpawnData spawn = list.m_spawners[si];
                            if (spawn == null || spawn.m_prefab == null || !SpawnEntry.PrefabNamesEqual(spawn.m_prefab.name, prefab)) continue;
                            string ev = SpawnSystemCompatibility.GetRequiredPersistentEvent(spawn);
                            if (!string.IsNullOrEmpty(ev)) events.Add(ev);
                        }
                    }
                }

                // Warns both when matching rows exist without a gate and when the prefab has no
                // rows at all.
                if (events.Count == 0) SpawnEntry.LogWarning("No persistent-event-gated Deep North SpawnData found for '" + prefab + "'.");
                else Launch.LogVerbose("Deep North persistent spawn mapping: '" + prefab + "' requires event(s): " + string.Join(", ", events.ToArray()) + ".");
            }
        }
    }
}
