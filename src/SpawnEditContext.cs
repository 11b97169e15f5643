/*
 * Holds the spawn lists, the network prefabs and the lookup cache that spawn edits share. Its two
 * lookups return null when no cache was given.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    public sealed class SpawnEditContext
    {
        public readonly IList<SpawnSystemList> SpawnSystemLists;
        public readonly List<GameObject>       ZNetPrefabs;
        public readonly SpawnPrefabCache       Cache;

        public SpawnEditContext(
            IList<SpawnSystemList> spawnSystemLists,
            List<GameObject> znetPrefabs,
            SpawnPrefabCache cache)
        {
            SpawnSystemLists = spawnSystemLists;
            ZNetPrefabs = znetPrefabs;
            Cache = cache;
        }

        public GameObject FindPrefab(string name)
        {
            return Cache != null ? Cache.FindPrefab(name) : null;
        }

        public SpawnSystem.SpawnData FindSpawnData(string prefabName, string spawnName)
        {
            if (Cache == null) return null;
            int ignored;
            bool ignoredFallback;
            // Null criteria filter candidates by prefab name only. The match count and fallback
            // flag are thrown away, so null covers both no match and several matches.
            return Cache.FindMatchingSpawn(spawnName, prefabName, null, out ignored, out ignoredFallback);
        }
    }
}
