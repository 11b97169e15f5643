/*
 * Adds more spawn rows to the shared SpawnDefinitions partial class and declares the lookup
 * collections beside them. These are a public array of scene-resolved target names with a
 * case-insensitive set copied from it, a case-insensitive set of dormant targets, and a
 * case-insensitive alias map. The static Entries list is filled by BuildEntries when the type is
 * initialized.
 */
using System;
using System.Collections.Generic;

namespace SolriTia
{
    public static partial class SpawnDefinitions
    {
        /// <summary>
        /// Builds three rows and appends them in a fixed order: corpse collector, then Tucan_bal,
        /// then Crow. There is no null check here, so a null list throws on the first Add.
        /// </summary>
        private static void AddGoldenMasterAdditions7(List<SpawnEntry> entries)
        {
            SpawnEntry corpseCollector = SpawnEntry.Add("CorpseCollector_bal", "CorpseCollector_bal", "MM Swamp - Corpse Collector after Bonemass").With(e =>
            {
                e.SpawnName = "MM Deep North - Corpse Collector Night";
                e.Enabled = true;
                e.DevDisabled = false;
                // This row is for the DeepNorth at night only, with at most one spawned. Its 1900
                // second interval and chance of 2 make it the rarest row in these lists; the
                // creature rows use 600 or 700 and 10.
                e.Biome = Heightmap.Biome.DeepNorth;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1900f;
                e.SpawnChance = 2f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(corpseCollector);
            
            SpawnEntry tucan = SpawnEntry.Add("Tucan_bal", "Seagal", "Seagull").With(e =>
            {
                e.SpawnName = "Crow";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Mistlands;
                e.MaxSpawned = 5;
                e.SpawnInterval = 120f;
                e.SpawnChance = 50f;
                e.SpawnDistance = 51f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMax = 2;
                e.GroupRadius = 2f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                // Altitude is bounded to the band from -4 to 0.2, so the row only matches spots
                // within that narrow height range.
                e.MinAltitude = -4f;
                e.MaxAltitude = 0.2f;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(tucan);
            
            SpawnEntry crow = SpawnEntry.Add("Crow", "Seagal", "Seagull").With(e =>
            {
                e.SpawnName = "Crow";
                e.Enabled = true;
                e.DevDisabled = false;
                // The biome is a bitwise OR, so this one row covers AshLands, BlackForest and
                // Swamp. Its other numbers are the same as the Tucan_bal row above.
                e.Biome = Heightmap.Biome.AshLands | Heightmap.Biome.BlackForest | Heightmap.Biome.Swamp;
                e.MaxSpawned = 5;
                e.SpawnInterval = 120f;
                e.SpawnChance = 50f;
                e.SpawnDistance = 51f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMax = 2;
                e.GroupRadius = 2f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.MinAltitude = -4f;
                e.MaxAltitude = 0.2f;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(crow);
        }

        public static readonly string[] SceneResolvedSpawnTargets =
        {
            "Tucan_bal", "SeekerEgg_bal", "SeekerBroodSpawner_bal", "SurtlingSpawner_bal"
        };

        /// <summary>
        /// Built once from the array when the type initializes, and it holds its own copy. Changing
        /// an element of the public array later does not change this set. It is declared after the
        /// array in this file, so the array is already filled when it is read.
        /// </summary>
        private static readonly HashSet<string> SceneResolvedSpawnTargetSet =
            new HashSet<string>(SceneResolvedSpawnTargets, StringComparer.OrdinalIgnoreCase);

        private static readonly HashSet<string> DormantGoldenMasterTargets = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Yotun_bal",
        };

        /// <summary>
        /// Lookups ignore case, so "morgen" and "MORGEN" both map to Morgen_NonSleeping.
        /// </summary>
        private static readonly Dictionary<string, string> PrefabAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Morgen", "Morgen_NonSleeping" },
        };

        /// <summary>
        /// Initialized after the three collections above in this file's textual order.
        /// </summary>
        public static readonly List<SpawnEntry> Entries = BuildEntries();
    }
}
