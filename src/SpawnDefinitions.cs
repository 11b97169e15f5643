/*
 * Classifies prefab names against lookup sets and assembles the full spawn entry list by running a
 * fixed series of builders that each append to one shared list. Vanilla edits and disables are
 * added first, then the golden master additions, then three further definition sources.
 */
using System.Collections.Generic;

namespace SolriTia
{
    public static partial class SpawnDefinitions
    {
        public const int GoldenMasterEntryCount = 281;
        public const int VanillaEditCount = 81;
        public const int VanillaDisableCount = 4;
        public const int AddedEntryCount = 199;

        public static bool IsDormantGoldenMasterTarget(string prefabName)
        {
            return !string.IsNullOrEmpty(prefabName) &&
                   DormantGoldenMasterTargets.Contains(prefabName);
        }

        public static bool IsSceneResolvedSpawnTarget(string prefabName)
        {
            if (string.IsNullOrEmpty(prefabName))
                return false;

            // The alias is resolved before the lookup, so an alias counts as its target here,
            // unlike the dormant check above, which matches the raw name.
            return SceneResolvedSpawnTargetSet.Contains(ResolvePrefabAlias(prefabName));
        }

        public static string ResolvePrefabAlias(string prefabName)
        {
            if (string.IsNullOrEmpty(prefabName))
                return prefabName;

            string target;
            // Names without an alias pass through unchanged, so the result is never null for a
            // non-empty input.
            return PrefabAliases.TryGetValue(prefabName, out target) ? target : prefabName;
        }

        private static List<SpawnEntry> BuildEntries()
        {
            // List order follows the call order below.
            var entries = new List<SpawnEntry>(302);

            AddVanillaEdits0(entries);
            AddVanillaEdits1(entries);
            AddVanillaEdits2(entries);
            AddVanillaDisables(entries);
            AddGoldenMasterAdditions0(entries);
            AddGoldenMasterAdditions1(entries);
            AddGoldenMasterAdditions2(entries);
            AddGoldenMasterAdditions3(entries);
            AddGoldenMasterAdditions4(entries);
            AddGoldenMasterAdditions5(entries);
            AddGoldenMasterAdditions6(entries);
            AddGoldenMasterAdditions7(entries);
            CurrentVanillaSpawnControl.Append(entries);
            CreatureRosterSpawnDefinitions.Append(entries);
            WeatherHazardSpawnDefinitions.Append(entries);

            return entries;
        }
    }
}
