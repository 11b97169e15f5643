/*
 * Builds seventeen spawn-row edits and appends them, in a fixed order, to a list the caller owns,
 * keeping no state between calls. Each row is made by SpawnEntry.Edit with a display name and a
 * prefab name, then passed to With, whose lambda assigns a long run of fields one by one. Thirteen
 * rows name the DeepNorth biome. The last four use an all-bits biome value and share one required
 * persistent event string. DeepNorthControlledRowCount is a separate constant whose value, 17,
 * equals the number of Add calls, so the two agree only while they are edited together.
 */
using System.Collections.Generic;

namespace SolriTia
{
    /// <summary>
    /// A static holder whose only member besides Append is one constant, so a call carries nothing
    /// over from an earlier one. Calling Append twice on the same list adds another seventeen rows
    /// after the first batch, because nothing here looks for or removes rows already present.
    /// </summary>
    public static class CurrentVanillaSpawnControl
    {
        /// <summary>
        /// Equals the number of entries.Add calls in Append: thirteen DeepNorth rows plus four
        /// event rows. Nothing derives it from the list, so adding, removing or merging a row means
        /// changing this value by hand.
        /// </summary>
        public const int DeepNorthControlledRowCount = 17;

        /// <summary>
        /// Changes the passed list in place and returns nothing, so the caller reads the result
        /// from its own list. Rows go after whatever the list already held, in the order written
        /// below. The seal row lands first and the meteor row seventeenth.
        /// </summary>
        public static void Append(List<SpawnEntry> entries)
        {
            // A null list is a quiet no-op: no row is built and nothing is thrown. A caller can
            // tell this from success only by inspecting its own list afterwards.
            if (entries == null) return;

            // The first argument to Edit is the same text the lambda then writes to SpawnName, as
            // in every row here. Change both together, or the row's Edit name and its SpawnName
            // will disagree. The second argument is the prefab name and need not match the display
            // name.
            SpawnEntry seal = SpawnEntry.Edit("Seal", "Seal").With(e =>
            {
                e.SpawnName = "Seal";
                // Every row sets Enabled true and DevDisabled false, so none of the seventeen is
                // switched off by this code.
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                // Edge | Median ORs two BiomeArea flags into one mask. Six rows use
                // BiomeArea.Everything instead: both Elakingar night rows, both Jotun patrols,
                // Giant Troll and Barka.
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                // Seal and Seal pup share SpawnChance 50 and SpawnDistance 64 but differ in cap
                // and interval. Seals have a cap of 5 every 100, and pups a cap of 3 every 200.
                e.MaxSpawned = 5;
                e.SpawnInterval = 100f;
                e.SpawnChance = 50f;
                e.SpawnDistance = 64f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                // Every row sets ClearRequiredEnvironments to true and RequiredEnvironments to
                // null as a pair. RequiredGlobalKey is set only on the two Jotun patrol rows, and
                // RequiredPersistentEvent only on the four event rows.
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                // The group range here is 1 to 2. The Shadow People and Frozen rows use 2 to 4,
                // and Seal pup uses 1 to 3.
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 2;
                // The first six rows use GroupRadius 6. The next ten use 3, and the meteor row
                // uses 30.
                e.GroupRadius = 6f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                // MinAltitude -2 with MaxAltitude 5 gives a seven-unit band reaching below zero,
                // used only by the two seal rows. Other creature rows start at 0, 3 or 10 with a
                // top of 1000. The event rows span -1000 to 1000.
                e.MinAltitude = -2f;
                e.MaxAltitude = 5f;
                e.MinTilt = 0f;
                // Every row keeps tilt between 0 and 35.
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                // Every row sets InLava false and OutsideLava true.
                e.InLava = false;
                e.OutsideLava = true;
                // Every row sets both CanSpawnCloseToPlayer and InsidePlayerBase to false.
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                // Every row sets MinOceanDepth and MaxOceanDepth to zero.
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                // HuntPlayer is true only on the Jotun Melee Patrol and Jotun Witch Patrol rows.
                // It stays false elsewhere, including on the event rows that name the same two
                // prefabs.
                e.HuntPlayer = false;
                // GroundOffset is 0.5 on sixteen rows. The meteor row uses 150.
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                // Every row sets both distance-from-center bounds to zero.
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                // Seals range from level 1 to 3. Seal pup, both Jotun patrols, Giant Troll, Barka
                // and all four event rows pin both bounds to 1. The two Elakingar night rows use 1
                // to 2.
                e.MinLevel = 1;
                e.MaxLevel = 3;
                // This stays 0 on every row except Giant Troll and Barka, which use 2000.
                e.LevelUpMinCenterDistance = 0f;
                // Every row passes the same -1f here.
                e.OverrideLevelupChance = -1f;
                // Foldout is false on every row except Barka.
                e.Foldout = false;
                // Every row sets WarnIfEditTargetMissing to true.
                e.WarnIfEditTargetMissing = true;
            });
            // Each row is added immediately after its With block, so list order follows source
            // order.
            entries.Add(seal);

            // The display name Shadow People and the prefab ShadowPerson differ, so the two Edit
            // arguments are not interchangeable.
            SpawnEntry shadow = SpawnEntry.Edit("Shadow People", "ShadowPerson").With(e =>
            {
                e.SpawnName = "Shadow People";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                e.MaxSpawned = 5;
                // The interval of 300 is triple the seal's 100. SpawnChance 10 and SpawnDistance
                // 10 are lower than the seal rows' 50 and 64.
                e.SpawnInterval = 300f;
                e.SpawnChance = 10f;
                e.SpawnDistance = 10f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                // A group of 2 to 4 here against a cap of 5 means one group can nearly fill the
                // cap.
                e.GroupSizeMin = 2;
                e.GroupSizeMax = 4;
                e.GroupRadius = 6f;
                // This is one of three night-only rows, with the two Elakingar night rows. The two
                // Jotun patrol rows are the only day-only ones.
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.MinAltitude = 10f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                // This is the only row with OutsideForest false, so of the forest pair it sets
                // only InForest.
                e.InForest = true;
                e.OutsideForest = false;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 3;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(shadow);

            // The Frozen GD, Frozen GD shaman and Frozen Skeleton rows carry identical values
            // apart from their names and MaxSpawned, which is 5, 1 and 5. Editing one of the three
            // usually means checking the other two.
            SpawnEntry frozenGd = SpawnEntry.Edit("Frozen GD", "Greydwarf_Frozen").With(e =>
            {
                e.SpawnName = "Frozen GD";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                e.MaxSpawned = 5;
                // The interval of 600 is twice the Shadow People row and six times the seal's.
                e.SpawnInterval = 600f;
                e.SpawnChance = 10f;
                e.SpawnDistance = 10f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                e.GroupSizeMin = 2;
                e.GroupSizeMax = 4;
                e.GroupRadius = 6f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.MinAltitude = 10f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 3;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(frozenGd);

            // Identical to Frozen GD except for the names and the cap below.
            SpawnEntry frozenGdShaman = SpawnEntry.Edit("Frozen GD shaman", "Greydwarf_Shaman_Frozen").With(e =>
            {
                e.SpawnName = "Frozen GD shaman";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                // This cap of 1 is the only value that separates this row from the Frozen GD row.
                e.MaxSpawned = 1;
                e.SpawnInterval = 600f;
                e.SpawnChance = 10f;
                e.SpawnDistance = 10f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                e.GroupSizeMin = 2;
                e.GroupSizeMax = 4;
                e.GroupRadius = 6f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.MinAltitude = 10f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 3;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(frozenGdShaman);

            // The display name Frozen Skeleton pairs with the prefab Skeleton_DeepNorth. Every
            // other value matches the Frozen GD row.
            SpawnEntry frozenSkeleton = SpawnEntry.Edit("Frozen Skeleton", "Skeleton_DeepNorth").With(e =>
            {
                e.SpawnName = "Frozen Skeleton";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                e.MaxSpawned = 5;
                e.SpawnInterval = 600f;
                e.SpawnChance = 10f;
                e.SpawnDistance = 10f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                e.GroupSizeMin = 2;
                e.GroupSizeMax = 4;
                e.GroupRadius = 6f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.MinAltitude = 10f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 3;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(frozenSkeleton);

            // Apart from the names, this row differs from Seal only in cap, interval, maximum
            // group size and maximum level.
            SpawnEntry sealPup = SpawnEntry.Edit("Seal pup", "Seal_Pup").With(e =>
            {
                e.SpawnName = "Seal pup";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                e.MaxSpawned = 3;
                // An interval of 200 is double the adult seal's.
                e.SpawnInterval = 200f;
                e.SpawnChance = 50f;
                e.SpawnDistance = 64f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                e.GroupSizeMin = 1;
                // The group range here is 1 to 3, against 1 to 2 for Seal.
                e.GroupSizeMax = 3;
                e.GroupRadius = 6f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.MinAltitude = -2f;
                e.MaxAltitude = 5f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                // MaxLevel equals MinLevel, so the range holds the single level 1.
                e.MaxLevel = 1;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(sealPup);

            // The display name carries the NIGHT suffix, and the prefab is Elaking. The
            // Fimbulvinter - Elakingar row names the same prefab.
            SpawnEntry elakingarNight = SpawnEntry.Edit("Elakingar NIGHT", "Elaking").With(e =>
            {
                e.SpawnName = "Elakingar NIGHT";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                // Everything replaces the Edge | Median mask that the earlier six rows use.
                e.BiomeArea = Heightmap.BiomeArea.Everything;
                e.MaxSpawned = 2;
                // The Elakingar and lantern night rows share an interval of 120 and a distance of
                // 10.
                e.SpawnInterval = 120f;
                e.SpawnChance = 15f;
                e.SpawnDistance = 10f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                // Groups of 2 to 3 against a cap of 2 mean one group already reaches the cap.
                e.GroupSizeMin = 2;
                e.GroupSizeMax = 3;
                e.GroupRadius = 3f;
                // Day is off and night is on, as with Shadow People and the lantern row.
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                // MinAltitude 0 here and on the lantern, Jotun patrol and Barka rows. The seal
                // rows use -2, moose 3, and the Frozen and troll rows 10.
                e.MinAltitude = 0f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 2;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(elakingarNight);

            // The lantern variant shares its interval, distance, area and night-only timing with
            // the Elakingar row above. It has a cap of 1, a chance of 10 and groups of 1 to 2.
            SpawnEntry elakingarLanternNight = SpawnEntry.Edit("Elakingar Lantern NIGHT", "ElakingLantern").With(e =>
            {
                e.SpawnName = "Elakingar Lantern NIGHT";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Everything;
                // A cap of 1 against a group maximum of 2.
                e.MaxSpawned = 1;
                e.SpawnInterval = 120f;
                e.SpawnChance = 10f;
                e.SpawnDistance = 10f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 2;
                e.GroupRadius = 3f;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.MinAltitude = 0f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 2;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(elakingarLanternNight);

            // The Jotun Melee Patrol row, with the Jotun Witch Patrol row below, is the only pair
            // that sets a global key and turns on HuntPlayer. Fimbulvinter - Jotun Warriors later
            // names this same JotunWarrior prefab with different settings.
            SpawnEntry jotunWarrior = SpawnEntry.Edit("Jotun Melee Patrol", "JotunWarrior").With(e =>
            {
                e.SpawnName = "Jotun Melee Patrol";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Everything;
                e.MaxSpawned = 2;
                // The interval of 3000 is the longest in the file, and SpawnChance 5 is the
                // lowest. Both patrol rows share both values.
                e.SpawnInterval = 3000f;
                e.SpawnChance = 5f;
                // SpawnDistance 40 is shared by both patrol rows. Only the seal rows (64) and
                // moose (70) use more.
                e.SpawnDistance = 40f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                // Only the two patrol rows set RequiredGlobalKey, both to this same string, so a
                // rename has to change both.
                e.RequiredGlobalKey = "jotun_killed";
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 2;
                e.GroupRadius = 3f;
                e.SpawnAtDay = true;
                // Day is on and night is off, the reverse of the three night-only rows.
                e.SpawnAtNight = false;
                e.MinAltitude = 0f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = true;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 1;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(jotunWarrior);

            // Matches the melee patrol row except for the display name, the prefab, and a group
            // fixed at exactly one.
            SpawnEntry jotunWitch = SpawnEntry.Edit("Jotun Witch Patrol", "JotunWitch").With(e =>
            {
                e.SpawnName = "Jotun Witch Patrol";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Everything;
                e.MaxSpawned = 2;
                e.SpawnInterval = 3000f;
                e.SpawnChance = 5f;
                e.SpawnDistance = 40f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = "jotun_killed";
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                e.GroupSizeMin = 1;
                // GroupSizeMin and GroupSizeMax are both 1, so each group is a single spawn.
                e.GroupSizeMax = 1;
                e.GroupRadius = 3f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.MinAltitude = 0f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = true;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 1;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(jotunWitch);

            // The display name Giant Troll pairs with the prefab Spawner_TrollFrost, whose name
            // begins Spawner_ unlike the other creature prefabs.
            SpawnEntry frostTroll = SpawnEntry.Edit("Giant Troll", "Spawner_TrollFrost").With(e =>
            {
                e.SpawnName = "Giant Troll";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Everything;
                e.MaxSpawned = 1;
                // A cap of 1, an interval of 1500, a chance of 15 and a distance of 30. The
                // distance is used by no other row.
                e.SpawnInterval = 1500f;
                e.SpawnChance = 15f;
                e.SpawnDistance = 30f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.GroupRadius = 3f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                // MinAltitude 10 matches the Shadow People and Frozen rows.
                e.MinAltitude = 10f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 1;
                // 2000 here and on Barka, and 0 on every other row. Both rows also pin MinLevel
                // and MaxLevel to 1.
                e.LevelUpMinCenterDistance = 2000f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(frostTroll);

            // Barka shares its cap of 1, group of exactly one, Everything area and
            // LevelUpMinCenterDistance of 2000 with Giant Troll. It differs in interval (1000
            // versus 1500), chance (12 versus 15), distance (10 versus 30) and MinAltitude (0
            // versus 10).
            SpawnEntry barka = SpawnEntry.Edit("Barka", "Barka").With(e =>
            {
                e.SpawnName = "Barka";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Everything;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1000f;
                e.SpawnChance = 12f;
                e.SpawnDistance = 10f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.GroupRadius = 3f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.MinAltitude = 0f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 1;
                e.LevelUpMinCenterDistance = 2000f;
                e.OverrideLevelupChance = -1f;
                // This is the only row with Foldout set to true.
                e.Foldout = true;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(barka);

            // The display name contains a non-ASCII letter. The Edit argument and SpawnName must
            // stay the same string, so both need the same spelling and encoding.
            SpawnEntry moose = SpawnEntry.Edit("Älg", "Moose").With(e =>
            {
                e.SpawnName = "Älg";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                e.MaxSpawned = 3;
                // An interval of 1200 with a chance of 10 and a cap of 3.
                e.SpawnInterval = 1200f;
                e.SpawnChance = 10f;
                // SpawnDistance 70 is the largest in the file, just above the seal rows' 64.
                e.SpawnDistance = 70f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = null;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.GroupRadius = 3f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                // MinAltitude 3 is used by no other row.
                e.MinAltitude = 3f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 3;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(moose);

            // The first of four event rows. Each one sets RequiredPersistentEvent to the same
            // string, uses SpawnChance 100 and the all-bits biome value, and allows altitudes from
            // -1000 to 1000. This row and the Jotun Melee Patrol row both name the JotunWarrior
            // prefab and differ only by display name in the Edit call.
            SpawnEntry fimbulvinterJotunWarrior = SpawnEntry.Edit("Fimbulvinter - Jotun Warriors", "JotunWarrior").With(e =>
            {
                e.SpawnName = "Fimbulvinter - Jotun Warriors";
                e.Enabled = true;
                e.DevDisabled = false;
                // Casting -1 gives a Biome value with every bit set in two's complement, so a
                // bitwise AND with any Biome flag, named or not, is nonzero. It is not a single
                // named biome like DeepNorth.
                e.Biome = (Heightmap.Biome)(-1);
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                // A cap of 4 here, against 2 on the patrol row that uses the same prefab.
                e.MaxSpawned = 4;
                e.SpawnInterval = 500f;
                // All four event rows use SpawnChance 100, well above the 5 to 50 used by the
                // creature rows.
                e.SpawnChance = 100f;
                e.SpawnDistance = 10f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                // This string is shared by all four event rows. Changing it on one row alone
                // splits that row from the other three.
                e.RequiredPersistentEvent = "jotun_invasion";
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 2;
                e.GroupRadius = 3f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                // The -1000 to 1000 band is wider than any creature row's. Those rows span at most
                // 1000 units, from 0 up.
                e.MinAltitude = -1000f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                // HuntPlayer is false here although the patrol row for this same prefab sets it
                // true.
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 1;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(fimbulvinterJotunWarrior);

            // Same shape as the event warrior row, but with a cap of 2 and a group of exactly one.
            // It names the JotunWitch prefab, as the witch patrol row does.
            SpawnEntry fimbulvinterJotunWitch = SpawnEntry.Edit("Fimbulvinter - Jotun Witches", "JotunWitch").With(e =>
            {
                e.SpawnName = "Fimbulvinter - Jotun Witches";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = (Heightmap.Biome)(-1);
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                // A cap of 2 with groups of 1 allows two separate single spawns.
                e.MaxSpawned = 2;
                e.SpawnInterval = 500f;
                e.SpawnChance = 100f;
                e.SpawnDistance = 10f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = "jotun_invasion";
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.GroupRadius = 3f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.MinAltitude = -1000f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 1;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(fimbulvinterJotunWitch);

            // The event Elakingar row names the same Elaking prefab as the Elakingar NIGHT row,
            // but runs by day and night under the event string.
            SpawnEntry fimbulvinterElakingar = SpawnEntry.Edit("Fimbulvinter - Elakingar", "Elaking").With(e =>
            {
                e.SpawnName = "Fimbulvinter - Elakingar";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = (Heightmap.Biome)(-1);
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                // A cap of 6 is the highest in the file, and groups of 1 to 3 need at least two
                // groups to reach it.
                e.MaxSpawned = 6;
                // An interval of 1000 is double the other two event creature rows' 500.
                e.SpawnInterval = 1000f;
                e.SpawnChance = 100f;
                e.SpawnDistance = 10f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = "jotun_invasion";
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 3;
                e.GroupRadius = 3f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.MinAltitude = -1000f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                e.GroundOffset = 0.5f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 1;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            entries.Add(fimbulvinterElakingar);

            // The prefab name begins with projectile_, unlike every other row, which names a
            // creature or spawner prefab.
            SpawnEntry fimbulvinterMeteors = SpawnEntry.Edit("Fimbulvinter - Meteors", "projectile_FimbulvinterMeteor").With(e =>
            {
                e.SpawnName = "Fimbulvinter - Meteors";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = (Heightmap.Biome)(-1);
                e.BiomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
                // Cap 0, interval 5 and distance 0 are each the lowest value of their field in the
                // file.
                e.MaxSpawned = 0;
                e.SpawnInterval = 5f;
                e.SpawnChance = 100f;
                e.SpawnDistance = 0f;
                e.SpawnRadiusMin = 0f;
                e.SpawnRadiusMax = 0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = null;
                e.RequiredPersistentEvent = "jotun_invasion";
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 3;
                // GroupRadius 30 is ten times the 3 used by the other event rows.
                e.GroupRadius = 30f;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.MinAltitude = -1000f;
                e.MaxAltitude = 1000f;
                e.MinTilt = 0f;
                e.MaxTilt = 35f;
                e.InForest = true;
                e.OutsideForest = true;
                e.InLava = false;
                e.OutsideLava = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 0f;
                e.MaxOceanDepth = 0f;
                e.HuntPlayer = false;
                // GroundOffset 150 is three hundred times the 0.5 used by the other sixteen rows.
                e.GroundOffset = 150f;
                e.GroundOffsetRandom = 0f;
                e.MinDistanceFromCenter = 0f;
                e.MaxDistanceFromCenter = 0f;
                e.MinLevel = 1;
                e.MaxLevel = 1;
                e.LevelUpMinCenterDistance = 0f;
                e.OverrideLevelupChance = -1f;
                e.Foldout = false;
                e.WarnIfEditTargetMissing = true;
            });
            // The seventeenth and last Add, which keeps the row count equal to
            // DeepNorthControlledRowCount.
            entries.Add(fimbulvinterMeteors);
        }
    }
}
