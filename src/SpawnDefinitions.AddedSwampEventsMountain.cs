/*
 * Builds 28 spawn entries and appends them, in source order, to the list the caller passes in. The
 * first 24 target the Swamp biome and the last four target the Mountain biome. Each block calls
 * SpawnEntry.Add with an id, a baseId and a spawnName, hands a lambda to With that assigns the
 * entry's fields, and then appends the result to entries. The Swamp entries fall into groups that
 * require a global key, groups that list misty environments, and groups that list the ThunderStorm
 * environment; only the first Swamp entry has neither a key nor an environment list.
 */
using System.Collections.Generic;

namespace SolriTia
{
    public static partial class SpawnDefinitions
    {
        /// <summary>
        /// Only appends to entries and never removes or searches it. List.Add accepts repeats, so
        /// the ids Ghost, Ghost_bal, Blob, BlobElite, BlobAcid_bal and LostSoul_bal each end up in
        /// the list twice, with different settings. Calling the method again appends all 28 a
        /// second time. A null list throws a NullReferenceException at the first entries.Add, after
        /// SpawnEntry.Add has already run once.
        /// </summary>
        private static void AddGoldenMasterAdditions2(List<SpawnEntry> entries)
        {
            // MM Ashlands-Surtling Day
            var p_LostSoul_bal_1 = SpawnEntry.Add(
                id: "LostSoul_bal",
                baseId: "Surtling",
                spawnName: "MM Ashlands - Surtling Day"
            ).With(e =>
            {
                // The lambda assigns a SpawnName that differs from the spawnName argument given to
                // SpawnEntry.Add. This holds in every block of the method, so searching for an
                // entry by the Add argument or by the comment above the block will not match this
                // label.
                e.SpawnName = "MM Swamp - Lost Soul Night";
                e.Enabled = true;
                e.DevDisabled = false;
                // Every entry from here through the Bat_Swamp block uses Heightmap.Biome.Swamp;
                // only the last four blocks switch to Mountain.
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // Interval 1000 with chance 5 makes this one of the slower, rarer Swamp entries.
                // Compare Draugr at 400 and 12, or Bat_Swamp at 300 and 15.
                e.SpawnInterval = 1000f;
                e.SpawnChance = 5f;
                // Null here, like the mist, thunderstorm and Mountain blocks. Every block between
                // this one and the mist blocks assigns a key instead.
                e.RequiredGlobalKey = null;
                // The clear flag is set, but this block assigns no RequiredEnvironments, unlike
                // the mist and thunderstorm blocks further down.
                e.ClearRequiredEnvironments = true;
                // GroupSizeMin equals GroupSizeMax at 1, so the group size has no range. Only the
                // Goat and Elk blocks give a real range.
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                // Night only. The day and night flags are set per block and vary within each
                // group, so check both before copying a block.
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                // Levels 1 to 4 match the ungated entries. The key-gated entries below use 2 to 5
                // instead.
                e.MaxLevel = 4;
                e.MinLevel = 1;
                // WarnIfTemplateMissing is true in every block of this method, as are the three
                // false flags above it: CanSpawnCloseToPlayer, InsidePlayerBase and HuntPlayer.
                e.WarnIfTemplateMissing = true;
            });
            // Appended first. This id, LostSoul_bal, appears again later with a mist environment
            // list and a different baseId.
            entries.Add(p_LostSoul_bal_1);
            // MM Swamp-Draugr Elite Night
            var p_SkeletonElite_bal_2 = SpawnEntry.Add(
                id: "SkeletonElite_bal",
                baseId: "Draugr_Elite",
                spawnName: "MM Swamp - Draugr Elite Night"
            ).With(e =>
            {
                // Draugr_Elite is the baseId here, and also for Skeleton_Poison and for the
                // Draugr_Elite entry itself, so three entries share one base.
                e.SpawnName = "MM Swamp - Skeleton Elite after Bonemass";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 650f;
                e.SpawnChance = 7f;
                // This is the first entry that requires defeated_bonemass. The next twelve blocks
                // set the same key.
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                // Levels 2 to 5, one step above the ungated entries on both ends.
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            // Adds the night-only elite. The following block keeps its key, interval and chance
            // but flips the time of day.
            entries.Add(p_SkeletonElite_bal_2);
            // MM Swamp-Draugr Elite Night
            var p_Skeleton_Poison_3 = SpawnEntry.Add(
                id: "Skeleton_Poison",
                baseId: "Draugr_Elite",
                spawnName: "MM Swamp - Draugr Elite Night"
            ).With(e =>
            {
                // Copies the previous block's interval (650), chance (7), key and levels.
                e.SpawnName = "MM Swamp - Skeleton Poison after Bonemass";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 650f;
                e.SpawnChance = 7f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                // Day only, the reverse of the previous block. Together the two entries cover both
                // halves of the day with one of each.
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_Skeleton_Poison_3);
            // MM Swamp-Draugr Day
            var p_Draugr_4 = SpawnEntry.Add(
                id: "Draugr",
                baseId: "Draugr",
                spawnName: "MM Swamp - Draugr Day"
            ).With(e =>
            {
                // Draugr is one of the entries that can spawn at both day and night.
                e.SpawnName = "MM Swamp - Draugr Bonemass 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // Among the defeated_bonemass entries, 400 is the shortest interval and 12 the
                // highest chance, so this is the most frequent spawn of that group.
                e.SpawnInterval = 400f;
                e.SpawnChance = 12f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            // This id also serves as the baseId, unlike the renamed skeleton entries above.
            entries.Add(p_Draugr_4);
            // MM Swamp-Draugr Elite Night
            var p_Draugr_Elite_5 = SpawnEntry.Add(
                id: "Draugr_Elite",
                baseId: "Draugr_Elite",
                spawnName: "MM Swamp - Draugr Elite Night"
            ).With(e =>
            {
                e.SpawnName = "MM Swamp - Draugr Elite Bonemass 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // At 700 and 6, the elite is less frequent than the plain Draugr block at 400 and
                // 12.
                e.SpawnInterval = 700f;
                e.SpawnChance = 6f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_Draugr_Elite_5);
            // MM BlackForest-Ghost Night after Elder
            var p_Ghost_6 = SpawnEntry.Add(
                id: "Ghost",
                baseId: "Ghost",
                spawnName: "MM BlackForest - Ghost Night after Elder"
            ).With(e =>
            {
                // Id Ghost is reused by a later mist-gated block. This one differs by requiring
                // the key, using levels 2 to 5 and allowing day spawns.
                e.SpawnName = "MM Swamp - Ghost Bonemass 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // Interval 600 and chance 8, with both day and night allowed.
                e.SpawnInterval = 600f;
                e.SpawnChance = 8f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_Ghost_6);
            // MM BlackForest-Ghost bal after Bonemass
            var p_Ghost_bal_7 = SpawnEntry.Add(
                id: "Ghost_bal",
                baseId: "Ghost_bal",
                spawnName: "MM BlackForest - Ghost bal after Bonemass"
            ).With(e =>
            {
                // Ghost_bal also appears twice. This copy is night-only at 850 and 5, while the
                // mist copy uses 700 and 6.
                e.SpawnName = "MM Swamp - Ghost bal Bonemass 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 850f;
                e.SpawnChance = 5f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_Ghost_bal_7);
            // MM Swamp-Blob Day
            var p_Blob_8 = SpawnEntry.Add(
                id: "Blob",
                baseId: "Blob",
                spawnName: "MM Swamp - Blob Day"
            ).With(e =>
            {
                // First of the two Blob entries. The ThunderStorm copy later runs at 350 and 12,
                // against 500 and 9 here.
                e.SpawnName = "MM Swamp - Blob Bonemass 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 500f;
                e.SpawnChance = 9f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_Blob_8);
            // MM Swamp-Oozer Day
            var p_BlobElite_9 = SpawnEntry.Add(
                id: "BlobElite",
                baseId: "BlobElite",
                spawnName: "MM Swamp - Oozer Day"
            ).With(e =>
            {
                // BlobElite entry gated on the key. Its later ThunderStorm twin drops the key and
                // moves to levels 1 to 4.
                e.SpawnName = "MM Swamp - Oozer Bonemass 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 750f;
                e.SpawnChance = 6f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_BlobElite_9);
            // MM Swamp-Blob Acid Night
            var p_BlobAcid_bal_10 = SpawnEntry.Add(
                id: "BlobAcid_bal",
                baseId: "BlobAcid_bal",
                spawnName: "MM Swamp - Blob Acid Night"
            ).With(e =>
            {
                // Night only. Interval 900 and chance 4 are repeated exactly by the ThunderStorm
                // copy of this id.
                e.SpawnName = "MM Swamp - Blob Acid Bonemass 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 900f;
                e.SpawnChance = 4f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_BlobAcid_bal_10);
            // MM Swamp-Leech Day
            var p_Leech_11 = SpawnEntry.Add(
                id: "Leech",
                baseId: "Leech",
                spawnName: "MM Swamp - Leech Day"
            ).With(e =>
            {
                // Leech shares 500 with Blob but has chance 8 instead of 9.
                e.SpawnName = "MM Swamp - Leech Bonemass 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 500f;
                e.SpawnChance = 8f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_Leech_11);
            // MM Swamp-Leech Primal Day
            var p_LeechPrimal_bal_12 = SpawnEntry.Add(
                id: "LeechPrimal_bal",
                baseId: "LeechPrimal_bal",
                spawnName: "MM Swamp - Leech Primal Day"
            ).With(e =>
            {
                // Leech Primal is the rarest entry in the method.
                e.SpawnName = "MM Swamp - Leech Primal Bonemass 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // Interval 1600 ties for the longest in the method, alongside the corpse collector
                // and wolf cub blocks.
                e.SpawnInterval = 1600f;
                // Chance 2 is the lowest in the method. Compare the plain Leech block at 500 and
                // 8: this one is rarer on both counts.
                e.SpawnChance = 2f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                // Day only, unlike the plain Leech block, which allows both.
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_LeechPrimal_bal_12);
            // MM Swamp-Abomination Day
            var p_CorpseCollector_bal_13 = SpawnEntry.Add(
                id: "CorpseCollector_bal",
                baseId: "Abomination",
                spawnName: "MM Swamp - Abomination Day"
            ).With(e =>
            {
                // Built on the Abomination baseId under its own id.
                e.SpawnName = "MM Swamp - Corpse Collector after Bonemass";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // Same 1600 interval as Leech Primal, with chance 3 instead of 2, and night only
                // where Leech Primal is day only.
                e.SpawnInterval = 1600f;
                e.SpawnChance = 3f;
                e.RequiredGlobalKey = "defeated_bonemass";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_CorpseCollector_bal_13);
            // MM Ashlands-Asksvin Day
            var p_HatchlingUndead_bal_14 = SpawnEntry.Add(
                id: "HatchlingUndead_bal",
                baseId: "Asksvin",
                spawnName: "MM Ashlands - Asksvin Day"
            ).With(e =>
            {
                // Built on the Asksvin baseId.
                e.SpawnName = "MM Swamp - Undead Hatchling after Moder";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1000f;
                e.SpawnChance = 5f;
                // defeated_dragon is the only use of this key in the method; every other gated
                // entry uses defeated_bonemass or defeated_goblinking.
                e.RequiredGlobalKey = "defeated_dragon";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_HatchlingUndead_bal_14);

            // MM Swamp-Skeleton Base
            var p_goblin_skeleton_bal_15 = SpawnEntry.Add(
                id: "goblin_skeleton_bal",
                baseId: "Skeleton_Swamps",
                spawnName: "MM Swamp - Skeleton Base"
            ).With(e =>
            {
                // Built on the Skeleton_Swamps baseId.
                e.SpawnName = "MM Swamp - Goblin Skeleton after Yagluth";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 750f;
                e.SpawnChance = 7f;
                // defeated_goblinking gates this block and the next one only.
                e.RequiredGlobalKey = "defeated_goblinking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_goblin_skeleton_bal_15);
            // MM BlackForest-Ghost Night after Elder
            var p_GhostYagluth_bal_16 = SpawnEntry.Add(
                id: "GhostYagluth_bal",
                baseId: "Ghost",
                spawnName: "MM BlackForest - Ghost Night after Elder"
            ).With(e =>
            {
                // Same baseId as the Ghost entries but with its own id.
                e.SpawnName = "MM Swamp - Yagluth Ghost after Yagluth";
                // The only block in the method with Enabled false and DevDisabled true. It is
                // still appended to entries below, so the list always holds all 28 entries
                // whatever these flags say.
                e.Enabled = false;
                e.DevDisabled = true;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // Interval 1300 and chance 4 would make it rarer than the plain Ghost entries, but
                // those values only matter while the flags above stay as they are.
                e.SpawnInterval = 1300f;
                e.SpawnChance = 4f;
                e.RequiredGlobalKey = "defeated_goblinking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_GhostYagluth_bal_16);
            // MM BlackForest-Ghost Night after Elder
            var p_Ghost_17 = SpawnEntry.Add(
                id: "Ghost",
                baseId: "Ghost",
                spawnName: "MM BlackForest - Ghost Night after Elder"
            ).With(e =>
            {
                // First of four mist blocks. Each drops the global key, lists the same three
                // environment names, and uses levels 1 to 4.
                e.SpawnName = "MM Swamp - Ghost Mist Event";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // At 450 and 12, this is the most frequent of the mist entries. The others are 700
                // and 6, 900 and 5, and 1100 and 4.
                e.SpawnInterval = 450f;
                e.SpawnChance = 12f;
                e.RequiredGlobalKey = null;
                // Set before RequiredEnvironments in each block that lists environments. The two
                // assignments appear in this order in every mist and thunderstorm block.
                e.ClearRequiredEnvironments = true;
                // Each mist block creates its own array literal, so editing the names in one block
                // leaves the other three unchanged.
                e.RequiredEnvironments = new string[] { "Misty", "DeepForest Mist", "Darklands_dark" };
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
            // Second entry with id Ghost. It is appended after the gated copy, and both stay in
            // the list.
            entries.Add(p_Ghost_17);
            // MM BlackForest-Ghost bal after Bonemass
            var p_Ghost_bal_18 = SpawnEntry.Add(
                id: "Ghost_bal",
                baseId: "Ghost_bal",
                spawnName: "MM BlackForest - Ghost bal after Bonemass"
            ).With(e =>
            {
                // Second Ghost_bal entry, using the same three environment names as the Ghost mist
                // block.
                e.SpawnName = "MM Swamp - Ghost bal Mist Event";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 700f;
                e.SpawnChance = 6f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                // Same three names as the other mist blocks, each in a separate array.
                e.RequiredEnvironments = new string[] { "Misty", "DeepForest Mist", "Darklands_dark" };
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
            entries.Add(p_Ghost_bal_18);

            // MM Swamp-Wraith Night
            var p_Wraith_19 = SpawnEntry.Add(
                id: "Wraith",
                baseId: "Wraith",
                spawnName: "MM Swamp - Wraith Night"
            ).With(e =>
            {
                // Wraith appears only here as an id, but the FrostDrake block at the end also uses
                // Wraith as its baseId.
                e.SpawnName = "MM Swamp - Wraith Mist Event";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // 900 and 5, between the Ghost_bal mist entry and the Lost Soul entry.
                e.SpawnInterval = 900f;
                e.SpawnChance = 5f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = new string[] { "Misty", "DeepForest Mist", "Darklands_dark" };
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
            entries.Add(p_Wraith_19);
            // MM Swamp-Lost Soul Night
            var p_LostSoul_bal_20 = SpawnEntry.Add(
                id: "LostSoul_bal",
                baseId: "LostSoul_bal",
                spawnName: "MM Swamp - Lost Soul Night"
            ).With(e =>
            {
                // Unlike the first block, whose baseId is Surtling, this second LostSoul_bal entry
                // uses LostSoul_bal as its own baseId.
                e.SpawnName = "MM Swamp - Lost Soul Mist Event";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // 1100 and 4 make it the rarest of the mist group.
                e.SpawnInterval = 1100f;
                e.SpawnChance = 4f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = new string[] { "Misty", "DeepForest Mist", "Darklands_dark" };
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
            entries.Add(p_LostSoul_bal_20);
            // MM Swamp-Blob Day
            var p_Blob_21 = SpawnEntry.Add(
                id: "Blob",
                baseId: "Blob",
                spawnName: "MM Swamp - Blob Day"
            ).With(e =>
            {
                // First of four ThunderStorm blocks. Each lists only ThunderStorm, sets no key,
                // and uses levels 1 to 4.
                e.SpawnName = "MM Swamp - Blob ThunderStorm Event";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // 350 and 12 spawn more often than the key-gated Blob at 500 and 9.
                e.SpawnInterval = 350f;
                e.SpawnChance = 12f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                // A one-element array. Mist names are not included, so these entries are separate
                // from the mist group.
                e.RequiredEnvironments = new string[] { "ThunderStorm" };
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_Blob_21);
            // MM Swamp-Oozer Day
            var p_BlobElite_22 = SpawnEntry.Add(
                id: "BlobElite",
                baseId: "BlobElite",
                spawnName: "MM Swamp - Oozer Day"
            ).With(e =>
            {
                // BlobElite at 600 and 7, against 750 and 6 in its key-gated twin.
                e.SpawnName = "MM Swamp - Oozer ThunderStorm Event";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 600f;
                e.SpawnChance = 7f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = new string[] { "ThunderStorm" };
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_BlobElite_22);
            // MM Swamp-Blob Acid Night
            var p_BlobAcid_bal_23 = SpawnEntry.Add(
                id: "BlobAcid_bal",
                baseId: "BlobAcid_bal",
                spawnName: "MM Swamp - Blob Acid Night"
            ).With(e =>
            {
                // Timing and chance copy the key-gated BlobAcid_bal entry. What differs is the
                // environment list, the absent key and the level range.
                e.SpawnName = "MM Swamp - Blob Acid ThunderStorm Event";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 900f;
                e.SpawnChance = 4f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = new string[] { "ThunderStorm" };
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
            entries.Add(p_BlobAcid_bal_23);

            // MM Swamp-Dark Bat Night
            var p_Bat_Swamp_24 = SpawnEntry.Add(
                id: "Bat_Swamp",
                baseId: "Bat_Swamp",
                spawnName: "MM Swamp - Dark Bat Night"
            ).With(e =>
            {
                // The only Bat_Swamp entry in the method, and the last Swamp entry.
                e.SpawnName = "MM Swamp - Dark Bat ThunderStorm Event";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // 300 is the shortest interval among the Swamp entries, and 15 their highest
                // chance.
                e.SpawnInterval = 300f;
                e.SpawnChance = 15f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = new string[] { "ThunderStorm" };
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
            // Last Swamp entry. Everything after it targets the Mountain biome.
            entries.Add(p_Bat_Swamp_24);
            // MM Meadows-Deer Base
            var p_Goat_bal_25 = SpawnEntry.Add(
                id: "Goat_bal",
                baseId: "Deer",
                spawnName: "MM Meadows - Deer Base"
            ).With(e =>
            {
                // First Mountain entry, built on the Deer baseId like the Elk block that follows.
                e.SpawnName = "MM Mountain - Goat Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Mountain;
                // One of only two blocks where MaxSpawned is above 1. Here it is 4, equal to
                // GroupSizeMax.
                e.MaxSpawned = 4;
                // 180 and 35 are the shortest interval and highest chance in the method.
                e.SpawnInterval = 180f;
                e.SpawnChance = 35f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                // A range of 2 to 4, the only block whose minimum group is above 1. The maximum
                // group of 4 equals MaxSpawned above it.
                e.GroupSizeMin = 2;
                e.GroupSizeMax = 4;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_Goat_bal_25);
            // MM Meadows-Deer Base
            var p_Elk_bal_26 = SpawnEntry.Add(
                id: "Elk_bal",
                baseId: "Deer",
                spawnName: "MM Meadows - Deer Base"
            ).With(e =>
            {
                // Shares the Deer baseId with Goat_bal but has its own id.
                e.SpawnName = "MM Mountain - Elk Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Mountain;
                // MaxSpawned 2 matches GroupSizeMax 2 below, the same pairing as the Goat block.
                e.MaxSpawned = 2;
                // 300 and 22, rarer than Goat at 180 and 35.
                e.SpawnInterval = 300f;
                e.SpawnChance = 22f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                // A range of 1 to 2.
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 2;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_Elk_bal_26);
            // MM Mountain-Wolf Day
            var p_Wolf_cub_27 = SpawnEntry.Add(
                id: "Wolf_cub",
                baseId: "Wolf",
                spawnName: "MM Mountain - Wolf Day"
            ).With(e =>
            {
                // Built on the Wolf baseId.
                e.SpawnName = "MM Mountain - Wolf Cub Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Mountain;
                e.MaxSpawned = 1;
                // 1600 and 5 tie this block with Leech Primal and the corpse collector for the
                // longest interval.
                e.SpawnInterval = 1600f;
                e.SpawnChance = 5f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                // MaxLevel equals MinLevel at 1, so every entry from this block has level 1. It is
                // the only block without a level range.
                e.MaxLevel = 1;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(p_Wolf_cub_27);
            // MM Swamp-Wraith Night
            var p_FrostDrake_bal_28 = SpawnEntry.Add(
                id: "FrostDrake_bal",
                baseId: "Wraith",
                spawnName: "MM Swamp - Wraith Night"
            ).With(e =>
            {
                // Built on the Wraith baseId but assigned to the Mountain biome and to day only,
                // unlike the Wraith mist entry.
                e.SpawnName = "MM Mountain - Frost Drake Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Mountain;
                e.MaxSpawned = 1;
                // 550 and 10.
                e.SpawnInterval = 550f;
                e.SpawnChance = 10f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            // Appended last, bringing the total to 28 entries added by this method.
            entries.Add(p_FrostDrake_bal_28);
        }
    }
}
