/*
 * Makes named copies of monster prefabs found in a ZNetScene and records each copy under its new
 * name. RegisterVariant first looks for a prefab that already has the new name and reuses it.
 * Otherwise it instantiates the source under Launch.PrefabContainer and copies shared materials
 * across renderers at matching hierarchy paths. It then sets faction and display name, copies
 * drops from a loot source, runs the variant's ConfigureClone callback, and hands the clone to
 * PrefabTools.AddPrefabOnce. The public static helpers can also be used alone for cloning,
 * material fixing or copying drops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    public sealed class MonsterCloneService
    {
        /// <summary>
        /// Keyed by the variant's new name, so a later registration under the same name replaces
        /// the earlier entry.
        /// </summary>
        private readonly Dictionary<string, GameObject> createdClones = new Dictionary<string, GameObject>();

        public IReadOnlyDictionary<string, GameObject> CreatedClones
        {
            get { return createdClones; }
        }

        /// <summary>
        /// Returns without work if the scene, its prefab list or the sequence is null; a variant
        /// that fails only yields null from RegisterVariant and does not stop the loop.
        /// </summary>
        public void RegisterVariants(ZNetScene zNetScene, IEnumerable<MonsterVariantDefinition> variants)
        {
            if (zNetScene == null || zNetScene.m_prefabs == null || variants == null)
            {
                return;
            }

            foreach (MonsterVariantDefinition variant in variants)
            {
                RegisterVariant(zNetScene, variant);
            }
        }

        public GameObject RegisterVariant(ZNetScene zNetScene, MonsterVariantDefinition variant)
        {
            if (zNetScene == null || zNetScene.m_prefabs == null || variant == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(variant.OriginalName) || string.IsNullOrEmpty(variant.NewName))
            {
                return null;
            }

            // Checking the new name first makes repeat calls idempotent: an existing prefab is
            // recorded and returned without cloning, and none of the variant's settings are
            // applied to it.
            GameObject existingClone = PrefabTools.FindPrefab(zNetScene, variant.NewName);
            if (existingClone != null)
            {
                createdClones[variant.NewName] = existingClone;
                return existingClone;
            }

            GameObject source = PrefabTools.FindPrefab(zNetScene, variant.OriginalName);
            if (source == null)
            {
                Debug.LogWarning("[" + Launch.projectName + "] Clone source prefab not found: " + variant.OriginalName + " -> " + variant.NewName);
                return null;
            }

            // Order matters here: ConfigureClone runs after faction, name and drops are set, so it
            // can override any of them, and the clone is added to the scene only once fully
            // configured.
            GameObject clone = ClonePrefab(source, variant.NewName);
            ApplyFactionAndName(clone, variant);
            CopyLootIfNeeded(zNetScene, clone, variant);
            if (variant.ConfigureClone != null)
            {
                variant.ConfigureClone(clone);
            }

            PrefabTools.AddPrefabOnce(zNetScene, clone);
            createdClones[variant.NewName] = clone;
            Launch.LogDiagnostic("Registered monster variant: " + variant.OriginalName + " -> " + variant.NewName);

            return clone;
        }

        public static GameObject ClonePrefab(GameObject source, string name)
        {
            if (source == null || Launch.PrefabContainer == null)
            {
                return null;
            }

            // Instantiate parents the copy to the container's transform.
            GameObject clone = UnityEngine.Object.Instantiate<GameObject>(source, Launch.PrefabContainer.transform);
            // Unity names an instantiated object with a "(Clone)" suffix, so the name is always
            // reset, falling back to the source's own name when none is given.
            clone.name = string.IsNullOrEmpty(name) ? source.name : name;
            FixMaterials(clone, source);
            clone.SetActive(true);
            return clone;
        }

        /// <summary>
        /// Returns the clone unchanged when either argument is null, so callers can chain on the
        /// result.
        /// </summary>
        public static GameObject FixMaterials(GameObject clone, GameObject source)
        {
            if (clone == null || source == null)
            {
                return clone;
            }

            // Passing true includes renderers on inactive children, which would otherwise keep
            // their own materials.
            CopyRendererMaterialsByPath<MeshRenderer>(
                source.transform,
                clone.transform,
                source.GetComponentsInChildren<MeshRenderer>(true),
                clone.GetComponentsInChildren<MeshRenderer>(true));

            CopyRendererMaterialsByPath<SkinnedMeshRenderer>(
                source.transform,
                clone.transform,
                source.GetComponentsInChildren<SkinnedMeshRenderer>(true),
                clone.GetComponentsInChildren<SkinnedMeshRenderer>(true));

            return clone;
        }

        /// <summary>
        /// Pairs renderers by their path relative to each root rather than by array index, so a
        /// differing order between the two arrays does not mismatch them; for example, a source
        /// renderer at "Visual/Body" gives its materials to the clone renderer at "Visual/Body".
        /// </summary>
        private static void CopyRendererMaterialsByPath<T>(
            Transform sourceRoot,
            Transform cloneRoot,
            T[] sourceRenderers,
            T[] cloneRenderers)
            where T : Renderer
        {
            if (sourceRenderers == null || cloneRenderers == null)
            {
                return;
            }

            Dictionary<string, T> cloneRendererByPath = new Dictionary<string, T>(StringComparer.Ordinal);
            for (int i = 0; i < cloneRenderers.Length; i++)
            {
                T renderer = cloneRenderers[i];
                if (renderer == null)
                {
                    continue;
                }

                string path = GetRelativePath(cloneRoot, renderer.transform);
                // If several clone renderers share a path, as with same-named siblings, only the
                // first found receives materials.
                if (!cloneRendererByPath.ContainsKey(path))
                {
                    cloneRendererByPath.Add(path, renderer);
                }
            }

            for (int i = 0; i < sourceRenderers.Length; i++)
            {
                T sourceRenderer = sourceRenderers[i];
                if (sourceRenderer == null)
                {
                    continue;
                }

                string path = GetRelativePath(sourceRoot, sourceRenderer.transform);
                T cloneRenderer;
                // Source renderers with no clone at the same path are skipped.
                if (!cloneRendererByPath.TryGetValue(path, out cloneRenderer) || cloneRenderer == null)
                {
                    continue;
                }

                // Copies the shared material array, so the clone draws with the same material
                // assets as the source.
                cloneRenderer.sharedMaterials = sourceRenderer.sharedMaterials;
            }
        }

        /// <summary>
        /// Walks from the child up through its parents, pushing each name; ToArray on a stack lists
        /// the last pushed first, so a Body under Visual under the root gives "Visual/Body". The
        /// root itself gives an empty string, and a child outside the root yields its path from the
        /// topmost ancestor.
        /// </summary>
        private static string GetRelativePath(Transform root, Transform child)
        {
            if (root == null || child == null || root == child)
            {
                return string.Empty;
            }

            Stack<string> parts = new Stack<string>();
            Transform current = child;
            while (current != null && current != root)
            {
                parts.Push(current.name);
                current = current.parent;
            }

            return string.Join("/", parts.ToArray());
        }

        private static void ApplyFactionAndName(GameObject clone, MonsterVariantDefinition variant)
        {
            if (clone == null || variant == null)
            {
                return;
            }

            Character character = clone.GetComponent<Character>();
            if (character != null)
            {
                // Faction and display name are only overwritten when the variant supplies them;
                // otherwise the cloned values remain.
                if (variant.Faction.HasValue)
                {
                    character.m_faction = variant.Faction.Value;
                }

                if (!string.IsNullOrEmpty(variant.DisplayName))
                {
                    character.m_name = variant.DisplayName;
                }
            }

            // Humanoid's faction is set separately from Character's, so both components carry the
            // variant's faction when present.
            Humanoid humanoid = clone.GetComponent<Humanoid>();
            if (humanoid != null && variant.Faction.HasValue)
            {
                humanoid.m_faction = variant.Faction.Value;
            }
        }

        private static void CopyLootIfNeeded(ZNetScene zNetScene, GameObject clone, MonsterVariantDefinition variant)
        {
            if (clone == null || variant == null)
            {
                return;
            }

            // Drops come from the original prefab unless a separate loot source is named, and
            // copying is skipped when that source is the clone itself.
            string lootSourceName = string.IsNullOrEmpty(variant.LootSourceName) ? variant.OriginalName : variant.LootSourceName;
            if (string.IsNullOrEmpty(lootSourceName) || lootSourceName == clone.name)
            {
                return;
            }

            GameObject lootSource = PrefabTools.FindPrefab(zNetScene, lootSourceName);
            // A missing loot prefab is skipped without a warning, leaving whatever drops were
            // cloned from the source.
            if (lootSource == null)
            {
                return;
            }

            CopyCharacterDrop(lootSource, clone);
        }

        public static void CopyCharacterDrop(GameObject source, GameObject target)
        {
            if (source == null || target == null)
            {
                return;
            }

            CharacterDrop sourceDrop = source.GetComponent<CharacterDrop>();
            if (sourceDrop == null)
            {
                return;
            }

            CharacterDrop targetDrop = target.GetComponent<CharacterDrop>();
            if (targetDrop == null)
            {
                // A CharacterDrop is added when the target has none, so it can receive the copied
                // drops.
                targetDrop = target.AddComponent<CharacterDrop>();
            }

            // A new list replaces the target's drops, discarding any it had; each entry is a fresh
            // Drop, so later edits to the target do not change the source, though the dropped
            // prefab reference is shared and only these six fields are copied.
            targetDrop.m_drops = new List<CharacterDrop.Drop>();
            foreach (CharacterDrop.Drop sourceDropItem in sourceDrop.m_drops)
            {
                if (sourceDropItem == null)
                {
                    continue;
                }

                targetDrop.m_drops.Add(new CharacterDrop.Drop
                {
                    m_prefab = sourceDropItem.m_prefab,
                    m_amountMin = sourceDropItem.m_amountMin,
                    m_amountMax = sourceDropItem.m_amountMax,
                    m_chance = sourceDropItem.m_chance,
                    m_levelMultiplier = sourceDropItem.m_levelMultiplier,
                    m_onePerPlayer = sourceDropItem.m_onePerPlayer
                });
            }
        }
    }
}
