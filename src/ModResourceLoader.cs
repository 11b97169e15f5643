/*
 * Loads one embedded Unity asset bundle, fills per-category prefab and StatusEffect lists from
 * fixed name lists, and hands the prefabs on to ZNetScene and FX rebinding. LoadAssets clears all
 * state, opens the bundle from a manifest resource stream, and then loads items, monsters, other
 * objects and statuses in that order. A case-insensitive name set is shared across all categories,
 * so a prefab name registers into the first category that loads it. AddPrefabsToZnetScene and
 * FixAllFx then read these lists, using RuntimePrefabRegistry to avoid replacing prefabs the scene
 * already has. Reset releases the bundle and its stream and clears every list and sprite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SolriTia
{
    /// <summary>
    /// Owns only the runtime bundle, runtime lookups, FX aliases and ZNet scene registration.
    /// </summary>
    public sealed class ModResourceLoader
    {
        private const string EmbeddedBundleName = "brivovelmonsters";

        public AssetBundle assetBundle;
        public readonly List<GameObject> buildPrefabs = new List<GameObject>();
        public readonly List<GameObject> plantPrefabs = new List<GameObject>();
        public readonly List<GameObject> itemPrefabs = new List<GameObject>();
        public readonly List<GameObject> monsterPrefabs = new List<GameObject>();
        public readonly List<GameObject> vegetationPrefabs = new List<GameObject>();
        public readonly List<GameObject> clutterPrefabs = new List<GameObject>();
        public readonly List<GameObject> locationPrefabs = new List<GameObject>();
        public readonly List<GameObject> roomPrefabs = new List<GameObject>();
        public readonly List<GameObject> vfxPrefabs = new List<GameObject>();
        public readonly List<Recipe> recipes = new List<Recipe>();
        public readonly List<StatusEffect> statusEffects = new List<StatusEffect>();
        /// <summary>
        /// Spans all categories and ignores case, so "Foo" and "foo" are treated as one prefab
        /// name; cleared only by ClearLoadedCollections.
        /// </summary>
        private readonly HashSet<string> loadedPrefabNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public StatusEffect newBarleyStatus;
        public Sprite newLogo;
        public Sprite spiritBurnIcon;
        public static Sprite betrayermark_ico;

        public readonly FxReplacment fxReplacment = new FxReplacment();
        /// <summary>
        /// The bundle is read from this stream, so the stream stays open while the bundle is loaded
        /// and is disposed only on reload, load failure or Reset.
        /// </summary>
        private Stream assetBundleStream;

        public string mainPath = "Assets/Custom/BrivovelMonsters/";

        public bool LoadAssets()
        {
            // Collections are emptied first so a reload never keeps entries from the previous
            // bundle.
            ClearLoadedCollections();
            if (assetBundle != null)
            {
                // Unload(false) releases the bundle but leaves already-loaded assets alive; errors
                // here are swallowed so a reload can still go on.
                try { assetBundle.Unload(false); } catch { }
                assetBundle = null;
            }
            assetBundle = GetAssetBundleFromResources(EmbeddedBundleName);
            if (assetBundle == null)
            {
                Debug.LogError(Launch.projectName + ": embedded asset bundle 'brivovelmonsters' could not be loaded.");
                return false;
            }

            try
            {
                betrayermark_ico = assetBundle.LoadAsset<Sprite>(mainPath + "UI/betrayermark_ico.png");
                // Order matters: because of the shared name set, a name loaded here as an item or
                // attack is skipped by the monster, other and status steps.
                LoadItems(mainPath);
                LoadMonsters(mainPath);
                LoadOther(mainPath);
                LoadStatuses(mainPath);
                return true;
            }
            catch (Exception ex)
            {
                // On an exception, the lists keep whatever was loaded before the failing step and
                // the bundle stays loaded.
                Debug.LogError(Launch.projectName + ": asset loading failed: " + ex);
                return false;
            }
        }

        // Compatibility names retained for internal call sites while the public API uses LoadAssets().
        public void loadAssets()
        {
            LoadAssets();
        }

        public void AddPrefabsToZnetScene(ZNetScene zNetScene)
        {
            if (zNetScene == null || zNetScene.m_prefabs == null) return;

            // Keep any prefabs added by other mods. Do not rebuild the scene's own instance prefab list.
            RuntimePrefabRegistry.RefreshIfNeeded(zNetScene);
            // Only the item, VFX and monster lists go into the scene; build, vegetation and the
            // other lists are not added here.
            AddCollectionToScene(zNetScene, itemPrefabs);
            AddCollectionToScene(zNetScene, vfxPrefabs);
            AddCollectionToScene(zNetScene, monsterPrefabs);
        }

        private static void AddCollectionToScene(ZNetScene scene, List<GameObject> prefabs)
        {
            if (prefabs == null) return;
            for (int i = 0; i < prefabs.Count; i++)
            {
                GameObject prefab = prefabs[i];
                if (prefab == null) continue;

                GameObject existing = RuntimePrefabRegistry.FindExact(prefab.name);
                if (existing != null)
                {
                    // If the same instance is already present, it is skipped silently; only a
                    // different object with the same exact name triggers the warning, and the
                    // existing one is kept.
                    if (!ReferenceEquals(existing, prefab))
                        Launch.LogWarning("Custom prefab name conflict in ZNetScene: '" + prefab.name + "' is already owned by another instance. Monster Mayhem will not overwrite it.");
                    continue;
                }

                // The scene list and the registry are updated together so later FindExact calls
                // see this prefab and skip it on a repeat call.
                scene.m_prefabs.Add(prefab);
                RuntimePrefabRegistry.Register(prefab);
            }
        }

        public void FixAllFx()
        {
            // The FX helper gets the registry's live exact-name dictionary, so entries added by
            // AddPrefabsToZnetScene are visible to it without copying.
            fxReplacment.SetInstance(RuntimePrefabRegistry.ExactLookup);
            FixCollectionFx(buildPrefabs, fxReplacment.ReplaceFxOnPiece);
            FixCollectionFx(vegetationPrefabs, fxReplacment.ReplaceOnVegetation);
            FixCollectionFx(itemPrefabs, fxReplacment.ReplaceOnItem);
            FixCollectionFx(monsterPrefabs, fxReplacment.ReplaceOnMonster);
            FixCollectionFx(vfxPrefabs, fxReplacment.ReplaceOnObject);

            // Counters come from fxReplacment after the passes above; this logs preserved
            // references as diagnostics and networked references missing from the scene as a
            // warning listing up to five.
            if (fxReplacment.PreservedOwnedBalCount > 0 || fxReplacment.PreservedLocalNonNetworkCount > 0)
            {
                Launch.LogDiagnostic("FX rebinding preserved authored/local references without attempting a ZNetScene swap: owned-bal=" +
                    fxReplacment.PreservedOwnedBalCount + ", local-non-network=" + fxReplacment.PreservedLocalNonNetworkCount + ".");
            }
            if (fxReplacment.UnresolvedNetworkedCount > 0)
            {
                Launch.LogWarning("FX rebinding found " + fxReplacment.UnresolvedNetworkedCount + " networked reference(s) missing from ZNetScene: " +
                    fxReplacment.DescribeUnresolvedNetworked(5) + ".");
            }
        }

        /// <summary>
        /// Runs the same rebinding passes on a caller-supplied helper; it writes no summary log and
        /// leaves the caller to read the helper's counters.
        /// </summary>
        public void FixAllFx(FxReplacment replacement)
        {
            if (replacement == null) return;
            replacement.SetInstance(RuntimePrefabRegistry.ExactLookup);
            FixCollectionFx(buildPrefabs, replacement.ReplaceFxOnPiece);
            FixCollectionFx(vegetationPrefabs, replacement.ReplaceOnVegetation);
            FixCollectionFx(itemPrefabs, replacement.ReplaceOnItem);
            FixCollectionFx(monsterPrefabs, replacement.ReplaceOnMonster);
            FixCollectionFx(vfxPrefabs, replacement.ReplaceOnObject);
        }

        private static void FixCollectionFx(List<GameObject> prefabs, Action<GameObject> fixer)
        {
            if (prefabs == null || fixer == null) return;
            for (int i = 0; i < prefabs.Count; i++)
            {
                GameObject prefab = prefabs[i];
                if (prefab != null) fixer(prefab);
            }
        }

        private AssetBundle GetAssetBundleFromResources(string filename)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] names = assembly.GetManifestResourceNames();
            string resourceName = null;
            for (int i = 0; i < names.Length; i++)
            {
                // Resource names are matched by suffix, ignoring case; exactly one match is
                // needed, and a second match aborts with null rather than picking one of them.
                if (!names[i].EndsWith(filename, StringComparison.OrdinalIgnoreCase)) continue;
                if (resourceName != null)
                {
                    Debug.LogError(Launch.projectName + ": multiple embedded resources match bundle suffix '" + filename + "'.");
                    return null;
                }
                resourceName = names[i];
            }
            if (resourceName == null)
            {
                Debug.LogError(Launch.projectName + ": embedded resource not found: " + filename);
                return null;
            }

            if (assetBundleStream != null)
            {
                // Any stream from an earlier load is disposed before a new one is opened, so only
                // one bundle stream is owned at a time.
                try { assetBundleStream.Dispose(); } catch { }
                assetBundleStream = null;
            }
            assetBundleStream = assembly.GetManifestResourceStream(resourceName);
            if (assetBundleStream == null)
                return null;
            AssetBundle bundle = AssetBundle.LoadFromStream(assetBundleStream);
            if (bundle == null)
            {
                // LoadFromStream returns null on a corrupt bundle. Release the
                // stream instead of leaking it with no owner.
                try { assetBundleStream.Dispose(); } catch { }
                assetBundleStream = null;
            }
            return bundle;
        }

        private void LoadItems(string basePath)
        {
            LoadNamedPrefabs(basePath + "Items/", ItemList.items, itemPrefabs, "item");
            LoadNamedPrefabs(basePath + "MonsterAttacks/", AttackList.attacks, itemPrefabs, "attack");
        }

        private void LoadMonsters(string basePath)
        {
            LoadNamedPrefabs(basePath + "Monster/", MonsterList.monsters, monsterPrefabs, "monster");
        }

        private void LoadOther(string basePath)
        {
            LoadNamedPrefabs(basePath + "Other/", OtherObjectList.other, vfxPrefabs, "object");
        }

        private void LoadStatuses(string basePath)
        {
            if (assetBundle == null) return;

            // Duplicate status names are skipped here with an ordinal comparison, separate from
            // the prefab name set.
            HashSet<string> seen = new HashSet<string>(StringComparer.Ordinal);
            for (int i = 0; i < StatusList.Statuses.Length; i++)
            {
                string statusName = StatusList.Statuses[i];
                if (string.IsNullOrEmpty(statusName) || !seen.Add(statusName)) continue;

                StatusEffect status;
                // Each status is loaded inside its own try, so one bad asset skips only that
                // entry.
                try { status = assetBundle.LoadAsset<StatusEffect>(basePath + "Status/" + statusName + ".asset"); }
                catch (Exception ex)
                {
                    Launch.LogWarning("Custom monster StatusEffect '" + statusName + "' could not be loaded: " + ex.Message + "; skipped.");
                    continue;
                }

                if (status == null)
                {
                    Launch.LogWarning("Custom monster StatusEffect asset missing or invalid: '" + statusName + "' (expected Status/" + statusName + ".asset). ObjectDB registration skipped.");
                    continue;
                }

                // The asset's own name must equal the list entry exactly, including case;
                // otherwise the asset is rejected rather than registered under the wrong name.
                if (!string.Equals(status.name, statusName, StringComparison.Ordinal))
                {
                    Launch.LogWarning("Custom monster StatusEffect name mismatch: expected '" + statusName + "', asset has '" + status.name + "'; skipped.");
                    continue;
                }

                // The name hash is recomputed from the list name with
                // BrivovelHashCompat.StableHash before the status is stored.
                status.m_nameHash = BrivovelHashCompat.StableHash(statusName);
                statusEffects.Add(status);
                Launch.LogDiagnostic("Loaded custom monster StatusEffect: " + statusName + ".");
            }
        }

        private void LoadNamedPrefabs(string folder, string[] names, List<GameObject> destination, string category)
        {
            if (assetBundle == null || names == null || destination == null) return;
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                // This early check uses the list entry, while RegisterLoadedPrefab checks again
                // against the loaded prefab's own name, which can differ.
                if (string.IsNullOrEmpty(name) || loadedPrefabNames.Contains(name)) continue;

                // Asset paths are built as folder + name + ".prefab", e.g. mainPath + "Monster/" +
                // name + ".prefab" for monsters.
                GameObject prefab = assetBundle.LoadAsset<GameObject>(folder + name + ".prefab");
                if (prefab == null)
                {
                    Debug.LogWarning(Launch.projectName + ": could not find " + category + " prefab: " + name);
                    continue;
                }
                RegisterLoadedPrefab(prefab, destination);
            }
        }

        private void RegisterLoadedPrefab(GameObject prefab, List<GameObject> destination)
        {
            if (prefab == null || destination == null || string.IsNullOrEmpty(prefab.name)) return;
            // A failed Add means the name is already taken in some category, so the prefab is
            // dropped before its shaders are touched.
            if (!loadedPrefabNames.Add(prefab.name)) return;
            // Shaders are replaced before the prefab is exposed through any list.
            ShaderReplacment.Replace(prefab);
            destination.Add(prefab);
        }

        private void ClearLoadedCollections()
        {
            loadedPrefabNames.Clear();
            buildPrefabs.Clear();
            plantPrefabs.Clear();
            itemPrefabs.Clear();
            monsterPrefabs.Clear();
            vegetationPrefabs.Clear();
            clutterPrefabs.Clear();
            locationPrefabs.Clear();
            roomPrefabs.Clear();
            vfxPrefabs.Clear();
            recipes.Clear();
            statusEffects.Clear();
        }

        public void Reset()
        {
            if (assetBundle != null)
            {
                try { assetBundle.Unload(false); } catch { }
                assetBundle = null;
            }
            if (assetBundleStream != null)
            {
                try { assetBundleStream.Dispose(); } catch { }
                assetBundleStream = null;
            }
            ClearLoadedCollections();
            // Clearing the FX helper's lookup detaches it from the registry dictionary after
            // unload.
            fxReplacment.SetInstance(null);
            newBarleyStatus = null;
            newLogo = null;
            spiritBurnIcon = null;
            // This sprite is static, so clearing it affects every loader instance.
            betrayermark_ico = null;
        }
    }
}
