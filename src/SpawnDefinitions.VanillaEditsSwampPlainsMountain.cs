/*
 * Builds a fixed set of 28 spawn edits and appends them, in the order written, to the list the
 * caller passes in. Each edit starts from SpawnEntry.Edit with two strings. Some then go through a
 * MatchWhere callback that writes fields on its own argument. All then get a With callback that
 * writes biome, cap, interval, chance, group size, day/night flags and level range on the entry.
 * Entries share no state: each local is built once and handed to entries.Add once. Eight entries
 * use MatchWhere, including the two Goblin and two Wolf entries; their Edit strings are identical,
 * and they differ in which day/night flag the callback sets to false.
 */
using System.Collections.Generic;
namespace SolriTia
{
    public static partial class SpawnDefinitions
    {
        /// <summary>
        /// Appends to entries without clearing or checking it. Calling this twice leaves each of
        /// the 28 edits in the list twice. A null list throws NullReferenceException at the first
        /// Add, after the Shaman edit has already been built. Nothing is returned; the caller's
        /// list is the only output.
        /// </summary>
        private static void AddVanillaEdits1(List<SpawnEntry> entries)
        {
            // Black Forest Shaman
            var ShamanBF = SpawnEntry.Edit("Greydwarf Shaman", "Greydwarf_Shaman")
                .MatchWhere(m =>
                {
                    // The MatchWhere callback sets SpawnAtDay to false on its argument, while the
                    // With block below sets SpawnAtDay to true. The two callbacks write separate
                    // values, so editing one never changes the other. The Serpent entry follows
                    // the same pattern.
                    m.Biome = Heightmap.Biome.BlackForest;
                    m.SpawnAtDay = false;
                })
                .With(e =>
                {
                    // Every SpawnName in this method except the FireFlies one starts with "MM "
                    // followed by biome and creature words. All 28 names are distinct, which is
                    // the plainest difference between the two Goblin entries and between the two
                    // Wolf entries.
                    e.SpawnName = "MM BlackForest - Greydwarf Shaman";
                    // Enabled true and DevDisabled false are written the same way in all 28
                    // entries.
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.BlackForest;
                    // The cap of 1 equals GroupSizeMax here. In every entry that sets group sizes,
                    // GroupSizeMax never exceeds MaxSpawned. Leech (2 under 3) and Deathsquito (1
                    // under 2) are the only ones where it is lower.
                    e.MaxSpawned = 1;
                    // Interval 300 with chance 14 is twice the Greydwarf interval of 150, with
                    // under half its chance of 30.
                    e.SpawnInterval = 300;
                    e.SpawnChance = 14;
                    // All 28 entries assign RequiredGlobalKey null and ClearRequiredEnvironments
                    // true, so this method gives none of them a key or an environment list.
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    // Both day and night flags are true here. The same holds for the Greydwarf,
                    // Greyling, Skeleton, Stone Golem, Serpent and Dverger entries; every other
                    // entry sets exactly one of the two.
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = true;
                    // CanSpawnCloseToPlayer, InsidePlayerBase and HuntPlayer are false in all 28
                    // entries.
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    // Every entry except FireFlies sets MaxLevel 4 and MinLevel 1, writing the
                    // maximum before the minimum.
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                });
            entries.Add(ShamanBF);

            // Black Forest regular Greydwarfs
            var GreydwarfsBF = SpawnEntry.Edit("Greydwarf", "Greydwarf")
                .With(e =>
                {
                    e.SpawnName = "MM BlackForest - Greydwarf Base";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.BlackForest;
                    // Cap 2 with groups of 1 to 2 means one group can reach the cap on its own.
                    e.MaxSpawned = 2;
                    // Interval 150 is the second shortest here, tied with the Wolf night entry;
                    // only Leech (140) and FireFlies (20) are shorter.
                    e.SpawnInterval = 150;
                    e.SpawnChance = 30;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 2;
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                });
            entries.Add(GreydwarfsBF);

            // Meadows — Regular Greylings
            var GreylingsMW = SpawnEntry.Edit("Greyling", "Greyling")
               .With(e =>
               {
                   // Apart from biome and name, this block matches the Greydwarf one except for
                   // interval (250 against 150) and chance (28 against 30).
                   e.SpawnName = "MM Meadows - Greyling Base";
                   e.Enabled = true;
                   e.DevDisabled = false;
                   e.Biome = Heightmap.Biome.Meadows;
                   e.MaxSpawned = 2;
                   e.SpawnInterval = 250;
                   e.SpawnChance = 28;
                   e.RequiredGlobalKey = null;
                   e.ClearRequiredEnvironments = true;
                   e.GroupSizeMin = 1;
                   e.GroupSizeMax = 2;
                   e.SpawnAtDay = true;
                   e.SpawnAtNight = true;
                   e.CanSpawnCloseToPlayer = false;
                   e.InsidePlayerBase = false;
                   e.HuntPlayer = false;
                   e.MaxLevel = 4;
                   e.MinLevel = 1;
               });
            entries.Add(GreylingsMW);

            // Mountains — Trolls
            var TrollMTN = SpawnEntry.Edit("Troll", "Troll")
              .With(e =>
              {
                  // The name says Day and the flags agree: day true, night false.
                  e.SpawnName = "MM Mountain - Troll Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Mountain;
                  e.MaxSpawned = 1;
                  // Interval 1500 with chance 5 and a cap of 1. Only the Serpent interval (1800)
                  // is longer.
                  e.SpawnInterval = 1500;
                  e.SpawnChance = 5;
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
              });
            entries.Add(TrollMTN);

            // Plains — Unbjorn
            var UnbjornPlains = SpawnEntry.Edit("Unbjorn", "Unbjorn")
              .With(e =>
              {
                  // Mirrors the Troll entry on the opposite flag: night only, interval 1400
                  // against 1500, chance 4 against 5.
                  e.SpawnName = "MM Plains - Unbjorn Night";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Plains;
                  e.MaxSpawned = 1;
                  e.SpawnInterval = 1400;
                  e.SpawnChance = 4;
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
              });
            entries.Add(UnbjornPlains);

            // Swamp — Marsh Draugr
            var DraugrSwamp = SpawnEntry.Edit("Marsh draugr", "Draugr")
              .With(e =>
              {
                  e.SpawnName = "MM Swamp - Draugr Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Swamp;
                  e.MaxSpawned = 1;
                  // Interval 260 with chance 15 for the day entry, against 500 and 10 for the
                  // Draugr Elite night entry below.
                  e.SpawnInterval = 260;
                  e.SpawnChance = 15;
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
              });
            entries.Add(DraugrSwamp);

            // Swamp — Skeleton Crypt
            var SkeletonSwamp = SpawnEntry.Edit("Skeleton", "Skeleton_Swamps")
              .MatchWhere(m => { m.Biome = Heightmap.Biome.Swamp; })
              .With(e =>
              {
                  e.SpawnName = "MM Swamp - Skeleton Base";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Swamp;
                  // Cap 2, interval 240, chance 18. The chance matches the Blob night entry, but
                  // the interval is 240 against Blob's 250.
                  e.MaxSpawned = 2;
                  e.SpawnInterval = 240;
                  e.SpawnChance = 18;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 2;
                  e.SpawnAtDay = true;
                  e.SpawnAtNight = true;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(SkeletonSwamp);

            // Swamp — Draugr Elite Night
            var draugrEliteNight = SpawnEntry.Edit("Draugr Elite", "Draugr_Elite")
              .With(e =>
              {
                  e.SpawnName = "MM Swamp - Draugr Elite Night";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Swamp;
                  e.MaxSpawned = 1;
                  // Interval 500 with chance 10 and a cap of 1 for the night entry.
                  e.SpawnInterval = 500;
                  e.SpawnChance = 10;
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
              });
            entries.Add(draugrEliteNight);

            // Ashlands — Marsh Surtling night (raising from lava)
            var surtlingAshlandsNight = SpawnEntry.Edit("Marsh surtling", "Surtling")
              .With(e =>
              {
                  e.SpawnName = "MM Ashlands - Surtling Night";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.AshLands;
                  e.MaxSpawned = 2;
                  e.SpawnInterval = 600;
                  e.SpawnChance = 10;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 2;
                  e.SpawnAtDay = false;
                  e.SpawnAtNight = true;
                  // InLava true with OutsideLava false appears only in the two Surtling entries,
                  // both with the same pair. They differ in day/night flags, interval (600 night,
                  // 650 day) and chance (10 night, 8 day).
                  e.InLava = true;
                  e.OutsideLava = false;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(surtlingAshlandsNight);

            // Swamp — Blob
            var BlobSwamp = SpawnEntry.Edit("Blob", "Blob")
              .With(e =>
              {
                  // Blob night uses cap 2, interval 250 and chance 18. The BlobElite night entry
                  // uses cap 1, interval 450 and chance 12.
                  e.SpawnName = "MM Swamp - Blob Night";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Swamp;
                  e.MaxSpawned = 2;
                  e.SpawnInterval = 250;
                  e.SpawnChance = 18;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 2;
                  e.SpawnAtDay = false;
                  e.SpawnAtNight = true;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(BlobSwamp);

            // Swamp — Leech
            var LeechSwamp = SpawnEntry.Edit("Leech", "Leech")
              .With(e =>
              {
                  e.SpawnName = "MM Swamp - Leech Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Swamp;
                  // Cap 3 with groups of at most 2 means at least two groups are needed to reach
                  // the cap.
                  e.MaxSpawned = 3;
                  // Interval 140 is the shortest of any entry except FireFlies; chance 30 ties for
                  // the highest, with Greydwarf and Wolf night.
                  e.SpawnInterval = 140;
                  e.SpawnChance = 30;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 2;
                  e.SpawnAtDay = true;
                  e.SpawnAtNight = false;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(LeechSwamp);

            // Swamp — BlobElite
            var BlobEliteNight = SpawnEntry.Edit("BlobElite", "BlobElite")
              .With(e =>
              {
                  e.SpawnName = "MM Swamp - Oozer Night";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Swamp;
                  // Cap 1, interval 450, chance 12. The interval matches Lox, but the cap and
                  // chance are lower.
                  e.MaxSpawned = 1;
                  e.SpawnInterval = 450;
                  e.SpawnChance = 12;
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
              });
            entries.Add(BlobEliteNight);

            // Plains — Goblin night rare
            var GoblinPlNight = SpawnEntry.Edit("Goblin", "Goblin")
              .MatchWhere(m =>
              {
                  // The two Goblin entries pass identical strings to Edit. This callback sets
                  // SpawnAtDay to false, while the day entry's callback sets SpawnAtNight to
                  // false. Without these callbacks the two Edit chains would differ only in their
                  // With values.
                  m.Biome = Heightmap.Biome.Plains;
                  // This matcher value agrees with the With block, which also leaves SpawnAtDay
                  // false.
                  m.SpawnAtDay = false;
              })
              .With(e =>
              {
                  e.SpawnName = "MM Plains - Rare Fuling Night";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Plains;
                  e.MaxSpawned = 1;
                  // The night Goblin entry uses cap 1, interval 600 and chance 6. The day entry
                  // uses cap 2, interval 220 and chance 20, so its interval is about 2.7 times
                  // shorter.
                  e.SpawnInterval = 600;
                  e.SpawnChance = 6;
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
              });
            entries.Add(GoblinPlNight);

            // Plains — Goblin day
            var GoblinPlDay = SpawnEntry.Edit("Goblin", "Goblin")
              .MatchWhere(m =>
              {
                  // Same biome as the night Goblin matcher. Only the flag set to false differs.
                  m.Biome = Heightmap.Biome.Plains;
                  // Agrees with the With block, which also sets SpawnAtNight false.
                  m.SpawnAtNight = false;
              })
              .With(e =>
              {
                  e.SpawnName = "MM Plains - Fuling Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Plains;
                  e.MaxSpawned = 2;
                  e.SpawnInterval = 220;
                  e.SpawnChance = 20;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 2;
                  e.SpawnAtDay = true;
                  e.SpawnAtNight = false;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(GoblinPlDay);

            // Plains — GoblinBrute Day
            var GoblinBrutePlDay = SpawnEntry.Edit("GoblinBrute", "GoblinBrute")
              .With(e =>
              {
                  e.SpawnName = "MM Plains - Fuling Berserker Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Plains;
                  e.MaxSpawned = 1;
                  // Interval 800 with chance 5 and a cap of 1, against 220 and 20 for the plain
                  // day Goblin entry.
                  e.SpawnInterval = 800;
                  e.SpawnChance = 5;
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
              });
            entries.Add(GoblinBrutePlDay);

            // Plains — Lox Day
            var LoxDay = SpawnEntry.Edit("Lox", "Lox")
              .With(e =>
              {
                  e.SpawnName = "MM Plains - Lox Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Plains;
                  // Cap 3 with groups of up to 3. Lox and Leech are the only day-only entries with
                  // a cap of 3.
                  e.MaxSpawned = 3;
                  // Interval 450 with chance 24, the same interval as the BlobElite entry.
                  e.SpawnInterval = 450;
                  e.SpawnChance = 24;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 3;
                  e.SpawnAtDay = true;
                  e.SpawnAtNight = false;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(LoxDay);

            // Plains — Deathsquito Day
            var DeathsquitoDay = SpawnEntry.Edit("Deathsquito", "Deathsquito")
              .With(e =>
              {
                  e.SpawnName = "MM Plains - Deathsquito Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Plains;
                  // Cap 2 with GroupSizeMax 1, so reaching the cap takes two separate groups of
                  // one.
                  e.MaxSpawned = 2;
                  // Interval 220 with chance 20, the same pair as the day Goblin and Hatchling
                  // entries.
                  e.SpawnInterval = 220;
                  e.SpawnChance = 20;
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
              });
            entries.Add(DeathsquitoDay);

            // Swamp — Wraith night
            var WraithSwampNight = SpawnEntry.Edit("Wraith", "Wraith")
              .With(e =>
              {
                  e.SpawnName = "MM Swamp - Wraith Night";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Swamp;
                  e.MaxSpawned = 1;
                  // Interval 850 with chance 7, the same interval as Stone Golem, which has chance
                  // 10.
                  e.SpawnInterval = 850;
                  e.SpawnChance = 7;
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
              });
            entries.Add(WraithSwampNight);

            // Mountain — StoneGolem
            var StoneGolem = SpawnEntry.Edit("StoneGolem", "StoneGolem")
              .With(e =>
              {
                  e.SpawnName = "MM Mountain - Stone Golem";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Mountain;
                  // Cap 1 for both day and night. Among the Mountain entries only this one and
                  // Troll hold a cap of 1.
                  e.MaxSpawned = 1;
                  e.SpawnInterval = 850;
                  e.SpawnChance = 10;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 1;
                  e.SpawnAtDay = true;
                  e.SpawnAtNight = true;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(StoneGolem);

            // Mountain — Hatchling (wyvern whelpling)
            var HatchlingDay = SpawnEntry.Edit("Hatchling", "Hatchling")
             .With(e =>
             {
                 e.SpawnName = "MM Mountain - Hatchling Day";
                 e.Enabled = true;
                 e.DevDisabled = false;
                 e.Biome = Heightmap.Biome.Mountain;
                 // Cap 2, groups of 1 to 2, interval 220, chance 20, day only.
                 e.MaxSpawned = 2;
                 e.SpawnInterval = 220;
                 e.SpawnChance = 20;
                 e.RequiredGlobalKey = null;
                 e.ClearRequiredEnvironments = true;
                 e.GroupSizeMin = 1;
                 e.GroupSizeMax = 2;
                 e.SpawnAtDay = true;
                 e.SpawnAtNight = false;
                 e.CanSpawnCloseToPlayer = false;
                 e.InsidePlayerBase = false;
                 e.HuntPlayer = false;
                 e.MaxLevel = 4;
                 e.MinLevel = 1;
             });
            entries.Add(HatchlingDay);

            // Mountain — Wolf night
            var WolfMountNight = SpawnEntry.Edit("Wolf", "Wolf")
                .MatchWhere(m =>
                {
                    // The two Wolf entries pass identical strings to Edit. This matcher sets
                    // SpawnAtDay false and the day entry's sets SpawnAtNight false, mirroring the
                    // Goblin pair.
                    m.Biome = Heightmap.Biome.Mountain;
                    m.SpawnAtDay = false;
                })
                .With(e =>
                {
                    e.SpawnName = "MM Mountain - Wolf Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mountain;
                    // The night Wolf values are higher than the day ones in every field shown. Cap
                    // is 3 against 2, groups up to 3 against 2, and chance 30 against 24. Its
                    // interval is shorter, 150 against 180.
                    e.MaxSpawned = 3;
                    e.SpawnInterval = 150;
                    e.SpawnChance = 30;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 3;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                });
            entries.Add(WolfMountNight);

            // Mountain — Wolf day
            var WolfMountDay = SpawnEntry.Edit("Wolf", "Wolf")
              .MatchWhere(m =>
              {
                  m.Biome = Heightmap.Biome.Mountain;
                  // Agrees with the With block below, which also sets SpawnAtNight false.
                  m.SpawnAtNight = false;
              })
              .With(e =>
              {
                  e.SpawnName = "MM Mountain - Wolf Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Mountain;
                  e.MaxSpawned = 2;
                  e.SpawnInterval = 180;
                  e.SpawnChance = 24;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 2;
                  e.SpawnAtDay = true;
                  e.SpawnAtNight = false;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(WolfMountDay);

            // Fire Flies
            var FireFlies = SpawnEntry.Edit("FireFlies", "FireFlies")
              .With(e =>
              {
                  // This is the only SpawnName here without the "MM " prefix.
                  e.SpawnName = "FireFlies";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  // ORs three Biome values into one mask. The single assignment carries all three
                  // bits, unlike every other entry, which sets one biome.
                  e.Biome = Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest | Heightmap.Biome.Mistlands;
                  // Cap 10 is the largest here and interval 20 the shortest, by a wide margin over
                  // the next values (cap 3, interval 140).
                  e.MaxSpawned = 10;
                  e.SpawnInterval = 20;
                  // SpawnDistance, GroupRadius, MinAltitude and MaxAltitude are set only in this
                  // entry. It sets no SpawnChance, group size or level fields, unlike every other
                  // entry.
                  e.SpawnDistance = 10;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupRadius = 3;
                  e.SpawnAtDay = false;
                  e.SpawnAtNight = true;
                  // Altitude range runs from 0 to 1000. No other entry writes an altitude bound.
                  e.MinAltitude = 0;
                  e.MaxAltitude = 1000;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
              });
            entries.Add(FireFlies);

            // Ashlands — Surtling day
            var SurtDay = SpawnEntry.Edit("Surtling", "Surtling")
              .With(e =>
              {
                  e.SpawnName = "MM Ashlands - Surtling Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.AshLands;
                  e.MaxSpawned = 2;
                  // Day Surtling uses interval 650 and chance 8, against 600 and 10 for the night
                  // entry. Both have cap 2 and groups of 1 to 2.
                  e.SpawnInterval = 650;
                  e.SpawnChance = 8;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 2;
                  e.SpawnAtDay = true;
                  e.SpawnAtNight = false;
                  e.InLava = true;
                  e.OutsideLava = false;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(SurtDay);

            // Ocean — Serpent
            var SerpentOcean = SpawnEntry.Edit("Serpent", "Serpent")
              .MatchWhere(m =>
              {
                  m.Biome = Heightmap.Biome.Ocean;
                  // As with the Shaman, the matcher sets SpawnAtDay false while the With block
                  // sets both day and night true.
                  m.SpawnAtDay = false;
              })
              .With(e =>
              {
                  e.SpawnName = "MM Ocean - Serpent Base";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Ocean;
                  e.MaxSpawned = 1;
                  // Interval 1800 is the longest here. Chance 4 ties with Unbjorn for the lowest.
                  e.SpawnInterval = 1800;
                  e.SpawnChance = 4;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 1;
                  e.SpawnAtDay = true;
                  e.SpawnAtNight = true;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(SerpentOcean);

            // Swamp — Abomination day
            var AbominationDaySwamp = SpawnEntry.Edit("Abomination", "Abomination")
              .With(e =>
              {
                  e.SpawnName = "MM Swamp - Abomination Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Swamp;
                  e.MaxSpawned = 1;
                  // Interval 1400 with chance 6, the same interval as Unbjorn but on the day flag.
                  e.SpawnInterval = 1400;
                  e.SpawnChance = 6;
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
              });
            entries.Add(AbominationDaySwamp);

            // Mistlands — Seeker day
            var SeekerDayMist = SpawnEntry.Edit("Seeker", "Seeker")
              .MatchWhere(m =>
              {
                  m.Biome = Heightmap.Biome.Mistlands;
                  // Matches the With block's SpawnAtNight false. Biome Mistlands is also written
                  // in both callbacks.
                  m.SpawnAtNight = false;
              })
              .With(e =>
              {
                  e.SpawnName = "MM Mistlands - Seeker Day";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Mistlands;
                  e.MaxSpawned = 2;
                  e.SpawnInterval = 220;
                  // Interval 220 with chance 24. This is the Hatchling pairing except for the
                  // higher chance.
                  e.SpawnChance = 24;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 2;
                  e.SpawnAtDay = true;
                  e.SpawnAtNight = false;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            entries.Add(SeekerDayMist);

            // Mistlands — Dverger any time
            var DvergerMist = SpawnEntry.Edit("Dverger", "Dverger")
              .With(e =>
              {
                  e.SpawnName = "MM Mistlands - Dverger";
                  e.Enabled = true;
                  e.DevDisabled = false;
                  e.Biome = Heightmap.Biome.Mistlands;
                  e.MaxSpawned = 1;
                  // Interval 600 with chance 7 and a cap of 1, on both day and night.
                  e.SpawnInterval = 600;
                  e.SpawnChance = 7;
                  e.RequiredGlobalKey = null;
                  e.ClearRequiredEnvironments = true;
                  e.GroupSizeMin = 1;
                  e.GroupSizeMax = 1;
                  e.SpawnAtDay = true;
                  e.SpawnAtNight = true;
                  e.CanSpawnCloseToPlayer = false;
                  e.InsidePlayerBase = false;
                  e.HuntPlayer = false;
                  e.MaxLevel = 4;
                  e.MinLevel = 1;
              });
            // This is the last Add, so Dverger ends the list. The position of each edit in entries
            // follows the order of the code above.
            entries.Add(DvergerMist);
        }
    }
}
