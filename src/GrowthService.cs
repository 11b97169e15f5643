/*
 * Configures Growup components on juvenile creature prefabs in a ZNetScene, then reports whether
 * the result matches its table. A static table maps each juvenile prefab name to a primary grown
 * prefab name, an optional secondary one, and a grow time. SetupGrowth walks that table, resolves
 * the names through TamableService.FindPrefabInZnet, and passes each juvenile it finds to
 * AddGrowUp. AddGrowUp writes the grow time and either one grown prefab or an even two-way choice.
 * AppendRuntimeContractRows walks the same table and checks the components against the shape
 * AddGrowUp writes. IsJuvenilePrefab tests membership in the table or in a small extra name set.
 */
using SolriTia.Config;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SolriTia;

public static class GrowthService
{
    /// <summary>
    /// One table entry. Secondary is empty when the juvenile always grows into Primary. GrowupTime
    /// is copied into Growup.m_growTime. Instances are shared static state, so SetupGrowth's change
    /// to the hare entry carries over into later calls.
    /// </summary>
    private sealed class GrowConfig
    {
        public string Primary { get; set; }
        public string Secondary { get; set; }
        public int GrowupTime { get; set; }
    }

    /// <summary>
    /// Keys match prefab names exactly. An entry with a Secondary gets a 50/50 split in AddGrowUp,
    /// and one without gets a single grown prefab.
    /// </summary>
    private static readonly Dictionary<string, GrowConfig> GrowConfigs = new()
    {
        { "NeckTadpole_bal", new GrowConfig { Primary = "Neck", Secondary = "NeckBrute_bal", GrowupTime = 3500 } },
        { "DeerFawn_bal", new GrowConfig { Primary = "Stag_bal", Secondary = "Deer", GrowupTime = 3500 } },
        { "Boar_piggy", new GrowConfig { Primary = "Hog_bal", Secondary = "Boar", GrowupTime = 3500 } },
        { "Serpentling_bal", new GrowConfig { Primary = "Serpent", GrowupTime = 8000 } },
        { "VoltureNestling_bal", new GrowConfig { Primary = "Volture", GrowupTime = 5000 } },
        { "CrowNestling_bal", new GrowConfig { Primary = "GiantCrow_bal", GrowupTime = 4000 } },
        { "LeechLarva_bal", new GrowConfig { Primary = "Leech", Secondary = "LeechPrimal_bal", GrowupTime = 4000 } },
        { "Fox_cub_bal", new GrowConfig { Primary = "Fox_bal", GrowupTime = 4500 } },
        { "Wolf_cub", new GrowConfig { Primary = "Wolf", GrowupTime = 4000 } },
        { "SeekerBrood", new GrowConfig { Primary = "Seeker", Secondary = "SeekerBrute", GrowupTime = 10000 } },
        { "GoatKid_bal", new GrowConfig { Primary = "Goat_bal", GrowupTime = 4500 } },
        { "HabrokBirb_bal", new GrowConfig { Primary = "Habrok_bal", GrowupTime = 6000 } },
        { "Lox_Calf", new GrowConfig { Primary = "Lox", GrowupTime = 7000 } },
        { "Bunny_bal", new GrowConfig { Primary = "Hare", GrowupTime = 2500 } },
        { "BjornCub_bal", new GrowConfig { Primary = "Bjorn", GrowupTime = 12500 } }
    };

    /// <summary>
    /// These names count as juvenile for IsJuvenilePrefab, but because they are absent from
    /// GrowConfigs they get no Growup setup and no contract row.
    /// </summary>
    private static readonly HashSet<string> ExtraJuvenilePrefabs = new()
    {
        "Asksvin_hatchling",
        "Seal_Pup",
        "Chicken"
    };

    /// <summary>
    /// A null or empty name returns false before either lookup, so the dictionary is never asked
    /// about a null key.
    /// </summary>
    internal static bool IsJuvenilePrefab(string prefabName)
    {
        return !string.IsNullOrEmpty(prefabName) &&
               (GrowConfigs.ContainsKey(prefabName) || ExtraJuvenilePrefabs.Contains(prefabName));
    }

    /// <summary>
    /// Returns the count of failed entries, or 0 when either argument is null. It appends one
    /// tab-separated row per table entry with these columns: Growth, juvenile, primary, secondary,
    /// juvenile found, primary found, secondary found (True when none is configured), Growup
    /// present, grow time, and OK or ERROR.
    /// </summary>
    internal static int AppendRuntimeContractRows(ZNetScene scene, List<string> rows)
    {
        if (scene == null || rows == null)
        {
            return 0;
        }

        var errors = 0;
        foreach (var kv in GrowConfigs)
        {
            var youngName = kv.Key;
            var config = kv.Value;
            var youngPrefab = TamableService.FindPrefabInZnet(youngName, scene);
            var primaryPrefab = TamableService.FindPrefabInZnet(config.Primary, scene);
            var secondaryPrefab = !string.IsNullOrEmpty(config.Secondary)
                ? TamableService.FindPrefabInZnet(config.Secondary, scene)
                : null;
            var growup = youngPrefab != null ? youngPrefab.GetComponent<Growup>() : null;
            // Later checks dereference growup only after ok is already true, and ok requires a
            // non-null growup, so a missing component cannot throw.
            var ok =
                youngPrefab != null &&
                primaryPrefab != null &&
                growup != null;

            // A split entry must have no single grown prefab and at least two alternates, which is
            // the shape AddGrowUp writes. If the secondary was missing at setup, AddGrowUp fell
            // back to the primary and this entry reads ERROR.
            if (!string.IsNullOrEmpty(config.Secondary))
            {
                ok =
                    ok &&
                    secondaryPrefab != null &&
                    growup.m_grownPrefab == null &&
                    growup.m_altGrownPrefabs != null &&
                    growup.m_altGrownPrefabs.Count >= 2;
            }
            else
            {
                // A single-target entry must reference the exact prefab object found now.
                ok = ok && growup.m_grownPrefab == primaryPrefab;
            }

            if (!ok)
            {
                errors++;
            }

            rows.Add(
                "Growth\t" +
                youngName + "\t" +
                (config.Primary ?? string.Empty) + "\t" +
                (config.Secondary ?? string.Empty) + "\t" +
                (youngPrefab != null).ToString() + "\t" +
                (primaryPrefab != null).ToString() + "\t" +
                (string.IsNullOrEmpty(config.Secondary) || secondaryPrefab != null).ToString() + "\t" +
                (growup != null).ToString() + "\t" +
                (growup != null ? growup.m_growTime.ToString() : string.Empty) + "\t" +
                (ok ? "OK" : "ERROR"));
        }

        return errors;
    }

    /// <summary>
    /// Does nothing when the scene or its prefab list is null. A missing juvenile or primary prefab
    /// skips that entry with a warning. A missing secondary only warns here, and AddGrowUp handles
    /// it again.
    /// </summary>
    public static void SetupGrowth(ZNetScene zNetScene)
    {
        if (zNetScene == null || zNetScene.m_prefabs == null)
        {
            return;
        }

        foreach (var kv in GrowConfigs)
        {
            var youngName = kv.Key;
            var config = kv.Value;
            var youngPrefab = TamableService.FindPrefabInZnet(youngName, zNetScene);
            if (youngPrefab == null)
            {
                Debug.LogWarning(Launch.projectName + ": growup prefab not found in ZNetScene: " + youngName);
                continue;
            }

            var primaryPrefab = TamableService.FindPrefabInZnet(config.Primary, zNetScene);
            if (primaryPrefab == null)
            {
                Debug.LogWarning(Launch.projectName + ": grown prefab not found in ZNetScene: " + config.Primary + " for " + youngPrefab.name);
                continue;
            }

            if (!string.IsNullOrEmpty(config.Secondary))
            {
                var secondaryPrefab = TamableService.FindPrefabInZnet(config.Secondary, zNetScene);
                if (secondaryPrefab == null)
                {
                    Debug.LogWarning(Launch.projectName + ": secondary grown prefab not found in ZNetScene: " + config.Secondary + " for " + youngPrefab.name);
                }
            }

            // The hare time comes from config and is rounded and clamped to at least 1, so 0.3
            // becomes 1 and 2499.7 becomes 2500. The value overwrites the shared table entry.
            if (string.Equals(youngName, "Bunny_bal", StringComparison.Ordinal) &&
                MonsterMayhemConfig.HareGrowTime != null)
            {
                config.GrowupTime = Mathf.Max(1, Mathf.RoundToInt(MonsterMayhemConfig.HareGrowTime.Value));
            }

            AddGrowUp(youngPrefab, zNetScene, config);
        }
    }

    /// <summary>
    /// Logs scene prefabs whose normalized names overlap missingName. It also logs every prefab
    /// whose normalized name contains leech, larv, fox or goat, whatever missingName is.
    /// </summary>
    private static void LogPossiblePrefabMatches(ZNetScene zNetScene, string missingName)
    {
        if (zNetScene == null || zNetScene.m_prefabs == null || string.IsNullOrEmpty(missingName))
        {
            return;
        }

        // Strips (Clone), then _bal, then the remaining underscores, then lowercases, so
        // Fox_cub_bal becomes foxcub. Removing underscores first would give foxcubbal instead.
        var missingKey = missingName
            .Replace("(Clone)", "")
            .Replace("_bal", "")
            .Replace("_", "")
            .ToLowerInvariant();

        foreach (var prefab in zNetScene.m_prefabs)
        {
            if (prefab == null)
            {
                continue;
            }

            var prefabKey = prefab.name
                .Replace("(Clone)", "")
                .Replace("_bal", "")
                .Replace("_", "")
                .ToLowerInvariant();

            // Matching is by substring in either direction, so foxcub matches a prefab that
            // normalizes to fox.
            if (prefabKey.Contains(missingKey) || missingKey.Contains(prefabKey) ||
                prefabKey.Contains("leech") || prefabKey.Contains("larv") || prefabKey.Contains("fox") ||
                prefabKey.Contains("goat"))
            {
                Debug.LogWarning(Launch.projectName + ": possible growup match for " + missingName + ": " + prefab.name);
            }
        }
    }

    /// <summary>
    /// Reuses an existing Growup or adds one. Grow time and tame inheritance are set before the
    /// targets are resolved, so those values stay even when the primary lookup fails and the method
    /// returns early.
    /// </summary>
    private static void AddGrowUp(GameObject prefab, ZNetScene zNetScene, GrowConfig config)
    {
        if (prefab == null || zNetScene == null || config == null)
        {
            return;
        }

        var growup = prefab.GetComponent<Growup>();
        if (growup == null)
        {
            growup = prefab.AddComponent<Growup>();
        }

        growup.m_growTime = config.GrowupTime;
        growup.m_inheritTame = true;

        var primaryPrefab = TamableService.FindPrefabInZnet(config.Primary, zNetScene);
        if (primaryPrefab == null)
        {
            Debug.LogWarning(Launch.projectName + ": grown prefab not found: " + config.Primary + " for " + prefab.name);
            return;
        }

        if (!string.IsNullOrEmpty(config.Secondary))
        {
            var secondaryPrefab = TamableService.FindPrefabInZnet(config.Secondary, zNetScene);
            if (secondaryPrefab == null)
            {
                Debug.LogWarning(Launch.projectName + ": secondary grown prefab not found: " + config.Secondary + " for " + prefab.name);
                // Without a secondary, the juvenile always grows into the primary.
                growup.m_grownPrefab = primaryPrefab;
                growup.m_altGrownPrefabs = null;
                return;
            }

            // Clears the single target and lists both prefabs at weight 0.5 each, the shape
            // AppendRuntimeContractRows checks for.
            growup.m_grownPrefab = null;
            growup.m_altGrownPrefabs = new List<Growup.GrownEntry>
            {
                new Growup.GrownEntry { m_weight = 0.5f, m_prefab = primaryPrefab },
                new Growup.GrownEntry { m_weight = 0.5f, m_prefab = secondaryPrefab }
            };
        }
        else
        {
            // Nulls the alternates so a list left on a reused component does not sit beside the
            // single target.
            growup.m_grownPrefab = primaryPrefab;
            growup.m_altGrownPrefabs = null;
        }
    }
}
