/*
 * Appends two creature spawn rows to a list the caller supplies, one for the BlackForest and one
 * for the Mistlands. Each row is made by SpawnEntry.Add and then set field by field inside a With
 * callback. The two rows share nothing, and a null list returns without adding anything.
 */
using System.Collections.Generic;

namespace SolriTia
{
    internal static class CreatureRosterSpawnDefinitions
    {
        /// <summary>
        /// Rows go after whatever the list already holds, in this order. Nothing is removed or
        /// deduplicated, so calling this twice adds four rows.
        /// </summary>
        internal static void Append(List<SpawnEntry> entries)
        {
            if (entries == null) return;

            // This row is for daytime forest ground only: SpawnAtDay is true but SpawnAtNight is
            // false, and InForest is true but OutsideForest is false. MaxSpawned is 2, group size
            // is fixed at 1 and levels run 1 to 3.
            entries.Add(SpawnEntry.Add("CrabForest_bal", "Greydwarf", "MM BlackForest - Greydwarf Day").With(e =>
            {
                e.SpawnName = "MM BlackForest - Forest Crab Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 2;
                e.SpawnInterval = 700f;
                e.SpawnChance = 10f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.InForest = true;
                e.OutsideForest = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MinLevel = 1;
                e.MaxLevel = 3;
                e.WarnIfTemplateMissing = true;
            }));

            // Unlike the crab row, this one spawns by day and by night. It never sets InForest or
            // OutsideForest, so those keep whatever the entry already holds. Levels run 1 to 4.
            entries.Add(SpawnEntry.Add("SeekerDrone_bal", "Seeker", "MM Mistlands - Seeker Day").With(e =>
            {
                e.SpawnName = "MM Mistlands - Seeker Drone Ground";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Mistlands;
                e.MaxSpawned = 2;
                e.SpawnInterval = 600f;
                e.SpawnChance = 10f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MinLevel = 1;
                e.MaxLevel = 4;
                e.WarnIfTemplateMissing = true;
            }));
        }
    }
}
