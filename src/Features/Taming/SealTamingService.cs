/*
 * Makes seals tameable and able to breed, with pups that grow into adult seals. Settings come from
 * config, each with a lower bound and a built-in default for when the entry is missing. Seal, deer
 * and hare diets are comma-separated prefab names. Each name is resolved to an item display name
 * (m_shared.m_name) and kept in a static set. A set is rebuilt lazily when its config string
 * changes, or, after a failed lookup, once a 15-second retry window ends. PrepareScene patches the
 * seal and pup prefabs, ReapplyConfiguration also patches loaded seals and pups, and Reset empties
 * the caches so the next query rebuilds them.
 */
using System;
using System.Collections.Generic;
using SolriTia.Compatibility;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class SealTamingService
    {
        private const string SealPrefab = "Seal";
        private const string PupPrefab = "Seal_Pup";
        /// <summary>
        /// Holds the shared item names of resolved ItemDrops rather than prefab names, because
        /// CanSealEat matches against item.m_shared.m_name.
        /// </summary>
        private static readonly HashSet<string> AllowedSealFoodNames =
            new HashSet<string>(StringComparer.Ordinal);
        /// <summary>
        /// Last config string the set was built from. It is null after Reset, which never equals
        /// the raw string (coalesced to non-null), so the next rebuild always runs.
        /// </summary>
        private static string _cachedSealFoods;
        /// <summary>
        /// Game time until which an unchanged string is trusted. It is positive infinity when every
        /// entry resolved, and 15 seconds past the last rebuild when any entry did not.
        /// </summary>
        private static float _retryAt;

        /// <summary>
        /// Clearing the string and zeroing _retryAt together guarantee the next CanSealEat or
        /// PrepareScene call rebuilds the set.
        /// </summary>
        internal static void Reset()
        {
            AllowedSealFoodNames.Clear();
            _cachedSealFoods = null;
            _retryAt = 0f;
        }

        /// <summary>
        /// The food cache is refreshed before the prefab lookup, so it updates even when the seal
        /// prefabs are absent. Both prefabs are required because each is wired to the other, as
        /// offspring and as grown form.
        /// </summary>
        internal static void PrepareScene()
        {
            RebuildFoodCache();
            GameObject seal = RuntimePrefabRegistry.FindExact(SealPrefab);
            GameObject pup = RuntimePrefabRegistry.FindExact(PupPrefab);
            if (seal == null || pup == null)
            {
                Launch.LogWarning("SolriTia: Seal taming skipped because Seal or Seal_Pup prefab was not found.");
                return;
            }

            ConfigureAdultSeal(seal, pup);
            ConfigurePup(pup, seal);
        }

        /// <summary>
        /// The forced rebuild skips the cache check, so entries that failed to resolve are retried
        /// at once instead of after the 15-second window. The taming switch only counts when its
        /// config entry exists.
        /// </summary>
        internal static void ReapplyConfiguration()
        {
            RebuildFoodCache(true);
            if (MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value)
                return;

            // The unforced rebuild inside PrepareScene returns early here, because the string was
            // just cached and _retryAt lies ahead of the current Time.time.
            PrepareScene();
            // May be null, in which case ConfigureAdultSeal leaves each live seal's existing
            // offspring unchanged.
            GameObject pup = RuntimePrefabRegistry.FindExact(PupPrefab);
            var tameables = UnityEngine.Object.FindObjectsByType<Tameable>(UnityEngine.FindObjectsSortMode.None);
            for (int i = 0; i < tameables.Length; i++)
            {
                Tameable tameable = tameables[i];
                if (tameable == null || !IsSeal(tameable.gameObject))
                    continue;
                ConfigureAdultSeal(tameable.gameObject, pup);
            }

            GameObject seal = RuntimePrefabRegistry.FindExact(SealPrefab);
            var growups = UnityEngine.Object.FindObjectsByType<Growup>(UnityEngine.FindObjectsSortMode.None);
            for (int i = 0; i < growups.Length; i++)
            {
                Growup growup = growups[i];
                if (growup == null || growup.gameObject == null ||
                    !string.Equals(Utils.GetPrefabName(growup.gameObject), PupPrefab, StringComparison.Ordinal))
                    continue;
                ConfigurePup(growup.gameObject, seal);
            }
        }

        /// <summary>
        /// Used for both the prefab and live instances. Objects lacking BaseAI or Character are
        /// left untouched, while a missing Tameable or Procreation is added. Durations and counts
        /// floor at 1 and the chance is clamped to 0–1; for example, a SealTamingTime of 0 becomes
        /// 1 and a chance of 1.5 becomes 1.
        /// </summary>
        private static void ConfigureAdultSeal(GameObject seal, GameObject pup)
        {
            if (seal == null)
                return;
            BaseAI ai = seal.GetComponent<BaseAI>();
            Character character = seal.GetComponent<Character>();
            if (ai == null || character == null)
                return;

            Tameable tameable = seal.GetComponent<Tameable>() ?? seal.AddComponent<Tameable>();
            // Runs before the fields below. When no source Tameable is found, the seal keeps
            // whatever effects it already had.
            CopyTameEffects(tameable);
            tameable.m_commandable = true;
            tameable.m_startsTamed = false;
            tameable.m_tamingTime = Mathf.Max(1f, MonsterMayhemConfig.SealTamingTime != null
                ? MonsterMayhemConfig.SealTamingTime.Value : 1800f);
            tameable.m_fedDuration = Mathf.Max(1f, MonsterMayhemConfig.SealFedDuration != null
                ? MonsterMayhemConfig.SealFedDuration.Value : 600f);
            // Points the AI at the component just configured, which may have been added a moment
            // ago.
            ai.m_tamable = tameable;

            Procreation procreation = seal.GetComponent<Procreation>() ?? seal.AddComponent<Procreation>();
            // A null pup keeps the current offspring rather than clearing it.
            if (pup != null) procreation.m_offspring = pup;
            procreation.m_maxCreatures = Mathf.Max(1, MonsterMayhemConfig.SealMaxCreatures != null
                ? MonsterMayhemConfig.SealMaxCreatures.Value : 5);
            procreation.m_pregnancyChance = Mathf.Clamp01(MonsterMayhemConfig.SealPregnancyChance != null
                ? MonsterMayhemConfig.SealPregnancyChance.Value : 0.33f);
            procreation.m_pregnancyDuration = Mathf.Max(1f, MonsterMayhemConfig.SealPregnancyDuration != null
                ? MonsterMayhemConfig.SealPregnancyDuration.Value : 120f);
            // Fixed ranges that are not read from config.
            procreation.m_partnerCheckRange = 4f;
            procreation.m_totalCheckRange = 15f;
            // A positive value already on the component is kept; only zero or negative is replaced
            // by 3.
            if (procreation.m_requiredLovePoints <= 0)
                procreation.m_requiredLovePoints = 3;
            // Added at most once, and only when ground feeding is allowed for this object. That
            // check also honours the seal taming switch.
            if (TamingRuntimeService.CanUseNativeAnimalGroundFeeding(tameable) &&
                seal.GetComponent<AnimalAiGroundFeedingBehaviour>() == null)
                seal.AddComponent<AnimalAiGroundFeedingBehaviour>();
        }

        /// <summary>
        /// Adds Growup if missing. A null seal keeps the current grown prefab, and the grow time
        /// defaults to 3000, floored at 1.
        /// </summary>
        private static void ConfigurePup(GameObject pup, GameObject seal)
        {
            if (pup == null)
                return;
            Growup growup = pup.GetComponent<Growup>() ?? pup.AddComponent<Growup>();
            if (seal != null) growup.m_grownPrefab = seal;
            growup.m_growTime = Mathf.Max(1f, MonsterMayhemConfig.SealGrowTime != null
                ? MonsterMayhemConfig.SealGrowTime.Value : 3000f);
        }

        /// <summary>
        /// Skips work when the config string is unchanged and Time.time is before _retryAt; force
        /// bypasses that check. Example: at Time.time 100, an entry whose prefab cannot be found
        /// sets _retryAt to 115. Calls before 115 then return early, and the first call at or after
        /// 115 retries. A changed string rebuilds at once.
        /// </summary>
        private static void RebuildFoodCache(bool force = false)
        {
            string raw = MonsterMayhemConfig.SealFoods != null
                ? MonsterMayhemConfig.SealFoods.Value : string.Empty;
            // A config value holding null is treated as an empty list, which yields an empty set.
            raw = raw ?? string.Empty;
            if (!force && string.Equals(raw, _cachedSealFoods, StringComparison.Ordinal) &&
                Time.time < _retryAt)
                return;
            _cachedSealFoods = raw;
            AllowedSealFoodNames.Clear();
            bool unresolved = false;
            // RemoveEmptyEntries drops only zero-length pieces, so " A,,B " gives " A" and "B ",
            // trimmed below. A whitespace-only piece survives the split and is skipped by the
            // length check.
            string[] prefabs = raw.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < prefabs.Length; i++)
            {
                string prefab = prefabs[i].Trim();
                if (prefab.Length == 0)
                    continue;
                GameObject template = RuntimePrefabRegistry.FindExact(prefab);
                ItemDrop drop = template != null ? template.GetComponent<ItemDrop>() : null;
                // An entry counts as unresolved when its prefab is missing, has no ItemDrop, or
                // has no shared name. Duplicate names collapse in the set.
                if (drop != null && drop.m_itemData != null && drop.m_itemData.m_shared != null &&
                    !string.IsNullOrEmpty(drop.m_itemData.m_shared.m_name))
                    AllowedSealFoodNames.Add(drop.m_itemData.m_shared.m_name);
                else
                    unresolved = true;
            }
            // Any single unresolved entry schedules a full rebuild 15 seconds later; an
            // all-resolved list is not rebuilt again until the string changes or force is used.
            _retryAt = unresolved ? Time.time + 15f : float.PositiveInfinity;
        }

        /// <summary>
        /// The ?? fallback applies only to the prefab lookup. If a Wolf prefab exists without a
        /// Tameable, Boar is not tried and nothing is copied.
        /// </summary>
        private static void CopyTameEffects(Tameable target)
        {
            if (target == null)
                return;

            GameObject source = RuntimePrefabRegistry.FindExact("Wolf")
                ?? RuntimePrefabRegistry.FindExact("Boar");
            Tameable sourceTameable = source != null ? source.GetComponent<Tameable>() : null;
            if (sourceTameable == null)
                return;

            target.m_petEffect = sourceTameable.m_petEffect;
            target.m_sootheEffect = sourceTameable.m_sootheEffect;
            target.m_tamedEffect = sourceTameable.m_tamedEffect;
            target.m_unSummonEffect = sourceTameable.m_unSummonEffect;
        }

        /// <summary>
        /// Exact, case-sensitive match on the prefab name; null yields false.
        /// </summary>
        internal static bool IsSeal(GameObject gameObject)
        {
            return gameObject != null && string.Equals(Utils.GetPrefabName(gameObject), SealPrefab, StringComparison.Ordinal);
        }

        /// <summary>
        /// Invalid items are rejected before the cache is touched. Otherwise the set is refreshed
        /// lazily, so a diet change takes effect on the next feeding check.
        /// </summary>
        internal static bool CanSealEat(ItemDrop.ItemData item)
        {
            if (item == null || item.m_shared == null || string.IsNullOrEmpty(item.m_shared.m_name))
                return false;
            RebuildFoodCache();
            return AllowedSealFoodNames.Contains(item.m_shared.m_name);
        }
    }

    /// <summary>
    /// Deer diet read from DeerFoods and built the same way as the seal set, but with no forced
    /// rebuild. TamingRuntimeService.ReapplyConfiguration calls Reset so the next CanEat rebuilds.
    /// </summary>
    internal static class DeerFoodPolicy
    {
        private static readonly HashSet<string> AllowedNames =
            new HashSet<string>(StringComparer.Ordinal);
        private static string _cached;
        private static float _retryAt;
        internal static void Reset(){AllowedNames.Clear();_cached=null;_retryAt=0f;}

        internal static bool CanEat(ItemDrop.ItemData item)
        {
            if(item==null||item.m_shared==null||string.IsNullOrEmpty(item.m_shared.m_name)) return false;
            Rebuild();return AllowedNames.Contains(item.m_shared.m_name);
        }

        private static void Rebuild()
        {
            string raw=MonsterMayhemConfig.DeerFoods!=null?MonsterMayhemConfig.DeerFoods.Value:string.Empty;
            raw=raw??string.Empty;
            // Same cache rule as the seal set. For example, a failed entry at Time.time 40 blocks
            // rebuilds of an unchanged string until 55.
            if(string.Equals(raw,_cached,StringComparison.Ordinal)&&Time.time<_retryAt)return;
            _cached=raw;AllowedNames.Clear();
            bool unresolved=false;
            string[] prefabs=raw.Split(new[]{','},StringSplitOptions.RemoveEmptyEntries);
            for(int i=0;i<prefabs.Length;i++)
            {
                string prefab=prefabs[i].Trim();
                GameObject template=RuntimePrefabRegistry.FindExact(prefab);
                ItemDrop drop=template!=null?template.GetComponent<ItemDrop>():null;
                if(drop!=null&&drop.m_itemData!=null&&drop.m_itemData.m_shared!=null&&
                   !string.IsNullOrEmpty(drop.m_itemData.m_shared.m_name))
                    AllowedNames.Add(drop.m_itemData.m_shared.m_name);
                else unresolved=true;
            }
            // Infinity when every entry resolved, so an unchanged list is never rebuilt until
            // Reset or a new string.
            _retryAt=unresolved?Time.time+15f:float.PositiveInfinity;
        }
    }

    /// <summary>
    /// Hare counterpart of DeerFoodPolicy, reading HareFoods, with the same caching, 15-second
    /// retry and Reset behaviour.
    /// </summary>
    internal static class HareFoodPolicy
    {
        private static readonly HashSet<string> AllowedNames =
            new HashSet<string>(StringComparer.Ordinal);
        private static string _cached;
        private static float _retryAt;
        internal static void Reset(){AllowedNames.Clear();_cached=null;_retryAt=0f;}

        internal static bool CanEat(ItemDrop.ItemData item)
        {
            if(item==null||item.m_shared==null||string.IsNullOrEmpty(item.m_shared.m_name)) return false;
            Rebuild();return AllowedNames.Contains(item.m_shared.m_name);
        }

        private static void Rebuild()
        {
            string raw=MonsterMayhemConfig.HareFoods!=null?MonsterMayhemConfig.HareFoods.Value:string.Empty;
            raw=raw??string.Empty;
            if(string.Equals(raw,_cached,StringComparison.Ordinal)&&Time.time<_retryAt)return;
            _cached=raw;AllowedNames.Clear();
            bool unresolved=false;
            string[] prefabs=raw.Split(new[]{','},StringSplitOptions.RemoveEmptyEntries);
            for(int i=0;i<prefabs.Length;i++)
            {
                string prefab=prefabs[i].Trim();
                GameObject template=RuntimePrefabRegistry.FindExact(prefab);
                ItemDrop drop=template!=null?template.GetComponent<ItemDrop>():null;
                if(drop!=null&&drop.m_itemData!=null&&drop.m_itemData.m_shared!=null&&
                   !string.IsNullOrEmpty(drop.m_itemData.m_shared.m_name))
                    AllowedNames.Add(drop.m_itemData.m_shared.m_name);
                else unresolved=true;
            }
            _retryAt=unresolved?Time.time+15f:float.PositiveInfinity;
        }
    }
}
