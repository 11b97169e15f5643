/*
 * Adds twenty-eight spawn rules to a list the caller supplies: twenty-three for
 * Heightmap.Biome.Plains, then five for Heightmap.Biome.Ocean. Each rule follows the same steps:
 * SpawnEntry.Add takes three names, a With lambda assigns the rule's fields, and entries.Add
 * appends it, so the list order matches the source order. In five places a later call passes, as
 * its third name, a SpawnName that an earlier rule in this method assigned, which ties those pairs
 * together by exact string. Nineteen rules are night only, one allows day and night, and several
 * are limited by a defeated_* global key or a RequiredEnvironments list.
 */
using System.Collections.Generic;

namespace SolriTia
{
    public static partial class SpawnDefinitions
    {
        /// <summary>
        /// The method only calls entries.Add, so it never reads, removes or reorders what the
        /// caller already put in the list, and those items stay ahead of these rules. A null list
        /// throws at the first entries.Add, after SpawnEntry.Add has already run once. In every
        /// rule here GroupSizeMax equals MaxSpawned, and CanSpawnCloseToPlayer, InsidePlayerBase
        /// and HuntPlayer are all false.
        /// </summary>
        private static void AddGoldenMasterAdditions4(List<SpawnEntry> entries)
        {
            // The first name passed is Hen, but the second and third are a boar name and a Meadows
            // SpawnName; the lambda then sets Biome to Plains. MinLevel and MaxLevel are both 1,
            // so this is the only rule in the method whose level range is a single value.
            var henDayPlains = SpawnEntry.Add("Hen", "Boar", "MM Meadows - Boar Base").With((e) =>
            {
                // Every SpawnName in this method is distinct. Five of them are reused word for
                // word as third arguments further down, and the giant snake night name is reused
                // twice.
                e.SpawnName = "MM Plains - Hen Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 2;
                e.SpawnInterval = 900.0f;
                e.SpawnChance = 10.0f;
                // RequiredGlobalKey is assigned null here rather than left untouched, so any key
                // already on the entry returned by SpawnEntry.Add is replaced. Keyed rules further
                // down assign a defeated_* string in the same spot instead.
                e.RequiredGlobalKey = null;
                // ClearRequiredEnvironments is true in every rule of this method, including the
                // ones that then assign their own RequiredEnvironments array.
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 2;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 1;
                e.MinLevel = 1;
                // WarnIfTemplateMissing is true for all twenty-eight rules, so none of them opts
                // out.
                e.WarnIfTemplateMissing = true;
            });
            // Because each append follows its With call directly, the hen rule is the first item
            // this method adds and stormdrakeWeatherOcean is the last.
            entries.Add(henDayPlains);

            // The biome is Plains, yet this lambda sets an ocean depth window of 5 to 40, which is
            // 35 wide. Its SpawnName is the third argument of seaCrabDayOcean, which moves the
            // rule to Ocean and widens the upper bound to 60.
            var seaCrabOffshorePlains = SpawnEntry.Add("CrabSea_bal", "Neck", "MM Meadows - Neck Base").With((e) =>
            {
                e.SpawnName = "MM Plains - Sea Crab Offshore Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 2;
                e.SpawnInterval = 600.0f;
                e.SpawnChance = 10.0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 2;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 5;
                e.MaxOceanDepth = 40;
                e.HuntPlayer = false;
                // Levels here run from 1 to 4. That range is shared by every ungated Plains rule
                // except the hen rule, whose range is 1 to 1.
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(seaCrabOffshorePlains);

            // The first two names are the same and the third is a day rule's SpawnName. The lambda
            // makes this rule night only by setting SpawnAtDay false and SpawnAtNight true.
            var deathsquitoNightPlains = SpawnEntry.Add("Deathsquito", "Deathsquito", "MM Plains - Deathsquito Day").With((e) =>
            {
                e.SpawnName = "MM Plains - Deathsquito Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                // Apart from SpawnName, SpawnInterval and SpawnChance, every value this lambda
                // assigns is repeated exactly in the primalDeathsquitoNightPlains lambda,
                // including the count fields, all 1.
                e.MaxSpawned = 1;
                e.SpawnInterval = 350.0f;
                e.SpawnChance = 10.0f;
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
            entries.Add(deathsquitoNightPlains);

            // This copies the same day template as deathsquitoNightPlains but spawns Deathsquito_bal. Its
            // interval is longer, 650 against 350, and its chance is lower, 7 against 10. So it is
            // the rarer of the two night rules.
            var primalDeathsquitoNightPlains = SpawnEntry.Add("Deathsquito_bal", "Deathsquito", "MM Plains - Deathsquito Day").With((e) =>
            {
                e.SpawnName = "MM Plains - Primal Deathsquito Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 650.0f;
                e.SpawnChance = 7.0f;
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
            entries.Add(primalDeathsquitoNightPlains);

            // GiantSnake_bal starts from a Mountain wolf rule name. The SpawnName set on the next
            // line is the third argument of both giantSnakeYagluth and giantSnakeThunderStorm, so
            // one edit to it affects two later rules.
            var giantSnakeNightPlains = SpawnEntry.Add("GiantSnake_bal", "Wolf", "MM Mountain - Wolf Day").With((e) =>
            {
                e.SpawnName = "MM Plains - Giant Snake Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                // With an interval of 750 and a chance of 7, this rule is sparser than the undead
                // boar rule that follows. That rule uses 400 and 14, doubling the chance at about
                // 0.53 times the interval.
                e.SpawnInterval = 750.0f;
                e.SpawnChance = 7.0f;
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
            entries.Add(giantSnakeNightPlains);

            // Like giantSnakeNightPlains, this builds from the Mountain wolf template. The group size of
            // 1 to 2 and MaxSpawned 2 here let up to two undead boars be present.
            var undeadBoarNightPlains = SpawnEntry.Add("BoarUndead_bal", "Wolf", "MM Mountain - Wolf Day").With((e) =>
            {
                e.SpawnName = "MM Plains - Undead Boar Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 2;
                e.SpawnInterval = 400.0f;
                e.SpawnChance = 14.0f;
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
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(undeadBoarNightPlains);

            // Here the first two names are both WolfUndead_bal and the third is a Mountain night
            // SpawnName. Among ungated Plains night rules without a weather list, only
            // acidBlobNightPlains, at 850 and 5, is sparser than this rule at 800 and 5.
            var undeadWolfNightPlains = SpawnEntry.Add("WolfUndead_bal", "WolfUndead_bal", "MM Mountain - Undead Wolf Night").With((e) =>
            {
                e.SpawnName = "MM Plains - Undead Wolf Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 800.0f;
                e.SpawnChance = 5.0f;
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
            entries.Add(undeadWolfNightPlains);

            // BlobTar starts from a Swamp day blob rule name. Among the Plains rules here, this
            // one has the highest SpawnChance at 15 and ties with deathsquitoNightPlains for the
            // shortest SpawnInterval at 350. growthYagluth reuses its SpawnName as a third
            // argument.
            var growthNightPlains = SpawnEntry.Add("BlobTar", "Blob", "MM Swamp - Blob Day").With((e) =>
            {
                e.SpawnName = "MM Plains - Growth Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 2;
                e.SpawnInterval = 350.0f;
                e.SpawnChance = 15.0f;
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
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(growthNightPlains);

            // The first two names match, and the third is a Swamp night SpawnName, not one set in
            // this method. No later rule reuses this SpawnName.
            var acidBlobNightPlains = SpawnEntry.Add("BlobAcid_bal", "BlobAcid_bal", "MM Swamp - Blob Acid Night").With((e) =>
            {
                e.SpawnName = "MM Plains - Acid Blob Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 850.0f;
                e.SpawnChance = 5.0f;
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
            entries.Add(acidBlobNightPlains);

            // This is the only rule keyed on defeated_dragon. Its levels move from 1 to 4 up to 2
            // to 5, as in every rule keyed on defeated_goblinking or defeated_queen. The
            // defeated_gdking Ocean rules keep a minimum level of 1.
            var undeadHatchlingModerPlains = SpawnEntry.Add("HatchlingUndead_bal", "HatchlingUndead_bal", "MM Swamp - Undead Hatchling after Moder").With((e) =>
            {
                e.SpawnName = "MM Plains - Undead Hatchling after Moder";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 900.0f;
                e.SpawnChance = 6.0f;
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
            entries.Add(undeadHatchlingModerPlains);

            // This rule and goblinSkeletonMistEvent both pass the Swamp skeleton SpawnName as
            // their third argument, not this rule's own name. So the mist rule does not depend on
            // this entry, and renaming it leaves that rule alone.
            var goblinSkeletonYagluthPlains = SpawnEntry.Add("goblin_skeleton_bal", "goblin_skeleton_bal", "MM Swamp - Goblin Skeleton after Yagluth").With((e) =>
            {
                e.SpawnName = "MM Plains - Goblin Skeleton after Yagluth";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                // With MaxSpawned 2 and a group of 1 to 2, this is the only defeated_goblinking
                // rule whose counts go above 1.
                e.MaxSpawned = 2;
                e.SpawnInterval = 550.0f;
                e.SpawnChance = 10.0f;
                e.RequiredGlobalKey = "defeated_goblinking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 2;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(goblinSkeletonYagluthPlains);

            // This rule and yagluthGhostMistEvent share the same Swamp third argument, so neither
            // links to the other. At 1200 it has the longest SpawnInterval on the Plains, and at 4
            // its chance ties giantSnakeYagluth; only primalDeathsquitoQueen, at 3, is lower.
            var yagluthGhostPlains = SpawnEntry.Add("GhostYagluth_bal", "GhostYagluth_bal", "MM Swamp - Yagluth Ghost after Yagluth").With((e) =>
            {
                e.SpawnName = "MM Plains - Yagluth Ghost after Yagluth";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1200.0f;
                e.SpawnChance = 4.0f;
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
            entries.Add(yagluthGhostPlains);

            // This rule and the three after it are the only day-only rules keyed on
            // defeated_goblinking. Each passes the same name twice, plus a Plains day SpawnName
            // that no rule in this method assigns.
            var fulingShamanYagluth = SpawnEntry.Add("GoblinShaman", "GoblinShaman", "MM Plains - Fuling Shaman Day").With((e) =>
            {
                e.SpawnName = "MM Plains - Fuling Shaman Yagluth";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                // The shaman uses an interval of 700 and a chance of 6. The berserker next uses
                // 800 and 5, so the shaman has the shorter interval and the higher chance of the
                // pair.
                e.SpawnInterval = 700.0f;
                e.SpawnChance = 6.0f;
                e.RequiredGlobalKey = "defeated_goblinking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(fulingShamanYagluth);

            var fulingBerserkerYagluth = SpawnEntry.Add("GoblinBrute", "GoblinBrute", "MM Plains - Fuling Berserker Day").With((e) =>
            {
                e.SpawnName = "MM Plains - Fuling Berserker Yagluth";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 800.0f;
                e.SpawnChance = 5.0f;
                e.RequiredGlobalKey = "defeated_goblinking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(fulingBerserkerYagluth);

            // The same first two names and template as deathsquitoNightPlains. This one is distinguished by
            // the key gate and by being day only. The SpawnName values must stay distinct.
            var deathsquitoYagluth = SpawnEntry.Add("Deathsquito", "Deathsquito", "MM Plains - Deathsquito Day").With((e) =>
            {
                e.SpawnName = "MM Plains - Deathsquito Yagluth";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 550.0f;
                e.SpawnChance = 8.0f;
                e.RequiredGlobalKey = "defeated_goblinking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(deathsquitoYagluth);

            // Lox uses an interval of 650 and a chance of 7, the most frequent of the four keyed
            // day rules. The others use 700 and 6, 800 and 5, and 550 and 8; the last has a
            // shorter interval but a chance only one point higher.
            var loxYagluth = SpawnEntry.Add("Lox", "Lox", "MM Plains - Lox Day").With((e) =>
            {
                e.SpawnName = "MM Plains - Lox Yagluth";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 650.0f;
                e.SpawnChance = 7.0f;
                e.RequiredGlobalKey = "defeated_goblinking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(loxYagluth);

            // The template is the SpawnName set at growthNightPlains earlier in this method. The
            // first argument is BlobTar, the same as that rule, so only the timing, key and level
            // fields differ.
            var growthYagluth = SpawnEntry.Add("BlobTar", "BlobTar", "MM Plains - Growth Night").With((e) =>
            {
                e.SpawnName = "MM Plains - Growth Yagluth";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                // MaxSpawned drops from 2 in growthNightPlains to 1 here, and the group from 1 to
                // 2 down to 1 to 1. The interval rises from 350 to 750 and the chance falls from
                // 15 to 5.
                e.MaxSpawned = 1;
                e.SpawnInterval = 750.0f;
                e.SpawnChance = 5.0f;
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
            entries.Add(growthYagluth);

            // The template name here is the SpawnName given at giantSnakeNightPlains earlier in this
            // method, not a stock rule. Renaming that SpawnName, or moving giantSnakeNightPlains below
            // this point, leaves this rule without its template. Per WarnIfTemplateMissing, a
            // warning is then expected.
            var giantSnakeYagluth = SpawnEntry.Add("GiantSnake_bal", "GiantSnake_bal", "MM Plains - Giant Snake Night").With((e) =>
            {
                e.SpawnName = "MM Plains - Giant Snake Yagluth";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                // Compared with giantSnakeNightPlains, the interval rises from 750 to 1000 and the
                // chance falls from 7 to 4. The key and the 2 to 5 level range are added on top of
                // that.
                e.SpawnInterval = 1000.0f;
                e.SpawnChance = 4.0f;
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
            entries.Add(giantSnakeYagluth);

            // The template is the SpawnName set at primalDeathsquitoNightPlains. That rule itself copies "MM
            // Plains - Deathsquito Day", so this is a copy of a copy.
            var primalDeathsquitoQueen = SpawnEntry.Add("Deathsquito_bal", "Deathsquito_bal", "MM Plains - Primal Deathsquito Night").With((e) =>
            {
                // defeated_queen appears only in this rule. At 3, its SpawnChance is the lowest of
                // all Plains rules in this method.
                e.SpawnName = "MM Plains - Primal Deathsquito Queen";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1000.0f;
                e.SpawnChance = 3.0f;
                e.RequiredGlobalKey = "defeated_queen";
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
            entries.Add(primalDeathsquitoQueen);

            // The template is the SpawnName set at undeadBoarNightPlains earlier in this method. Keep
            // that name and order in step with this entry.
            var undeadBoarMistEvent = SpawnEntry.Add("BoarUndead_bal", "BoarUndead_bal", "MM Plains - Undead Boar Night").With((e) =>
            {
                // This is the only mist rule with no global key, and it keeps levels 1 to 4. The
                // skeleton and ghost mist rules both require defeated_goblinking and use 2 to 5.
                e.SpawnName = "MM Plains - Undead Boar Mist Event";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 550.0f;
                e.SpawnChance = 8.0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                // This environment list is shared word for word by goblinSkeletonMistEvent and
                // yagluthGhostMistEvent. Changing one does not change the others.
                e.RequiredEnvironments = new[] { "Misty", "Darklands_dark", "DeepForest Mist" };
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
            entries.Add(undeadBoarMistEvent);

            var goblinSkeletonMistEvent = SpawnEntry.Add("goblin_skeleton_bal", "goblin_skeleton_bal", "MM Swamp - Goblin Skeleton after Yagluth").With((e) =>
            {
                // This rule passes the same third argument as goblinSkeletonYagluthPlains but adds
                // the mist list. It also drops MaxSpawned and the group to 1, and the chance from
                // 10 to 7 at a longer interval of 650.
                e.SpawnName = "MM Plains - Goblin Skeleton Mist Event";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 650.0f;
                e.SpawnChance = 7.0f;
                e.RequiredGlobalKey = "defeated_goblinking";
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = new[] { "Misty", "Darklands_dark", "DeepForest Mist" };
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
            entries.Add(goblinSkeletonMistEvent);

            var yagluthGhostMistEvent = SpawnEntry.Add("GhostYagluth_bal", "GhostYagluth_bal", "MM Swamp - Yagluth Ghost after Yagluth").With((e) =>
            {
                // Enabled false with DevDisabled true occurs only in this rule. It is still built
                // and appended, so it keeps its place in the list, and code reading entries sees
                // it alongside the enabled rules.
                e.SpawnName = "MM Plains - Yagluth Ghost Mist Event";
                e.Enabled = false;
                e.DevDisabled = true;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 900.0f;
                e.SpawnChance = 5.0f;
                e.RequiredGlobalKey = "defeated_goblinking";
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = new[] { "Misty", "Darklands_dark", "DeepForest Mist" };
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
            entries.Add(yagluthGhostMistEvent);

            // This is a second copy of the rule built at giantSnakeNightPlains, so it depends on that
            // SpawnName and its earlier position in the same way. Day and night flags are set
            // again here, so nothing is inherited on that front.
            var giantSnakeThunderStorm = SpawnEntry.Add("GiantSnake_bal", "GiantSnake_bal", "MM Plains - Giant Snake Night").With((e) =>
            {
                // RequiredEnvironments holds only ThunderStorm, and there is no key. The interval
                // of 550 and chance of 8 compare with 750 and 7 for giantSnakeNightPlains, whose
                // SpawnName this call passes.
                e.SpawnName = "MM Plains - Giant Snake ThunderStorm";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Plains;
                e.MaxSpawned = 1;
                e.SpawnInterval = 550.0f;
                e.SpawnChance = 8.0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = new[] { "ThunderStorm" };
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
            entries.Add(giantSnakeThunderStorm);

            // From here to the end, every rule sets Biome to Ocean. Shark_bal uses a Serpent name
            // for its second argument and an Ocean SpawnName for its third. MaxLevel 2 gives it a
            // range of 1 to 2, the narrowest of any rule that goes past level 1.
            var sharkDayOcean = SpawnEntry.Add("Shark_bal", "Serpent", "MM Ocean - Serpent Base").With((e) =>
            {
                e.SpawnName = "MM Ocean - Shark Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Ocean;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1500.0f;
                e.SpawnChance = 5.0f;
                // defeated_gdking gates three rules, all Ocean: this one, seaCrabDayOcean and
                // stormdrakeWeatherOcean.
                e.RequiredGlobalKey = "defeated_gdking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 2;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(sharkDayOcean);

            // The template is the SpawnName set at seaCrabOffshorePlains earlier in this method. That
            // makes this Ocean rule depend on a Plains rule. Renaming either name breaks the link.
            var seaCrabDayOcean = SpawnEntry.Add("CrabSea_bal", "CrabSea_bal", "MM Plains - Sea Crab Offshore Day").With((e) =>
            {
                e.SpawnName = "MM Ocean - Sea Crab Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Ocean;
                e.MaxSpawned = 2;
                e.SpawnInterval = 600.0f;
                // The chance rises from 10 on the Plains crab to 12 here, while the interval stays
                // at 600 and the counts stay at 2.
                e.SpawnChance = 12.0f;
                e.RequiredGlobalKey = "defeated_gdking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 2;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                // This is the only rule in the method that assigns MinAltitude and MaxAltitude,
                // giving a band of -50 to 50. Its depth window of 5 to 60 is 20 wider at the top
                // than the Plains crab's 5 to 40.
                e.MinAltitude = -50;
                e.MaxAltitude = 50;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 5;
                e.MaxOceanDepth = 60;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(seaCrabDayOcean);

            // At 1600 this rule has the longest SpawnInterval in the method, and at 2 the lowest
            // SpawnChance. The lambda assigns MinOceanDepth 8 but no MaxOceanDepth, so only the
            // lower depth bound is set here.
            var ghostNightOcean = SpawnEntry.Add("Ghost", "Ghost", "MM BlackForest - Ghost Night after Elder").With((e) =>
            {
                e.SpawnName = "MM Ocean - Ghost Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Ocean;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1600.0f;
                e.SpawnChance = 2.0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.MinOceanDepth = 8;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(ghostNightOcean);

            var wraithMistNightOcean = SpawnEntry.Add("Wraith", "Wraith", "MM Swamp - Wraith Night").With((e) =>
            {
                e.SpawnName = "MM Ocean - Wraith Mist Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Ocean;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1100.0f;
                e.SpawnChance = 5.0f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                // This list leaves out Darklands_dark, which the three Plains mist rules include.
                // The arrays are built separately, so changing one does not change the others.
                e.RequiredEnvironments = new[] { "Misty", "DeepForest Mist" };
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                // Both this rule and ghostNightOcean set MinOceanDepth to 8, three deeper than the
                // crab rules' minimum of 5.
                e.MinOceanDepth = 8;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
            entries.Add(wraithMistNightOcean);

            // The template is the same swamp wraith rule used by wraithMistNightOcean, but the spawned
            // name is Stormdrake_bal. Day and night are both true, so only the "Rain" or
            // "ThunderStorm" list and the key limit when it appears.
            var stormdrakeWeatherOcean = SpawnEntry.Add("Stormdrake_bal", "Wraith", "MM Swamp - Wraith Night").With((e) =>
            {
                e.SpawnName = "MM Ocean - Stormdrake Weather";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Ocean;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1000.0f;
                e.SpawnChance = 5.0f;
                e.RequiredGlobalKey = "defeated_gdking";
                e.ClearRequiredEnvironments = true;
                // Like sharkDayOcean, this lambda assigns no ocean depth, while the other three
                // Ocean rules all set MinOceanDepth.
                e.RequiredEnvironments = new[] { "Rain", "ThunderStorm" };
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
            // This is the last append. When the method returns, the list holds twenty-eight more
            // items than it did on entry, whatever their Enabled values.
            entries.Add(stormdrakeWeatherOcean);
        }
    }
}
