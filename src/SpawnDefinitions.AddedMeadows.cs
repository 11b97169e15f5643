/*
 * Builds a fixed batch of creature spawn entries and appends them, in order, to the list the
 * caller passes in. Each entry is made by SpawnEntry.Add from three strings, and a With block then
 * assigns every setting explicitly. The first part targets Heightmap.Biome.Meadows: young animals
 * first, then base variants, weather and night Greylings, and entries gated on "defeated_eikthyr"
 * and "defeated_gdking". The last four target BlackForest. Several entries pass an earlier entry's
 * SpawnName as their third Add argument, so both the SpawnName strings and the order of the Add
 * calls matter. Nothing is stored outside the list, and nothing checks for entries that are
 * already there.
 */
using System.Collections.Generic;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace SolriTia;

/// <summary>
/// Defines all the creature spawns that will be modified by the mod.
/// </summary>
public static partial class SpawnDefinitions
{
    // Append spawn entries after the original AddMeadows0 list was formed.
    private static void AddGoldenMasterAdditions0(List<SpawnEntry> entries)
    {
        // Entry 73: MM Meadows - Boar Base -> Piggy
        var entry73 = SpawnEntry.Add(
                "Boar_piggy",
                "Boar",
                "MM Meadows - Boar Base"
            )
            .With(e =>
            {
                // Every With block in this method assigns the same fields in the same order. Each
                // entry therefore states all of its values, and any two entries can be compared
                // line by line.
                e.SpawnName = "MM Meadows - Piggy";
                // Every entry here sets Enabled true and DevDisabled false. No entry in this
                // method changes either value.
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                // MaxSpawned 1, interval 2200 and chance 5 keep this entry sparse. The Hog base
                // entry below uses 350 and 18, an interval about a sixth as long with more than
                // three times the chance.
                e.MaxSpawned = 1;
                e.SpawnInterval = 2200f;
                e.SpawnChance = 5f;

                // Null here sets no key. Entries 101 to 167 set "defeated_eikthyr" and entry 169
                // sets "defeated_gdking", which splits this method into ungated and key-gated
                // groups.
                e.RequiredGlobalKey = null;
                // This flag is true on every entry, including those that never assign
                // RequiredEnvironments. Only entries 44, 46, 151, 167 and 169 go on to set a list.
                e.ClearRequiredEnvironments = true;

                // In every entry of this method GroupSizeMax equals MaxSpawned: 1 and 1 here, 2
                // and 2 for the Hog and Stag base entries, and 3 and 3 for MossRootStatic.
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;

                // Day-only, like the other young-animal entries: DeerFawn, NeckTadpole and
                // BjornCub also pair SpawnAtDay true, SpawnAtNight false with a fixed level of 1.
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;

                // All three of these flags are false in every entry of this method.
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                // Min and max of 1 pin the level. Every entry keeps MinLevel no greater than
                // MaxLevel, and the ranges used here are 1–1, 1–4 and 2–5.
                e.MaxLevel = 1;
                e.MinLevel = 1;

                // Set true on every entry in this method.
                e.WarnIfTemplateMissing = true;
            });
        // The list is appended to in call order. A second call with the same list would append a
        // second copy of each entry, because nothing checks for duplicates.
        entries.Add(entry73);

        // Entry 79: MM Meadows - Boar Base -> Hog
        var entry79 = SpawnEntry.Add(
                "Hog_bal",
                "Boar",
                "MM Meadows - Boar Base"
            )
            .With(e =>
            {
                // "MM Meadows - Hog Base" is passed verbatim as the third Add argument of entry
                // 108. Changing this text without changing that call breaks the match between
                // them.
                e.SpawnName = "MM Meadows - Hog Base";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                // Two at a time, with GroupSizeMax 2 below. Interval 350 and chance 18 place this
                // base variant between the rare young entries and the frequent Stag base.
                e.MaxSpawned = 2;
                e.SpawnInterval = 350f;
                e.SpawnChance = 18f;

                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;

                e.GroupSizeMin = 1;
                e.GroupSizeMax = 2;

                e.SpawnAtDay = true;
                e.SpawnAtNight = true;

                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                // Levels 1–4, the range shared by the other ungated base entries. The key-gated
                // entries later move to 2–5.
                e.MaxLevel = 4;
                e.MinLevel = 1;

                e.WarnIfTemplateMissing = true;
            });
        // Entry 79 must stay ahead of entry 108 in the list, since 108 names this entry's
        // SpawnName.
        entries.Add(entry79);

        // Entry 11: MM Meadows - Deer Base -> DeerFawn
        var entry11 = SpawnEntry.Add(
                "DeerFawn_bal",
                "Deer",
                "MM Meadows - Deer Base"
            )
            .With(e =>
            {
                // Uses the same numbers as the Piggy entry: MaxSpawned 1, interval 2200, chance 5,
                // day-only and level 1. The two young animals are therefore tuned alike.
                e.SpawnName = "MM Meadows - Deer Fawn";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 2200f;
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

                e.MaxLevel = 1;
                e.MinLevel = 1;

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry11);

        // Entry 16: MM Meadows - Deer Base -> Stag_bal
        var entry16 = SpawnEntry.Add(
                "Stag_bal",
                "Deer",
                "MM Meadows - Deer Base"
            )
            .With(e =>
            {
                // "MM Meadows - Stag Base" is reused as the third Add argument by entries 122 and
                // 170, so its spelling must stay in step with theirs.
                e.SpawnName = "MM Meadows - Stag Base";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 2;
                // Interval 250 and chance 25 are the most frequent settings among the Meadows
                // entries. Entry 170 repeats exactly these values for BlackForest.
                e.SpawnInterval = 250f;
                e.SpawnChance = 25f;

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

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry16);

        // Entry 41: MM Meadows - Neck Base -> NeckTadpole_bal
        var entry41 = SpawnEntry.Add(
                "NeckTadpole_bal",
                "Neck",
                "MM Meadows - Neck Base"
            )
            .With(e =>
            {
                // Interval 1800 and chance 6 put the tadpole between the Piggy/Fawn rate of 2200
                // and 5 and the adult Neck entries.
                e.SpawnName = "MM Meadows - Neck Tadpole";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1800f;
                e.SpawnChance = 6f;

                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;

                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;

                e.SpawnAtDay = true;
                e.SpawnAtNight = false;

                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                e.MaxLevel = 1;
                e.MinLevel = 1;

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry41);

        // Entry 42: MM Meadows - Neck Base -> NeckBrute_bal
        var entry42 = SpawnEntry.Add(
                "NeckBrute_bal",
                "Neck",
                "MM Meadows - Neck Base"
            )
            .With(e =>
            {
                // This SpawnName is the third Add argument for both entry 44 and entry 124. Both
                // therefore depend on this exact string.
                e.SpawnName = "MM Meadows - Neck Brute";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 450f;
                e.SpawnChance = 10f;

                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;

                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;

                // Day and night both enabled. This differs from the day-only Neck Tadpole above,
                // although both use the Neck template argument.
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;

                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                e.MaxLevel = 4;
                e.MinLevel = 1;

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry42);

        // Entry 44: MM Meadows - Neck Brute -> NeckBrute_bal rain
        var entry44 = SpawnEntry.Add(
                "NeckBrute_bal",
                "NeckBrute_bal",
                "MM Meadows - Neck Brute"
            )
            .With(e =>
            {
                // Passes NeckBrute_bal as both the first and second argument, and entry 42's
                // SpawnName as the third. It is a rain-gated variant built on 42, which is added
                // earlier in the list.
                e.SpawnName = "MM Meadows - Neck Brute Rain";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 500f;
                e.SpawnChance = 8f;

                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                // These three weather names are a subset of the five listed for the Greyling
                // weather entry below. The clear flag above is also set on this entry.
                e.RequiredEnvironments = new[]
                {
                    "Rain",
                    "LightRain",
                    "ThunderStorm"
                };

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
        entries.Add(entry44);

        // Entry 45: MM Meadows - Greyling Base -> Greyling night
        var entry45 = SpawnEntry.Add(
                "Greyling",
                "Greyling",
                "MM Meadows - Greyling Base"
            )
            .With(e =>
            {
                // Entries 45, 46 and 125 pass identical Add arguments. Only their SpawnName and
                // settings tell them apart, so each SpawnName must stay distinct.
                e.SpawnName = "MM Meadows - Greyling Night";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 200f;
                e.SpawnChance = 20f;

                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;

                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;

                // Night-only: day false, night true. With interval 200 and chance 20, this has the
                // shortest interval of any entry in this method.
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;

                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                e.MaxLevel = 4;
                e.MinLevel = 1;

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry45);

        // Entry 46: MM Meadows - Greyling Base -> Greyling weather
        var entry46 = SpawnEntry.Add(
                "Greyling",
                "Greyling",
                "MM Meadows - Greyling Base"
            )
            .With(e =>
            {
                // Same Add arguments as entry 45. This one runs day and night but is restricted by
                // the environment list below.
                e.SpawnName = "MM Meadows - Greyling Weather";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 300f;
                e.SpawnChance = 18f;

                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                // These are the three rain names from entry 44 plus "Mist" and "DeepForest Mist".
                // Entry 169 uses this same five-name list.
                e.RequiredEnvironments = new[]
                {
                    "Rain",
                    "LightRain",
                    "ThunderStorm",
                    "Mist",
                    "DeepForest Mist"
                };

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
        entries.Add(entry46);

        // Entry 57: MM Meadows - Greyling Base -> GreylingBeeKeeper_bal
        var entry57 = SpawnEntry.Add(
                "GreylingBeeKeeper_bal",
                "Greyling",
                "MM Meadows - Greyling Base"
            )
            .With(e =>
            {
                // "MM Meadows - Greyling BeeKeeper" is the third Add argument of entry 127, so the
                // two strings must match.
                e.SpawnName = "MM Meadows - Greyling BeeKeeper";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 600f;
                e.SpawnChance = 10f;

                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;

                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;

                // Day-only like the young animals, but with levels 1–4 rather than a fixed level
                // of 1.
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;

                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                e.MaxLevel = 4;
                e.MinLevel = 1;

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry57);

        // Boar after defeat Eikthyr (101)
        var entry101 = SpawnEntry.Add(
                "Boar",
                "Boar",
                "MM Meadows - Boar Base"
            )
            .With(e =>
            {
                // The "2-5" in this name matches MinLevel 2 and MaxLevel 5 below. Most of the
                // Eikthyr-gated entries follow the same pattern.
                e.SpawnName = "MM Meadows - Boar Eikthyr 2-5";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 500f;
                e.SpawnChance = 12f;

                // The first entry gated on "defeated_eikthyr". The same key string runs through
                // entry 167, so any change has to be made in each of those entries.
                e.RequiredGlobalKey = "defeated_eikthyr";
                e.ClearRequiredEnvironments = true;

                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;

                e.SpawnAtDay = true;
                e.SpawnAtNight = true;

                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                // Raises the range from the base entry's 1–4 to 2–5, so the lowest level this
                // entry can set is 2.
                e.MaxLevel = 5;
                e.MinLevel = 2;

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry101);

        // Hog after defeat Eikthyr (108)
        var entry108 = SpawnEntry.Add(
                "Hog_bal",
                "Hog_bal",
                "MM Meadows - Hog Base"
            )
            .With(e =>
            {
                // The third argument is entry 79's SpawnName, and the first two are both Hog_bal.
                // Entry 79 is appended earlier in the list.
                e.SpawnName = "MM Meadows - Hog Eikthyr 2-5";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 600f;
                e.SpawnChance = 10f;

                e.RequiredGlobalKey = "defeated_eikthyr";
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
        entries.Add(entry108);

        // Deer after defeat Eikthyr (117)
        var entry117 = SpawnEntry.Add(
                "Deer",
                "Deer",
                "MM Meadows - Deer Base"
            )
            .With(e =>
            {
                // Interval 500 and chance 12 match the Boar entry 101 exactly, so the gated Boar
                // and Deer are tuned alike.
                e.SpawnName = "MM Meadows - Deer Eikthyr 2-5";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 500f;
                e.SpawnChance = 12f;

                e.RequiredGlobalKey = "defeated_eikthyr";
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
        entries.Add(entry117);

        // Stag after defeat Eikthyr (122)
        var entry122 = SpawnEntry.Add(
                "Stag_bal",
                "Stag_bal",
                "MM Meadows - Stag Base"
            )
            .With(e =>
            {
                // Interval 600 and chance 10 match the gated Hog entry 108. The third argument is
                // entry 16's SpawnName.
                e.SpawnName = "MM Meadows - Stag Eikthyr 2-5";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 600f;
                e.SpawnChance = 10f;

                e.RequiredGlobalKey = "defeated_eikthyr";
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
        entries.Add(entry122);

        // Neck after defeat Eikthyr (123)
        var entry123 = SpawnEntry.Add(
                "Neck",
                "Neck",
                "MM Meadows - Neck Base"
            )
            .With(e =>
            {
                // The gated Neck uses interval 450 with chance 12, a shorter interval than the
                // gated Boar and Deer at 500.
                e.SpawnName = "MM Meadows - Neck Eikthyr 2-5";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 450f;
                e.SpawnChance = 12f;

                e.RequiredGlobalKey = "defeated_eikthyr";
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
        entries.Add(entry123);

        // Neck_Brute after defeat Eikthyr (124)
        var entry124 = SpawnEntry.Add(
                "NeckBrute_bal",
                "NeckBrute_bal",
                "MM Meadows - Neck Brute"
            )
            .With(e =>
            {
                // Builds on entry 42's SpawnName, like the rain variant at entry 44, but gates on
                // the Eikthyr key instead of weather.
                e.SpawnName = "MM Meadows - Neck Brute Eikthyr 2-5";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                // Interval 800 and chance 6 make this sparser than the ungated Neck Brute, which
                // uses 450 and 10.
                e.SpawnInterval = 800f;
                e.SpawnChance = 6f;

                e.RequiredGlobalKey = "defeated_eikthyr";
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
        entries.Add(entry124);

        // Greyling after defeat Eikthyr (125 + 126)
        var entry125 = SpawnEntry.Add(
                "Greyling",
                "Greyling",
                "MM Meadows - Greyling Base"
            )
            .With(e =>
            {
                // The third entry with the same Add arguments as 45 and 46. Interval 550 and
                // chance 10, with day and night both enabled.
                e.SpawnName = "MM Meadows - Greyling Eikthyr 2-5";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 550f;
                e.SpawnChance = 10f;

                e.RequiredGlobalKey = "defeated_eikthyr";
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
        entries.Add(entry125);

        // Greyling BeeKeeper after defeat Eikthyr (127)
        var entry127 = SpawnEntry.Add(
                "GreylingBeeKeeper_bal",
                "GreylingBeeKeeper_bal",
                "MM Meadows - Greyling BeeKeeper"
            )
            .With(e =>
            {
                // Builds on entry 57's SpawnName, with interval 850 and chance 6 and levels raised
                // to 2–5.
                e.SpawnName = "MM Meadows - Greyling BeeKeeper Eikthyr 2-5";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 850f;
                e.SpawnChance = 6f;

                e.RequiredGlobalKey = "defeated_eikthyr";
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
        entries.Add(entry127);

        // Bjorn after defeat Eikthyr (143)
        var entry143 = SpawnEntry.Add(
                "Bjorn",
                "Bjorn",
                "MM Meadows - Bjorn Base"
            )
            .With(e =>
            {
                // Interval 1000 and chance 5 make this one of the sparser gated adults. Its levels
                // are 2–5, matching the name.
                e.SpawnName = "MM Meadows - Bjorn Eikthyr 2-5";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1000f;
                e.SpawnChance = 5f;

                e.RequiredGlobalKey = "defeated_eikthyr";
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
        entries.Add(entry143);

        // Bjorn Cub after defeat Eikthyr (144)
        var entry144 = SpawnEntry.Add(
                "BjornCub_bal",
                "Bjorn",
                "MM Meadows - Bjorn Base"
            )
            .With(e =>
            {
                // Gated on the Eikthyr key but kept at level 1, day-only, interval 2500 and chance
                // 4. Unlike its gated neighbours, its name carries no "2-5".
                e.SpawnName = "MM Meadows - Bjorn Cub after Eikthyr";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 2500f;
                e.SpawnChance = 4f;

                e.RequiredGlobalKey = "defeated_eikthyr";
                e.ClearRequiredEnvironments = true;

                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;

                e.SpawnAtDay = true;
                e.SpawnAtNight = false;

                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                e.MaxLevel = 1;
                e.MinLevel = 1;

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry144);

        // GreylingElite_bal after defeat Eikthyr (150)
        var entry150 = SpawnEntry.Add(
                "GreylingElite_bal",
                "Greyling",
                "MM Meadows - Greyling Base"
            )
            .With(e =>
            {
                // Entry 151 and entry 176 both pass this SpawnName as their third Add argument.
                // Renaming it affects both.
                e.SpawnName = "MM Meadows - Greyling Elite Night after Eikthyr";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 800f;
                e.SpawnChance = 6f;

                e.RequiredGlobalKey = "defeated_eikthyr";
                e.ClearRequiredEnvironments = true;

                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;

                // Night-only, unlike the other Eikthyr-gated adults, which enable both day and
                // night.
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;

                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                e.MaxLevel = 5;
                e.MinLevel = 2;

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry150);

        // GreylingElite storm after defeat Eikthyr (151)
        var entry151 = SpawnEntry.Add(
                "GreylingElite_bal",
                "GreylingElite_bal",
                "MM Meadows - Greyling Elite Night after Eikthyr"
            )
            .With(e =>
            {
                // Builds on entry 150, which is added just before it. Interval 1000 and chance 5
                // are sparser than 150's 800 and 6.
                e.SpawnName = "MM Meadows - Greyling Elite Storm after Eikthyr";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1000f;
                e.SpawnChance = 5f;

                e.RequiredGlobalKey = "defeated_eikthyr";
                e.ClearRequiredEnvironments = true;
                // A single-name list. This entry therefore carries the narrowest weather set of
                // any entry here, on top of the night-only flags below.
                e.RequiredEnvironments = new[]
                {
                    "ThunderStorm"
                };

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
        entries.Add(entry151);

        // Stag ghost mist after defeat Eikthyr (167)
        var entry167 = SpawnEntry.Add(
                "StagGhost_bal",
                "Deer",
                "MM Meadows - Deer Base"
            )
            .With(e =>
            {
                // Passes "StagGhost_bal" as the first argument with the Deer template arguments,
                // like DeerFawn. It combines the Eikthyr key, a weather list and night-only
                // spawning.
                e.SpawnName = "MM Meadows - Stag Ghost Mist after Eikthyr";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1200f;
                e.SpawnChance = 8f;

                e.RequiredGlobalKey = "defeated_eikthyr";
                e.ClearRequiredEnvironments = true;
                // Shares only "DeepForest Mist" with the five-name lists of entries 46 and 169.
                // The other two names appear nowhere else in this method.
                e.RequiredEnvironments = new[]
                {
                    "Misty",
                    "Darklands_dark",
                    "DeepForest Mist"
                };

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
        entries.Add(entry167);

        // Greydwarf nest night after elder weather (169)
        var entry169 = SpawnEntry.Add(
                "Spawner_GreydwarfNest",
                "Greyling",
                "MM Meadows - Greyling Base"
            )
            .With(e =>
            {
                // The only entry gated on "defeated_gdking". Interval 3000 is the longest in the
                // method, and chance 4 ties the Bjorn Cub entry for the lowest.
                e.SpawnName = "MM Meadows - Greydwarf Nest after Elder Weather";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.Meadows;
                e.MaxSpawned = 1;
                e.SpawnInterval = 3000f;
                e.SpawnChance = 4f;

                // A different key from the Eikthyr group. This entry is gated apart from entries
                // 101–167.
                e.RequiredGlobalKey = "defeated_gdking";
                e.ClearRequiredEnvironments = true;
                e.RequiredEnvironments = new[]
                {
                    "Rain",
                    "LightRain",
                    "ThunderStorm",
                    "Mist",
                    "DeepForest Mist"
                };

                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;

                e.SpawnAtDay = false;
                e.SpawnAtNight = true;

                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                // A fixed level of 1, like the young-animal entries, even though the entry is
                // gated on a key.
                e.MaxLevel = 1;
                e.MinLevel = 1;

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry169);

        // Append spawn entries after the original AddBlackforest0 list was formed.

        // Stag base (170)
        var entry170 = SpawnEntry.Add(
                "Stag_bal",
                "Stag_bal",
                "MM Meadows - Stag Base"
            )
            .With(e =>
            {
                // The BlackForest section starts here. It repeats entry 16's values exactly (2,
                // 250, 25, group 1–2, levels 1–4), and only the SpawnName and Biome differ.
                e.SpawnName = "MM BlackForest - Stag Base";
                e.Enabled = true;
                e.DevDisabled = false;

                // The first of four entries that set BlackForest. Every entry above sets Meadows.
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 2;
                e.SpawnInterval = 250f;
                e.SpawnChance = 25f;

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

                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry170);

        // Greyling night (176)
        var entry176 = SpawnEntry.Add(
                "GreylingElite_bal",
                "GreylingElite_bal",
                "MM Meadows - Greyling Elite Night after Eikthyr"
            )
            .With(e =>
            {
                // Builds on entry 150's SpawnName but drops the key and uses levels 1–4, interval
                // 700 and chance 8, against 150's 2–5, 800 and 6.
                e.SpawnName = "MM BlackForest - Greyling Elite Night";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                e.SpawnInterval = 700f;
                e.SpawnChance = 8f;

                // Null here, whereas the entry this one names as its third argument requires
                // "defeated_eikthyr".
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
        entries.Add(entry176);

        // Greydwarf_Moss (177)
        var entry177 = SpawnEntry.Add(
                "Greydwarf_Moss_bal",
                "Greydwarf",
                "MM Meadows - Greydwarf Night after Elder"
            )
            .With(e =>
            {
                // Both this entry and 178 pass "MM Meadows - Greydwarf Night after Elder" as the
                // third argument. No entry in this method sets that SpawnName.
                e.SpawnName = "MM BlackForest - Greydwarf Moss";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                e.SpawnInterval = 350f;
                // Interval 350 and chance 16 run close to the Hog base rate of 350 and 18.
                e.SpawnChance = 16f;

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
        entries.Add(entry177);

        // MossRootStatic (178)
        var entry178 = SpawnEntry.Add(
                "MossRootStatic_bal",
                "Greydwarf",
                "MM Meadows - Greydwarf Night after Elder"
            )
            .With(e =>
            {
                e.SpawnName = "MM BlackForest - MossRootStatic";
                e.Enabled = true;
                e.DevDisabled = false;

                e.Biome = Heightmap.Biome.BlackForest;
                // MaxSpawned 3, group size 1–3 and chance 28 give this entry the highest chance
                // and group size in the method. The interval of 250 ties the Stag base entries.
                e.MaxSpawned = 3;
                e.SpawnInterval = 250f;
                e.SpawnChance = 28f;

                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;

                e.GroupSizeMin = 1;
                e.GroupSizeMax = 3;

                e.SpawnAtDay = true;
                e.SpawnAtNight = true;

                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;

                e.MaxLevel = 4;
                e.MinLevel = 1;

                e.WarnIfTemplateMissing = true;
            });
        // The last append. The list ends with the four BlackForest entries, after every Meadows
        // entry.
        entries.Add(entry178);
    }
}
