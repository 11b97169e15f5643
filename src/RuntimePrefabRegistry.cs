/*
 * Caches prefabs by exact name (ordinal) and by clean name (case-insensitive), filled from a
 * ZNetScene's prefab list and from explicit Register calls. RefreshIfNeeded rebuilds only when a
 * different scene instance is passed, so repeated calls with one scene keep the added
 * registrations. In both maps the first prefab registered under a key wins; later ones with the
 * same key are rejected, and a warning is logged once per name. Lookups either go through the
 * exact map alone or try exact first and then fall back to the clean-name map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    /// <summary>
    /// Runtime prefab resolution by exact and clean name.
    /// The registry is only an acceleration cache; ZNetScene remains the source of truth.
    /// </summary>
    public static class RuntimePrefabRegistry
    {
        private static readonly Dictionary<string, GameObject> ByExactName = new Dictionary<string, GameObject>(StringComparer.Ordinal);
        /// <summary>
        /// Holds only the first prefab per clean name; a later prefab with a different exact name
        /// but the same clean name still enters the exact map, just not this one.
        /// </summary>
        private static readonly Dictionary<string, GameObject> ByCleanNameIgnoreCase = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Records names already warned about, so each duplicate name warns only once until Clear.
        /// </summary>
        private static readonly HashSet<string> DuplicateWarnings = new HashSet<string>(StringComparer.Ordinal);
        private static ZNetScene registeredScene;

        /// <summary>
        /// Counts exact-name entries only.
        /// </summary>
        public static int Count { get { return ByExactName.Count; } }

        // Live view, no per-pass allocation.
        public static IReadOnlyDictionary<string, GameObject> ExactLookup { get { return ByExactName; } }

        public static void Rebuild(ZNetScene scene)
        {
            Clear();
            registeredScene = scene;
            // After Clear, a null scene is still recorded, so a later call with a real scene
            // triggers a rebuild.
            if (scene == null || scene.m_prefabs == null) return;
            for (int i = 0; i < scene.m_prefabs.Count; i++)
                RegisterInternal(scene.m_prefabs[i], false);
        }

        public static void RefreshIfNeeded(ZNetScene scene)
        {
            // The comparison is by reference, so a new ZNetScene instance always rebuilds even if
            // its prefab list matches.
            if (!ReferenceEquals(registeredScene, scene)) Rebuild(scene);
        }

        public static bool Register(GameObject prefab)
        {
            return RegisterInternal(prefab, true);
        }

        public static bool TryGetExact(string name, out GameObject prefab)
        {
            prefab = null;
            // Returns false for a null or empty name, a missing key, or a stored entry that
            // compares equal to null.
            return !string.IsNullOrEmpty(name) && ByExactName.TryGetValue(name, out prefab) && prefab != null;
        }

        public static GameObject FindExact(string name)
        {
            GameObject prefab;
            return TryGetExact(name, out prefab) ? prefab : null;
        }

        public static GameObject FindFlexible(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            GameObject prefab;
            // The exact name wins; only on a miss is Utils.GetPrefabName applied, falling back to
            // the raw name if that result is empty.
            if (ByExactName.TryGetValue(name, out prefab) && prefab != null) return prefab;
            string clean = Utils.GetPrefabName(name);
            if (string.IsNullOrEmpty(clean)) clean = name;
            return ByCleanNameIgnoreCase.TryGetValue(clean, out prefab) ? prefab : null;
        }

        public static Dictionary<string, GameObject> Snapshot()
        {
            // Returns a copy, unlike ExactLookup, so later registrations do not show up in it.
            return new Dictionary<string, GameObject>(ByExactName, StringComparer.Ordinal);
        }

        public static void Clear()
        {
            ByExactName.Clear();
            ByCleanNameIgnoreCase.Clear();
            DuplicateWarnings.Clear();
            registeredScene = null;
        }

        private static bool RegisterInternal(GameObject prefab, bool warnOnCollision)
        {
            if (prefab == null || string.IsNullOrEmpty(prefab.name)) return false;
            GameObject existing;
            if (ByExactName.TryGetValue(prefab.name, out existing))
            {
                if (!ReferenceEquals(existing, prefab) && warnOnCollision && DuplicateWarnings.Add(prefab.name))
                {
                    Debug.LogWarning(Launch.projectName + ": duplicate prefab name rejected: " + prefab.name);
                }
                // Returns true when this very instance is already registered, so re-registering is
                // harmless; a different instance returns false and is not stored.
                return ReferenceEquals(existing, prefab);
            }

            ByExactName.Add(prefab.name, prefab);
            string clean = Utils.GetPrefabName(prefab.name);
            if (string.IsNullOrEmpty(clean)) clean = prefab.name;
            if (!ByCleanNameIgnoreCase.ContainsKey(clean)) ByCleanNameIgnoreCase.Add(clean, prefab);
            return true;
        }
    }
}
