/*
 * Builds case-insensitive indexes over network prefabs and spawn entries. Edits use them to find
 * prefabs and SpawnData by spawn name or prefab name, and to find the list that owns an entry. The
 * constructor indexes prefabs, then each non-null list that has spawners. AddSpawnToIndex fills
 * the name, prefab and owner maps that the lookups read. Prefab lookups resolve an alias and
 * normalize before reading a map. An entry edited in place must go through ReindexSpawn with its
 * old names, and a new entry through AddSpawn, or the maps go stale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    // Indexed lookup of prefabs and SpawnData by name, prefab and owning list.
    public sealed class SpawnPrefabCache
    {
        readonly Dictionary<string, GameObject> _prefabsByName =
            new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps the normalized name of an entry's m_prefab to the entries that use it. A list never
        /// holds repeats and is dropped once it is empty.
        /// </summary>
        readonly Dictionary<string, List<SpawnSystem.SpawnData>> _spawnsByPrefabName =
            new Dictionary<string, List<SpawnSystem.SpawnData>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps a normalized m_name to its entries. One entry sits under at most one name key and
        /// one prefab key.
        /// </summary>
        readonly Dictionary<string, List<SpawnSystem.SpawnData>> _spawnsByName =
            new Dictionary<string, List<SpawnSystem.SpawnData>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps an entry to the first list it was indexed under. ReindexSpawn never removes these
        /// links.
        /// </summary>
        readonly Dictionary<SpawnSystem.SpawnData, SpawnSystemList> _owners =
            new Dictionary<SpawnSystem.SpawnData, SpawnSystemList>();
        /// <summary>
        /// Holds the lists in constructor order, without null lists or lists lacking spawners.
        /// Nothing adds to it after construction.
        /// </summary>
        readonly List<SpawnSystemList> _spawnLists = new List<SpawnSystemList>();

        public SpawnPrefabCache(
            IList<SpawnSystemList> spawnSystemLists,
            List<GameObject> znetPrefabs)
        {
            IndexPrefabs(znetPrefabs);
            IndexSpawnLists(spawnSystemLists);
        }

        public IList<SpawnSystemList> SpawnLists { get { return _spawnLists; } }

        void IndexPrefabs(List<GameObject> prefabs)
        {
            if (prefabs == null) return;
            for (int i = 0; i < prefabs.Count; i++)
            {
                GameObject prefab = prefabs[i];
                if (prefab == null || string.IsNullOrEmpty(prefab.name)) continue;
                string normalized = SpawnEntry.NormalizePrefabName(prefab.name);
                if (string.IsNullOrEmpty(normalized)) continue;
                // The first prefab with a given normalized name wins, so when two prefabs
                // normalize alike, the earlier one in znetPrefabs is kept.
                if (!_prefabsByName.ContainsKey(normalized))
                    _prefabsByName.Add(normalized, prefab);
            }
        }

        void IndexSpawnLists(IList<SpawnSystemList> spawnSystemLists)
        {
            if (spawnSystemLists == null) return;
            for (int listIndex = 0; listIndex < spawnSystemLists.Count; listIndex++)
            {
                SpawnSystemList owner = spawnSystemLists[listIndex];
                if (owner == null || owner.m_spawners == null) continue;
                _spawnLists.Add(owner);
                for (int spawnIndex = 0; spawnIndex < owner.m_spawners.Count; spawnIndex++)
                    AddSpawnToIndex(owner, owner.m_spawners[spawnIndex]);
            }
        }

        /// <summary>
        /// Creates the key's list on first use. An empty key or a null value is ignored, and a
        /// value already present is not added twice.
        /// </summary>
        static void AddToMultiMap(
            Dictionary<string, List<SpawnSystem.SpawnData>> map,
            string key,
            SpawnSystem.SpawnData value)
        {
            if (string.IsNullOrEmpty(key) || value == null) return;

            List<SpawnSystem.SpawnData> values;
            if (!map.TryGetValue(key, out values))
            {
                values = new List<SpawnSystem.SpawnData>();
                map.Add(key, values);
            }

            if (!values.Contains(value))
                values.Add(value);
        }

        /// <summary>
        /// Drops the key once its list is empty, so lookups return null rather than an empty list.
        /// An unknown key or value changes nothing.
        /// </summary>
        static void RemoveFromMultiMap(
            Dictionary<string, List<SpawnSystem.SpawnData>> map,
            string key,
            SpawnSystem.SpawnData value)
        {
            if (string.IsNullOrEmpty(key) || value == null) return;
            List<SpawnSystem.SpawnData> values;
            if (!map.TryGetValue(key, out values) || values == null) return;

            values.Remove(value);
            if (values.Count == 0)
                map.Remove(key);
        }

        /// <summary>
        /// Records the owner only if the entry has none yet. It then indexes the entry under its
        /// normalized m_name and, if it has one, its normalized prefab name. Either key may be
        /// absent.
        /// </summary>
        void AddSpawnToIndex(SpawnSystemList owner, SpawnSystem.SpawnData spawn)
        {
            if (owner == null || spawn == null) return;
            if (!_owners.ContainsKey(spawn)) _owners.Add(spawn, owner);

            string normalizedName = SpawnEntry.NormalizeName(spawn.m_name);
            if (!string.IsNullOrEmpty(normalizedName))
                AddToMultiMap(_spawnsByName, normalizedName, spawn);

            if (spawn.m_prefab != null)
            {
                string prefabName = SpawnEntry.NormalizePrefabName(spawn.m_prefab.name);
                if (!string.IsNullOrEmpty(prefabName))
                {
                    AddToMultiMap(_spawnsByPrefabName, prefabName, spawn);
                }
            }
        }

        public GameObject FindPrefab(string name)
        {
            string resolved = SpawnDefinitions.ResolvePrefabAlias(name);
            string normalized = SpawnEntry.NormalizePrefabName(resolved);
            if (string.IsNullOrEmpty(normalized)) return null;
            GameObject prefab;
            return _prefabsByName.TryGetValue(normalized, out prefab) ? prefab : null;
        }

        public List<SpawnSystem.SpawnData> FindSpawnsByName(string spawnName)
        {
            string normalized = SpawnEntry.NormalizeName(spawnName);
            if (string.IsNullOrEmpty(normalized)) return null;
            List<SpawnSystem.SpawnData> values;
            return _spawnsByName.TryGetValue(normalized, out values) ? values : null;
        }

        public List<SpawnSystem.SpawnData> FindSpawnsByPrefabName(string prefabName)
        {
            string resolved = SpawnDefinitions.ResolvePrefabAlias(prefabName);
            string normalized = SpawnEntry.NormalizePrefabName(resolved);
            if (string.IsNullOrEmpty(normalized)) return null;
            List<SpawnSystem.SpawnData> values;
            return _spawnsByPrefabName.TryGetValue(normalized, out values) ? values : null;
        }

        public SpawnSystem.SpawnData FindFirstByName(string spawnName)
        {
            return FindFirstNonNull(FindSpawnsByName(spawnName));
        }

        public SpawnSystem.SpawnData FindFirstByPrefabName(string prefabName)
        {
            return FindFirstNonNull(FindSpawnsByPrefabName(prefabName));
        }

        /// <summary>
        /// Tries entries with the same spawn name first, then entries with the same prefab, and
        /// returns a match only when exactly one fits.
        /// </summary>
        public SpawnSystem.SpawnData FindMatchingSpawn(
            string spawnName,
            string prefabName,
            SpawnMatchCriteria criteria,
            out int matchCount,
            out bool usedPrefabFallback)
        {
            matchCount = 0;
            usedPrefabFallback = false;

            List<SpawnSystem.SpawnData> sameNameCandidates = FindSpawnsByName(spawnName);
            SpawnSystem.SpawnData match = FindUniqueMatch(
                sameNameCandidates, prefabName, criteria, out matchCount);
            if (matchCount == 1) return match;
            // Several name matches count as ambiguous and return null without the prefab fallback.
            // Only zero name matches falls through.
            if (matchCount > 1) return null;

            // The fallback finds entries whose m_name differs or is empty but whose prefab and
            // criteria fit, and matchCount then reports this second search. Example: no entry
            // named X plus two entries with prefab P gives matchCount 2 and null.
            List<SpawnSystem.SpawnData> samePrefabCandidates = FindSpawnsByPrefabName(prefabName);
            match = FindUniqueMatch(samePrefabCandidates, prefabName, criteria, out matchCount);
            if (matchCount == 1)
            {
                usedPrefabFallback = true;
                return match;
            }

            return null;
        }

        /// <summary>
        /// Counts candidates that have a prefab and pass both filters, keeping the last one. The
        /// result is non-null only when the count is exactly 1. An empty prefab name turns off the
        /// prefab filter, and null or unconstrained criteria accept every candidate. Example: three
        /// candidates, one without a prefab and two that fit, give a count of 2 and null.
        /// </summary>
        static SpawnSystem.SpawnData FindUniqueMatch(
            List<SpawnSystem.SpawnData> candidates,
            string requiredPrefabName,
            SpawnMatchCriteria criteria,
            out int matchCount)
        {
            matchCount = 0;
            SpawnSystem.SpawnData match = null;
            if (candidates == null) return null;

            string resolved = SpawnDefinitions.ResolvePrefabAlias(requiredPrefabName);

            for (int i = 0; i < candidates.Count; i++)
            {
                SpawnSystem.SpawnData candidate = candidates[i];
                if (candidate == null || candidate.m_prefab == null) continue;
                if (!string.IsNullOrEmpty(resolved) &&
                    !SpawnEntry.PrefabNamesEqual(candidate.m_prefab.name, resolved))
                    continue;
                if (criteria != null && criteria.HasAnyConstraint() &&
                    !criteria.Matches(candidate))
                    continue;
                matchCount++;
                match = candidate;
            }

            return matchCount == 1 ? match : null;
        }

        /// <summary>
        /// An entry placed in a list without going through this class has no owner and returns
        /// null.
        /// </summary>
        public SpawnSystemList GetOwner(SpawnSystem.SpawnData spawn)
        {
            if (spawn == null) return null;
            SpawnSystemList owner;
            return _owners.TryGetValue(spawn, out owner) ? owner : null;
        }

        /// <summary>
        /// Re-checks m_spawners because a list's m_spawners can be set to null after indexing.
        /// </summary>
        public SpawnSystemList GetFirstUsableList()
        {
            for (int i = 0; i < _spawnLists.Count; i++)
            {
                SpawnSystemList list = _spawnLists[i];
                if (list != null && list.m_spawners != null)
                {
                    return list;
                }
            }
            return null;
        }

        /// <summary>
        /// Callers pass the names the entry had before the edit, because the map keys come from
        /// those. The entry is removed under the old keys, then re-added under its current m_name
        /// and prefab name. An entry with no recorded owner is removed but not re-added. The
        /// previous prefab name is normalized without alias resolution, so pass the prefab's own
        /// name.
        /// </summary>
        public void ReindexSpawn(
            SpawnSystem.SpawnData spawn,
            string previousSpawnName,
            string previousPrefabName)
        {
            if (spawn == null) return;

            string normalizedPrevious = SpawnEntry.NormalizeName(previousSpawnName);
            string prefabNormalized = SpawnEntry.NormalizePrefabName(previousPrefabName);

            // Remove previous index entries.
            RemoveFromMultiMap(_spawnsByName, normalizedPrevious, spawn);
            RemoveFromMultiMap(_spawnsByPrefabName, prefabNormalized, spawn);

            // Add current entries from the spawn's new values.
            SpawnSystemList owner = GetOwner(spawn);
            if (owner != null)
                AddSpawnToIndex(owner, spawn);
        }

        /// <summary>
        /// Returns false for null input, a spawn without a prefab, or an owner that already holds
        /// an indexed entry with the same name and prefab. The owner is not added to SpawnLists.
        /// </summary>
        public bool AddSpawn(SpawnSystemList owner, SpawnSystem.SpawnData spawn)
        {
            if (owner == null || owner.m_spawners == null || spawn == null) return false;
            if (spawn.m_prefab == null) return false;
            if (HasSpawner(owner, spawn.m_name, spawn.m_prefab.name)) return false;
            owner.m_spawners.Add(spawn);
            AddSpawnToIndex(owner, spawn);
            return true;
        }

        /// <summary>
        /// Looks only at indexed entries with the same normalized name that are also in
        /// owner.m_spawners, so unindexed entries go unseen. An empty spawnName returns false.
        /// </summary>
        public bool HasSpawner(SpawnSystemList owner, string spawnName, string prefabName)
        {
            if (owner == null || owner.m_spawners == null) return false;

            List<SpawnSystem.SpawnData> candidates = FindSpawnsByName(spawnName);
            if (candidates == null) return false;

            for (int i = 0; i < candidates.Count; i++)
            {
                SpawnSystem.SpawnData candidate = candidates[i];
                if (candidate == null || candidate.m_prefab == null) continue;
                if (!owner.m_spawners.Contains(candidate)) continue;
                if (SpawnEntry.PrefabNamesEqual(candidate.m_prefab.name, prefabName))
                    return true;
            }
            return false;
        }

        static SpawnSystem.SpawnData FindFirstNonNull(
            List<SpawnSystem.SpawnData> values)
        {
            if (values == null) return null;
            for (int i = 0; i < values.Count; i++)
            {
                if (values[i] != null) return values[i];
            }
            return null;
        }
    }
}
