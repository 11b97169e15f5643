/*
 * Fills the caller's list with twenty-nine spawn rules: the first six set Biome to AshLands and
 * the remaining twenty-three set it to DeepNorth. Every rule is built in the same three steps.
 * SpawnEntry.Add receives three strings, With receives a lambda that assigns the rule's fields,
 * and entries.Add appends the result, so the list holds the rules in the order they appear here.
 * The lambdas share no state, and each assigns only its own entry. A field that a lambda does not
 * assign is not touched by that lambda, so it keeps whatever value the entry already held.
 */
using System.Collections.Generic;
using Biome = Heightmap.Biome;

namespace SolriTia
{
    public static partial class SpawnDefinitions
    {
        /// <summary>
        /// Appends to entries in place and returns nothing. The list must not be null: the first
        /// entries.Add would throw NullReferenceException, after the first SpawnEntry.Add and With
        /// calls have already run. List.Add does not check for duplicates, so calling this twice on
        /// one list adds every rule twice. Within one call every SpawnName is distinct. First
        /// strings such as PolarBear_bal, Frostbjorn_bal, Yotun_bal, FrostDrake_bal and BlobFrost
        /// repeat across a day rule and a night rule.
        /// </summary>
        private static void AddGoldenMasterAdditions6(List<SpawnEntry> entries)
        {
            // The first two strings differ here, while in other rules, such as the Undead
            // Hatchling below, they are identical. The third string names a Plains day rule, yet
            // the lambda itself assigns AshLands, night only and forest only. Read the lambda, not
            // that name, for this rule's settings.
            SpawnEntry corruptedWispNight = SpawnEntry.Add("CorruptedWisp_bal", "Deathsquito", "MM Plains - Deathsquito Day")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Corrupted Wisp Forest Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.AshLands;
                    e.MaxSpawned = 2;
                    e.SpawnInterval = 700f;
                    e.SpawnChance = 7f;
                    // Null is assigned explicitly rather than left unset, so any key the entry
                    // held before the lambda ran is replaced. Every rule does this except the
                    // Undead Hatchling rule below.
                    e.RequiredGlobalKey = null;
                    // Set to true in every rule of this method. In the one rule that lists
                    // environments, the Stormdrake rule, it is assigned before
                    // RequiredEnvironments.
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 2;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    // Of the twenty-nine rules, only this one and the Frozen Greydwarf rule assign
                    // the forest flags, both as in-forest only. Every other rule leaves InForest
                    // and OutsideForest as the entry already had them.
                    e.InForest = true;
                    e.OutsideForest = false;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    // Every rule in the method sets this to true. Every rule also sets Enabled
                    // true, DevDisabled false, and CanSpawnCloseToPlayer, InsidePlayerBase and
                    // HuntPlayer false. Changing one of these in a single rule would make that
                    // rule the only exception here.
                    e.WarnIfTemplateMissing = true;
                });
            // MaxSpawned equals GroupSizeMax in every rule of this method, here 2 and 2.
            // GroupSizeMin never exceeds GroupSizeMax, and MinLevel never exceeds MaxLevel. Keep
            // each pair consistent when editing one side of it.
            entries.Add(corruptedWispNight);

            // The only rule here whose RequiredGlobalKey is not null. Its first two strings are
            // the same, HatchlingUndead_bal. Its third string names a Swamp rule, while the lambda
            // sets Biome to AshLands.
            SpawnEntry undeadHatchlingAshlands = SpawnEntry.Add("HatchlingUndead_bal", "HatchlingUndead_bal", "MM Swamp - Undead Hatchling after Moder")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Undead Hatchling Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.AshLands;
                    e.MaxSpawned = 1;
                    // Among the six Ashlands rules the intervals run from 700 for the Corrupted
                    // Wisp to 3000 for the Fallen Valkyrie. This rule's 1200 is the second
                    // shortest, paired with a chance of 3 and a cap of 1.
                    e.SpawnInterval = 1200f;
                    e.SpawnChance = 3f;
                    e.RequiredGlobalKey = "defeated_dragon";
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
            entries.Add(undeadHatchlingAshlands);

            // AshlandsGolem_bal is paired with StoneGolem, and the third string is the same one
            // the Deep North Stone Golem rule uses further down. The two rules then differ in
            // Biome and in interval, 1800 here against 1600 there. Only the Deep North rule sets
            // MinAltitude.
            SpawnEntry ashlandsGolem = SpawnEntry.Add("AshlandsGolem_bal", "StoneGolem", "MM Mountain - Stone Golem")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Ashlands Golem";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.AshLands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1800f;
                    e.SpawnChance = 4f;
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
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(ashlandsGolem);

            // Both time flags are true, as in the Ashlands Golem rule above. Of the six Ashlands
            // rules, these two are the only ones not limited to night. The third string is the
            // same Mountain Troll Day name that the Frostbjorn and Yotun day rules pass.
            SpawnEntry trollAshlands = SpawnEntry.Add("TrollAshlands", "Troll", "MM Mountain - Troll Day")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Troll Ashlands";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.AshLands;
                    e.MaxSpawned = 1;
                    // The Ashlands chances stay between 2.5 and 7 while the intervals climb. This
                    // rule sits near the top with 2600 and 2.5.
                    e.SpawnInterval = 2600f;
                    e.SpawnChance = 2.5f;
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
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(trollAshlands);

            // The source rule name ends in "Day", but this entry sets SpawnName to the Night
            // variant and turns off SpawnAtDay.
            SpawnEntry morgenNightAshlands = SpawnEntry.Add("Morgen", "Morgen", "MM Ashlands - Morgen Day")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Morgen Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.AshLands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 2800f;
                    e.SpawnChance = 3f;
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
            entries.Add(morgenNightAshlands);

            // Same shape as the Morgen rule above. The third string ends in Day, yet the lambda
            // gives a Night SpawnName and sets SpawnAtDay to false. Unlike the Deep North night
            // rules below, no rule in this method carries that exact Day name.
            SpawnEntry fallenValkyrieNightAshlands = SpawnEntry.Add("FallenValkyrie", "FallenValkyrie", "MM Ashlands - Fallen Valkyrie Day")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Fallen Valkyrie Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.AshLands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 3000f;
                    e.SpawnChance = 2.5f;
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
            entries.Add(fallenValkyrieNightAshlands);

            // Starts the Deep North rules. Penguin_bal is paired with Deer, and the third string
            // is a Meadows rule. The lambda sets DeepNorth, day only and an altitude band.
            SpawnEntry penguinDay = SpawnEntry.Add("Penguin_bal", "Deer", "MM Meadows - Deer Base")
                .With(e => {
                    e.SpawnName = "MM Deep North - Penguin Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 4;
                    e.SpawnInterval = 350f;
                    e.SpawnChance = 22f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    // The only rule whose GroupSizeMin is above 1. With SpawnInterval 350 and
                    // SpawnChance 22 it has the shortest interval and the highest chance in the
                    // method. Its cap of 4 is also the largest.
                    e.GroupSizeMin = 2;
                    e.GroupSizeMax = 4;
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = false;
                    // The only rule with both altitude bounds, from -50 to 30. Goat and Elk set
                    // only MinAltitude 50, and Stone Golem sets 77, so the Penguin band ends 20
                    // below where Goat and Elk begin. A value of 40 lies within none of these
                    // bounds. A value of 80 meets the Goat, Elk and Stone Golem floors but not the
                    // Penguin band.
                    e.MinAltitude = -50f;
                    e.MaxAltitude = 30f;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    // The only rule whose MinLevel and MaxLevel coincide. Every other rule spans 1
                    // to 4, except the Deep Sea Serpent, which spans 2 to 5.
                    e.MaxLevel = 1;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(penguinDay);

            // Goat and Elk follow one pattern: identical first and second strings, a Mountain day
            // rule as the third string, day only, and MinAltitude 50. Neither assigns MaxAltitude,
            // so that value stays as the entry already held it.
            SpawnEntry goatDay = SpawnEntry.Add("Goat_bal", "Goat_bal", "MM Mountain - Goat Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Goat Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 3;
                    e.SpawnInterval = 400f;
                    e.SpawnChance = 18f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 3;
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = false;
                    e.MinAltitude = 50f;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(goatDay);

            SpawnEntry elkDay = SpawnEntry.Add("Elk_bal", "Elk_bal", "MM Mountain - Elk Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Elk Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 2;
                    // Compared with the Goat rule just above, Elk has a longer interval (500
                    // against 400), a lower chance (14 against 18) and a smaller cap (2 against
                    // 3).
                    e.SpawnInterval = 500f;
                    e.SpawnChance = 14f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 2;
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = false;
                    e.MinAltitude = 50f;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(elkDay);

            // The day Polar Bear rule passes Bjorn as the second string and a Meadows rule as the
            // third. The night rule below passes PolarBear_bal for both and uses this rule's
            // SpawnName as its third string.
            SpawnEntry polarBearDay = SpawnEntry.Add("PolarBear_bal", "Bjorn", "MM Meadows - Bjorn Base")
                .With(e => {
                    e.SpawnName = "MM Deep North - Polar Bear Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 900f;
                    e.SpawnChance = 9f;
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
            entries.Add(polarBearDay);

            // The third string is exactly the SpawnName given to the day rule just above, so
            // renaming either one leaves the two strings unmatched. Night is set sparser than day
            // here: interval 1100 against 900 and chance 7 against 9, with MaxSpawned 1 in both.
            SpawnEntry polarBearNight = SpawnEntry.Add("PolarBear_bal", "PolarBear_bal", "MM Deep North - Polar Bear Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Polar Bear Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1100f;
                    e.SpawnChance = 7f;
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
            entries.Add(polarBearNight);

            // The Frostbjorn day rule passes Troll as the second string and the Mountain Troll Day
            // rule as the third. The Ashlands Troll and Yotun day rules use that same third
            // string.
            SpawnEntry frostbjornTrollDay = SpawnEntry.Add("Frostbjorn_bal", "Troll", "MM Mountain - Troll Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Frostbjorn Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1700f;
                    e.SpawnChance = 4f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = false;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    // Only four rules assign MinDistanceFromCenter. The two Frostbjorn rules and
                    // TrollFrost use 5000, and the Deep Sea Serpent uses 3500. All other rules
                    // leave the field as the entry held it.
                    e.MinDistanceFromCenter = 5000f;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(frostbjornTrollDay);

            // The SpawnName and flags make this the night Frostbjorn rule. It copies the day rule
            // registered just above.
            SpawnEntry frostbjornNight = SpawnEntry.Add("Frostbjorn_bal", "Frostbjorn_bal", "MM Deep North - Frostbjorn Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Frostbjorn Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    // Unlike the Polar Bear pair, the night rule here is set more often than the
                    // day rule: interval 1500 against 1700 and chance 5 against 4. It assigns
                    // MinDistanceFromCenter 5000 itself, matching the day rule.
                    e.SpawnInterval = 1500f;
                    e.SpawnChance = 5f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MinDistanceFromCenter = 5000f;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(frostbjornNight);

            // Built like the Frostbjorn day rule, with Troll and the Mountain Troll Day name,
            // except that it assigns no MinDistanceFromCenter.
            SpawnEntry yotunTrollDay = SpawnEntry.Add("Yotun_bal", "Troll", "MM Mountain - Troll Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Yotun Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 2200f;
                    e.SpawnChance = 3f;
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
            entries.Add(yotunTrollDay);

            // The third string equals the Yotun day SpawnName above. As with Frostbjorn, night is
            // set more often than day here: interval 1900 against 2200 and chance 4 against 3.
            SpawnEntry yotunNight = SpawnEntry.Add("Yotun_bal", "Yotun_bal", "MM Deep North - Yotun Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Yotun Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1900f;
                    e.SpawnChance = 4f;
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
            entries.Add(yotunNight);

            // Greydwarf_Frozen_bal is paired with Greydwarf, and the third string is a Meadows
            // night rule, yet the lambda sets day only. Together with the Corrupted Wisp rule, it
            // is one of the two rules that assign the forest flags.
            SpawnEntry frostGreydwarfForestDay = SpawnEntry.Add("Greydwarf_Frozen_bal", "Greydwarf", "MM Meadows - Greydwarf Night after Elder")
                .With(e => {
                    e.SpawnName = "MM Deep North - Frozen Greydwarf Forest Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 2;
                    e.SpawnInterval = 650f;
                    e.SpawnChance = 10f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 2;
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = false;
                    e.InForest = true;
                    e.OutsideForest = false;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(frostGreydwarfForestDay);

            // The interval of 400 ties with the Goat rule as the shortest after the Penguin rule,
            // with a chance of 15 and a cap of 2.
            SpawnEntry frostdrakeDay = SpawnEntry.Add("FrostDrake_bal", "FrostDrake_bal", "MM Mountain - Frost Drake Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Frost Drake Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 2;
                    e.SpawnInterval = 400f;
                    e.SpawnChance = 15f;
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
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(frostdrakeDay);

            // Both Frost Drake rules pass the Mountain day name as the third string, not the Deep
            // North day SpawnName set just above. The Polar Bear, Frostbjorn and Yotun night rules
            // differ here, since they pass their own day SpawnName. Night allows 1 with interval
            // 650 and chance 9, against 2, 400 and 15 by day.
            SpawnEntry frostdrakeNight = SpawnEntry.Add("FrostDrake_bal", "FrostDrake_bal", "MM Mountain - Frost Drake Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Frost Drake Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 650f;
                    e.SpawnChance = 9f;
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
            entries.Add(frostdrakeNight);

            // The third string names an Ocean rule, while Biome is DeepNorth. Both time flags are
            // true, so the rule is narrowed by RequiredEnvironments rather than by time of day.
            SpawnEntry stormdrakeWeather = SpawnEntry.Add("Stormdrake_bal", "Stormdrake_bal", "MM Ocean - Stormdrake Weather")
                .With(e => {
                    e.SpawnName = "MM Deep North - Stormdrake Snowstorm";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1000f;
                    e.SpawnChance = 5f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    // The only RequiredEnvironments assigned in the method: a new two-element
                    // array, set after ClearRequiredEnvironments. Every other rule assigns no
                    // list.
                    e.RequiredEnvironments = new string[]{ "SnowStorm", "Twilight_SnowStorm" };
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
            entries.Add(stormdrakeWeather);

            // Both Frost Blob rules pass BlobFrost twice and the same Mountain day name as the
            // third string. Between them only the SpawnName, the time flags, the interval (600
            // against 750) and the chance (9 against 7) differ.
            SpawnEntry blobFrostDay = SpawnEntry.Add("BlobFrost", "BlobFrost", "MM Mountain - Frost Blob Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Frost Blob Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 600f;
                    e.SpawnChance = 9f;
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
            entries.Add(blobFrostDay);

            SpawnEntry blobFrostNight = SpawnEntry.Add("BlobFrost", "BlobFrost", "MM Mountain - Frost Blob Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - Frost Blob Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 750f;
                    e.SpawnChance = 7f;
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
            entries.Add(blobFrostNight);

            SpawnEntry stoneGolemDeepNorth = SpawnEntry.Add("StoneGolem", "StoneGolem", "MM Mountain - Stone Golem")
                .With(e => {
                    e.SpawnName = "MM Deep North - Stone Golem";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1600f;
                    e.SpawnChance = 4f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = true;
                    // MinAltitude 77 is the highest altitude floor in the method, above the 50
                    // used by the Goat and Elk rules. The Ashlands Golem, which shares this rule's
                    // third string, sets no altitude at all.
                    e.MinAltitude = 77f;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(stoneGolemDeepNorth);

            // The third string is an Ashlands rule, while the lambda sets DeepNorth. This is the
            // only rule that sets MinOceanDepth, and the only one whose levels start at 2.
            SpawnEntry deepSeaSerpent = SpawnEntry.Add("DeepSeaSerpent_bal", "BonemawSerpent", "MM Ashlands - Bonemaw Serpent")
                .With(e => {
                    e.SpawnName = "MM Deep North - Deep Sea Serpent";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 2200f;
                    e.SpawnChance = 3f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.MinOceanDepth = 15f;
                    e.HuntPlayer = false;
                    e.MinDistanceFromCenter = 3500f;
                    e.MaxLevel = 5;
                    e.MinLevel = 2;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(deepSeaSerpent);

            // The five rules from here through Unbjorn are night only. Each passes the same text
            // for its first two strings, and each takes a Swamp, Mountain or Plains rule name as
            // its third string while setting DeepNorth.
            SpawnEntry skeletonEliteNight = SpawnEntry.Add("SkeletonElite_bal", "SkeletonElite_bal", "MM Swamp - Skeleton Elite after Bonemass")
                .With(e => {
                    e.SpawnName = "MM Deep North - Skeleton Elite Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 2;
                    // Skeleton Elite allows the most of these five: a cap of 2, interval 500 and
                    // chance 10. The other four cap at 1, with intervals of 650, 1000, 750 and
                    // 1500.
                    e.SpawnInterval = 500f;
                    e.SpawnChance = 10f;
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
            entries.Add(skeletonEliteNight);

            SpawnEntry wraithDeepNorthNight = SpawnEntry.Add("Wraith", "Wraith", "MM Swamp - Wraith Night")
                .With(e => {
                    e.SpawnName = "MM Deep North - Wraith Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 650f;
                    e.SpawnChance = 8f;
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
            entries.Add(wraithDeepNorthNight);

            SpawnEntry lostSoulNight = SpawnEntry.Add("LostSoul_bal", "LostSoul_bal", "MM Swamp - Lost Soul Night")
                .With(e => {
                    e.SpawnName = "MM Deep North - Lost Soul Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1000f;
                    e.SpawnChance = 4f;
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
            entries.Add(lostSoulNight);

            SpawnEntry wolfUndeadDeepNorthNight = SpawnEntry.Add("WolfUndead_bal", "WolfUndead_bal", "MM Mountain - Undead Wolf Night")
                .With(e => {
                    e.SpawnName = "MM Deep North - Undead Wolf Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 750f;
                    e.SpawnChance = 6f;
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
            entries.Add(wolfUndeadDeepNorthNight);

            SpawnEntry unbjornDeepNorthNight = SpawnEntry.Add("Unbjorn", "Unbjorn", "MM Plains - Unbjorn Night")
                .With(e => {
                    e.SpawnName = "MM Deep North - Unbjorn Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1500f;
                    e.SpawnChance = 3f;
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
            entries.Add(unbjornDeepNorthNight);

            // TrollFrost passes Frostbjorn_bal as the second string and the Frostbjorn day
            // SpawnName as the third, repeating names from the Frostbjorn rules above. Its
            // interval of 7200 and chance of 1 are the longest interval and the lowest chance in
            // the method. Day and night are both allowed, and MinDistanceFromCenter matches the
            // Frostbjorn rules at 5000.
            SpawnEntry trollFrostUltraRare = SpawnEntry.Add("TrollFrost", "Frostbjorn_bal", "MM Deep North - Frostbjorn Day")
                .With(e => {
                    e.SpawnName = "MM Deep North - TrollFrost Ultra Rare";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Biome.DeepNorth;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 7200f;
                    e.SpawnChance = 1f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MinDistanceFromCenter = 5000f;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(trollFrostUltraRare);
        }
    }
}
