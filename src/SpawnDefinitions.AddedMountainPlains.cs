/*
 * Appends twenty-eight spawn entries to a list the caller passes in. Twenty-two are for
 * Biome.Mountain and six for Biome.Plains. Each entry comes from a SpawnEntry.Add call with three
 * strings, and a With lambda then sets every field in place. The method reads no other state and
 * returns nothing; its only effect is the new entries, added in source order after whatever the
 * list already holds. Several entries share their first string (Wolf, Ulv and FrostDrake_bal
 * appear three times each), but every SpawnName set here is distinct. Later Mountain entries are
 * gated on global keys and use a higher level range.
 */
using System.Collections.Generic;
using static Heightmap;

namespace SolriTia
{
    public static partial class SpawnDefinitions
    {
        /// <summary>
        /// Adds with List.Add and never checks for names already present, so a second call adds a
        /// second copy of every entry, and a null list throws NullReferenceException on the first
        /// Add. Every lambda sets the same values for Enabled, DevDisabled,
        /// ClearRequiredEnvironments, GroupSizeMin, CanSpawnCloseToPlayer, InsidePlayerBase,
        /// HuntPlayer and WarnIfTemplateMissing. A change meant for all entries has to be repeated
        /// in each lambda.
        /// </summary>
        private static void AddGoldenMasterAdditions3(List<SpawnEntry> entries)
        {
            // Day-only Mountain entry with no global key: SpawnAtDay is true, SpawnAtNight is
            // false, and GroupSizeMin and GroupSizeMax are both 1, so each group holds one
            // creature.
            entries.Add(SpawnEntry.Add("BlobFrost", "Blob", "MM Swamp - Blob Day").With(e =>
            {
                e.SpawnName = "MM Mountain - Frost Blob Day";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 450f;
                e.SpawnChance = 12f;
                // RequiredGlobalKey is assigned null outright rather than left alone, so any value
                // the entry held before the lambda ran is replaced. The level range 1 to 4 set
                // here is the one used by most entries in this method.
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = false; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // The only entry in the method gated on "killedStoneGolem"; every other key used here
            // is either null or "defeated_dragon". MaxSpawned and GroupSizeMax are both 2. Its
            // second and third arguments match those of the two Habrok entries at the end.
            entries.Add(SpawnEntry.Add("CrabStone_bal", "Boar", "MM Meadows - Boar Base").With(e =>
            {
                e.SpawnName = "MM Mountain - Stone Crab Day";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 2;
                e.SpawnInterval = 550f;
                e.SpawnChance = 10f;
                e.RequiredGlobalKey = "killedStoneGolem"; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 2; e.SpawnAtDay = true; e.SpawnAtNight = false; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Night-only wolf entry with no key. Its SpawnInterval of 250 is the smallest in the
            // method, and its SpawnChance of 15 is second only to the fox entry's 18. GroupSizeMax
            // is 2 while MaxSpawned is 1.
            entries.Add(SpawnEntry.Add("Wolf", "Wolf", "MM Mountain - Wolf Day").With(e =>
            {
                e.SpawnName = "MM Mountain - Wolf Night Pressure";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 250f;
                e.SpawnChance = 15f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 2; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Undead wolf at night. It passes "Wolf" as its second argument, while the later Moder
            // undead wolf entry passes "WolfUndead_bal". Against the plain wolf night entry above,
            // it has a longer interval (550 against 250), a lower chance (9 against 15) and a
            // higher MaxSpawned (2 against 1).
            entries.Add(SpawnEntry.Add("WolfUndead_bal", "Wolf", "MM Mountain - Wolf Day").With(e =>
            {
                // This SpawnName string is repeated literally as the third argument of the Moder
                // undead wolf entry, so renaming it here leaves that argument unchanged.
                e.SpawnName = "MM Mountain - Undead Wolf Night";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 2;
                e.SpawnInterval = 550f;
                e.SpawnChance = 9f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 2; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Ulv at night, with "Wolf" as its second argument; the two later Ulv entries pass
            // "Ulv" for both their first and second arguments. MaxSpawned and GroupSizeMax are
            // both 2, with interval 300 and chance 12.
            entries.Add(SpawnEntry.Add("Ulv", "Wolf", "MM Mountain - Wolf Day").With(e =>
            {
                // The Ulv snowstorm and Ulv Moder entries both pass this same string as their
                // third argument.
                e.SpawnName = "MM Mountain - Ulv Night";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 2;
                e.SpawnInterval = 300f;
                e.SpawnChance = 12f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 2; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Night-only hatchling, one per group, with interval 300 and chance 15. It takes the
            // same three arguments as the Hatchling Moder entry.
            entries.Add(SpawnEntry.Add("Hatchling", "Hatchling", "MM Mountain - Hatchling Day").With(e =>
            {
                e.SpawnName = "MM Mountain - Hatchling Night";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 300f;
                e.SpawnChance = 15f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // First of three FrostDrake_bal entries, all built with the same three arguments, so
            // only their lambdas tell them apart. This one is night-only with interval 650 and
            // chance 8.
            entries.Add(SpawnEntry.Add("FrostDrake_bal", "FrostDrake_bal", "MM Mountain - Frost Drake Day").With(e =>
            {
                e.SpawnName = "MM Mountain - Frost Drake Night";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 650f;
                e.SpawnChance = 8f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Fenring cultist at night, passing "Fenring" as its second argument. The Moder
            // cultist entry instead passes "Fenring_Cultist", and its third argument repeats the
            // SpawnName set just below.
            entries.Add(SpawnEntry.Add("Fenring_Cultist", "Fenring", "MM Mountain - Fenring Night").With(e =>
            {
                e.SpawnName = "MM Mountain - Fenring Cultist Night";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 550f;
                e.SpawnChance = 8f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Fenring brute at night. With interval 1500 and chance 4, it has the longest interval
            // and lowest chance of any entry before the Moder block. The Moder brute entry repeats
            // this SpawnName as its third argument.
            entries.Add(SpawnEntry.Add("Fenring_Brute_bal", "Fenring", "MM Mountain - Fenring Night").With(e =>
            {
                e.SpawnName = "MM Mountain - Fenring Brute Night";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1500f;
                e.SpawnChance = 4f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // The third argument carries a Swamp label, but the lambda sets Biome to Mountain; the
            // Moder skeleton entry reuses all three arguments. MaxSpawned 3 and GroupSizeMax 3 are
            // the largest values in the method.
            entries.Add(SpawnEntry.Add("SkeletonElite_bal", "SkeletonElite_bal", "MM Swamp - Skeleton Elite after Bonemass").With(e =>
            {
                e.SpawnName = "MM Mountain - Skeleton Elite Patrol Night";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 3;
                e.SpawnInterval = 700f;
                e.SpawnChance = 7f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 3; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // First of three entries that set RequiredEnvironments to "SnowStorm" and
            // "Twilight_SnowStorm". This entry and the wolf entry that follows set both SpawnAtDay
            // and SpawnAtNight to true, so of the fields set here, only the environment list
            // separates them from their day or night counterparts.
            entries.Add(SpawnEntry.Add("FrostDrake_bal", "FrostDrake_bal", "MM Mountain - Frost Drake Day").With(e =>
            {
                e.SpawnName = "MM Mountain - Frost Drake SnowStorm";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 450f;
                e.SpawnChance = 12f;
                // Within this one statement line, ClearRequiredEnvironments is set before
                // RequiredEnvironments. new[] builds a fresh array each time the lambda runs, so
                // no two entries share the same array instance.
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.RequiredEnvironments = new[] { "SnowStorm", "Twilight_SnowStorm" }; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Snowstorm wolf: one per group, interval 300, chance 12. It has the same three
            // arguments as the night pressure and Moder wolf entries.
            entries.Add(SpawnEntry.Add("Wolf", "Wolf", "MM Mountain - Wolf Day").With(e =>
            {
                e.SpawnName = "MM Mountain - Wolf SnowStorm";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 300f;
                e.SpawnChance = 12f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.RequiredEnvironments = new[] { "SnowStorm", "Twilight_SnowStorm" }; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Snowstorm Ulv: unlike the other two snowstorm entries, it stays night-only
            // (SpawnAtDay false). It has interval 550 and chance 7.
            entries.Add(SpawnEntry.Add("Ulv", "Ulv", "MM Mountain - Ulv Night").With(e =>
            {
                e.SpawnName = "MM Mountain - Ulv SnowStorm Night";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 550f;
                e.SpawnChance = 7f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.RequiredEnvironments = new[] { "SnowStorm", "Twilight_SnowStorm" }; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // First of nine entries gated on "defeated_dragon". Each of them has MaxSpawned 1,
            // group size 1 to 1, MinLevel 2 and MaxLevel 5, and they are the only entries here
            // with MinLevel above 1.
            entries.Add(SpawnEntry.Add("Wolf", "Wolf", "MM Mountain - Wolf Day").With(e =>
            {
                e.SpawnName = "MM Mountain - Wolf Moder";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 400f;
                e.SpawnChance = 10f;
                // Compared with the ungated wolf entries, both level bounds move up by one, from 1
                // to 4 to 2 to 5, so the lowest level drops out and level 5 becomes possible.
                e.RequiredGlobalKey = "defeated_dragon"; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 5; e.MinLevel = 2; e.WarnIfTemplateMissing = true;
            }));
            // Ulv Moder is night-only with interval 600 and chance 7. Its third argument equals
            // the SpawnName of the Ulv night entry above.
            entries.Add(SpawnEntry.Add("Ulv", "Ulv", "MM Mountain - Ulv Night").With(e =>
            {
                e.SpawnName = "MM Mountain - Ulv Moder";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 600f;
                e.SpawnChance = 7f;
                e.RequiredGlobalKey = "defeated_dragon"; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 5; e.MinLevel = 2; e.WarnIfTemplateMissing = true;
            }));
            // Hatchling Moder allows both day and night, with interval 450 and chance 9. The
            // earlier hatchling entry was night-only.
            entries.Add(SpawnEntry.Add("Hatchling", "Hatchling", "MM Mountain - Hatchling Day").With(e =>
            {
                e.SpawnName = "MM Mountain - Hatchling Moder";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 450f;
                e.SpawnChance = 9f;
                e.RequiredGlobalKey = "defeated_dragon"; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 5; e.MinLevel = 2; e.WarnIfTemplateMissing = true;
            }));
            // Third FrostDrake_bal entry. It allows both day and night, with the same interval of
            // 650 as the night drake but a chance lowered from 8 to 6.
            entries.Add(SpawnEntry.Add("FrostDrake_bal", "FrostDrake_bal", "MM Mountain - Frost Drake Day").With(e =>
            {
                e.SpawnName = "MM Mountain - Frost Drake Moder";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 650f;
                e.SpawnChance = 6f;
                e.RequiredGlobalKey = "defeated_dragon"; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 5; e.MinLevel = 2; e.WarnIfTemplateMissing = true;
            }));
            // Fenring Moder passes "Fenring" for both its first and second arguments. Its third
            // argument does not equal any SpawnName set in this method.
            entries.Add(SpawnEntry.Add("Fenring", "Fenring", "MM Mountain - Fenring Night").With(e =>
            {
                e.SpawnName = "MM Mountain - Fenring Moder";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 600f;
                e.SpawnChance = 7f;
                e.RequiredGlobalKey = "defeated_dragon"; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 5; e.MinLevel = 2; e.WarnIfTemplateMissing = true;
            }));
            // Its third argument equals the cultist night SpawnName. Interval 850 and chance 4
            // compare with 550 and 8 for the ungated cultist.
            entries.Add(SpawnEntry.Add("Fenring_Cultist", "Fenring_Cultist", "MM Mountain - Fenring Cultist Night").With(e =>
            {
                e.SpawnName = "MM Mountain - Fenring Cultist Moder";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 850f;
                e.SpawnChance = 4f;
                e.RequiredGlobalKey = "defeated_dragon"; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 5; e.MinLevel = 2; e.WarnIfTemplateMissing = true;
            }));
            // Fenring brute Moder has the longest interval (1800) and the lowest chance (2) of the
            // Mountain entries. The Lox calf entry shares the 1800 interval, and only the fox
            // cub's 1900 is longer.
            entries.Add(SpawnEntry.Add("Fenring_Brute_bal", "Fenring_Brute_bal", "MM Mountain - Fenring Brute Night").With(e =>
            {
                e.SpawnName = "MM Mountain - Fenring Brute Moder";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1800f;
                e.SpawnChance = 2f;
                e.RequiredGlobalKey = "defeated_dragon"; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 5; e.MinLevel = 2; e.WarnIfTemplateMissing = true;
            }));
            // Undead wolf Moder: interval 900 and chance 4. It passes "WolfUndead_bal" for both
            // its first and second arguments.
            entries.Add(SpawnEntry.Add("WolfUndead_bal", "WolfUndead_bal", "MM Mountain - Undead Wolf Night").With(e =>
            {
                e.SpawnName = "MM Mountain - Undead Wolf Moder";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 900f;
                e.SpawnChance = 4f;
                e.RequiredGlobalKey = "defeated_dragon"; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 5; e.MinLevel = 2; e.WarnIfTemplateMissing = true;
            }));
            // Skeleton Elite Moder: the same three arguments as the patrol entry, but MaxSpawned
            // drops from 3 to 1 and group size from up to 3 to exactly 1, with interval 1100 and
            // chance 3.
            entries.Add(SpawnEntry.Add("SkeletonElite_bal", "SkeletonElite_bal", "MM Swamp - Skeleton Elite after Bonemass").With(e =>
            {
                e.SpawnName = "MM Mountain - Skeleton Elite Moder";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Mountain;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1100f;
                e.SpawnChance = 3f;
                e.RequiredGlobalKey = "defeated_dragon"; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = false; e.SpawnAtNight = true; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 5; e.MinLevel = 2; e.WarnIfTemplateMissing = true;
            }));
            // First of six Plains entries. Each of them is day-only with no global key, and each
            // has GroupSizeMax 1.
            entries.Add(SpawnEntry.Add("GoblinShaman", "Goblin", "MM Plains - Fuling Day").With(e =>
            {
                e.SpawnName = "MM Plains - Fuling Shaman Day";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 600f;
                e.SpawnChance = 7f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = false; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Lox calf: MinLevel and MaxLevel are both 1, so every spawn from this entry is fixed
            // at level 1. It has interval 1800 and chance 4.
            entries.Add(SpawnEntry.Add("Lox_Calf", "Lox", "MM Plains - Lox Day").With(e =>
            {
                e.SpawnName = "MM Plains - Lox Calf Day";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1800f;
                e.SpawnChance = 4f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = false; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 1; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Although it is a Plains entry, its second and third arguments are the Mountain wolf
            // strings used by the wolf entries above. Its chance of 18 is the highest in the
            // method, and it has MaxSpawned 2 with GroupSizeMax 1.
            entries.Add(SpawnEntry.Add("Fox_bal", "Wolf", "MM Mountain - Wolf Day").With(e =>
            {
                e.SpawnName = "MM Plains - Fox Day";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Plains;
                e.MaxSpawned = 2;
                e.SpawnInterval = 350f;
                e.SpawnChance = 18f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = false; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Fox cub: its interval of 1900 is the longest in the method, it has chance 4, and its
            // level is fixed at 1 like the Lox calf.
            entries.Add(SpawnEntry.Add("Fox_cub_bal", "Wolf", "MM Mountain - Wolf Day").With(e =>
            {
                e.SpawnName = "MM Plains - Fox Cub Day";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1900f;
                e.SpawnChance = 4f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = false; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 1; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // Habrok takes the same Meadows boar arguments as the stone crab entry, with interval
            // 650, chance 8 and levels 1 to 4.
            entries.Add(SpawnEntry.Add("Habrok_bal", "Boar", "MM Meadows - Boar Base").With(e =>
            {
                e.SpawnName = "MM Plains - Habrok Day";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 650f;
                e.SpawnChance = 8f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = false; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 4; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
            // HabrokBirb is the only entry with MaxLevel 3, giving levels 1 to 3. It has interval
            // 900 and chance 6.
            entries.Add(SpawnEntry.Add("HabrokBirb_bal", "Boar", "MM Meadows - Boar Base").With(e =>
            {
                e.SpawnName = "MM Plains - Habrok Birb Day";
                e.Enabled = true; e.DevDisabled = false;
                e.Biome = Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 900f;
                e.SpawnChance = 6f;
                e.RequiredGlobalKey = null; e.ClearRequiredEnvironments = true; e.GroupSizeMin = 1; e.GroupSizeMax = 1; e.SpawnAtDay = true; e.SpawnAtNight = false; e.CanSpawnCloseToPlayer = false; e.InsidePlayerBase = false; e.HuntPlayer = false; e.MaxLevel = 3; e.MinLevel = 1; e.WarnIfTemplateMissing = true;
            }));
        }
    }
}
