/*
 * Finds and adds prefabs by exact name, using RuntimePrefabRegistry as the first lookup and a scan
 * of a prefab list as the fallback. The scene overloads call RefreshIfNeeded before using the
 * registry. Adding appends to the scene's prefab list and registers the prefab, so the list and
 * the registry stay in step.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    public static class PrefabTools
    {
        public static GameObject FindPrefab(ZNetScene scene, string name)
        {
            if (scene == null || scene.m_prefabs == null || string.IsNullOrEmpty(name)) return null;
            RuntimePrefabRegistry.RefreshIfNeeded(scene);

            GameObject registered = RuntimePrefabRegistry.FindExact(name);
            if (registered != null) return registered;

            return FindPrefab(scene.m_prefabs, name);
        }

        public static GameObject FindPrefab(List<GameObject> prefabs, string name)
        {
            if (prefabs == null || string.IsNullOrEmpty(name)) return null;

            // This overload does not refresh the registry itself, so callers that skip the scene
            // overload rely on its current contents.
            GameObject registered = RuntimePrefabRegistry.FindExact(name);
            if (registered != null) return registered;

            // The fallback is a linear scan with ordinal, case-sensitive matching, so "Troll"
            // never matches "troll", and the first match in list order wins.
            for (int i = 0; i < prefabs.Count; i++)
            {
                var prefab = prefabs[i];
                if (prefab != null && string.Equals(prefab.name, name, System.StringComparison.Ordinal)) return prefab;
            }

            return null;
        }

        public static bool AddPrefabOnce(ZNetScene scene, GameObject prefab)
        {
            if (scene == null || scene.m_prefabs == null || prefab == null || string.IsNullOrEmpty(prefab.name)) return false;

            RuntimePrefabRegistry.RefreshIfNeeded(scene);
            // Duplicates are judged only by the registry, not by scanning m_prefabs; false tells
            // the caller nothing was added.
            if (RuntimePrefabRegistry.FindExact(prefab.name) != null) return false;

            scene.m_prefabs.Add(prefab);
            RuntimePrefabRegistry.Register(prefab);
            return true;
        }
    }
}
