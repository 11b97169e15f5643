/*
 * Adds spawn edits for the Mistlands and the Ashlands to a list the caller passes in. Each block
 * calls SpawnEntry.Edit with a label and a prefab name, chains With calls whose lambdas each set
 * one field, and appends the finished entry. Three Mistlands blocks also call MatchWhere, whose
 * lambda fills in a biome and a day or night flag on its own argument. No entry reads another, so
 * the list is the only shared state, and entries land in it in the order written.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    /// <summary>
    /// Spawn tweaks for biome spawn lists.
    /// </summary>
    public static partial class SpawnDefinitions
    {
        /// <summary>
        /// Appends six Mistlands and nineteen Ashlands entries to entries. It only appends: nothing
        /// already in the list is read, removed or replaced. Calling it twice leaves two copies of
        /// each entry, and a null list throws at the first Add.
        /// </summary>
        private static void AddVanillaEdits2(List<SpawnEntry> entries)
        {
            // Most creature entries below repeat the same baseline: Enabled true, DevDisabled
            // false, RequiredGlobalKey null, ClearRequiredEnvironments true, and the
            // close-to-player, inside-base and hunt flags all false. When changing one entry,
            // check whether the same value is meant to change in its day or night twin. This night
            // Seeker entry allows at most 3 at once, in groups of 1 to 2, at levels 1 to 4.
            SpawnEntry seekerNightMistlands = SpawnEntry.Edit("Seeker", "Seeker")
                .MatchWhere(m =>
                {
                    m.Biome = Heightmap.Biome.Mistlands;
                    // Only SpawnAtDay is constrained in this match and SpawnAtNight is left as m
                    // holds it. The Gjall day block below does the reverse.
                    m.SpawnAtDay = false;
                })
                .With(e => e.SpawnName = "MM Mistlands - Seeker Night")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.Mistlands)
                .With(e => e.MaxSpawned = 3)
                .With(e => e.SpawnInterval = 180f)
                .With(e => e.SpawnChance = 28f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 2)
                .With(e => e.SpawnAtDay = false)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            // The night Seeker's interval of 180 and chance of 28 are the second-highest chance
            // and the shortest interval among the Mistlands entries; only the Hare is higher at 30
            // and shorter at 150.
            entries.Add(seekerNightMistlands);

            // Gjall gets two edits with identical Edit arguments ("Gjall", "Gjall"). Their
            // MatchWhere lambdas and their own SpawnAtDay and SpawnAtNight values are what differ
            // between them.
            SpawnEntry gjallDayMistlands = SpawnEntry.Edit("Gjall", "Gjall")
                .MatchWhere(m =>
                {
                    m.Biome = Heightmap.Biome.Mistlands;
                    // This block matches on SpawnAtNight false where the night block matches on
                    // SpawnAtDay false. If both used the same flag, the two MatchWhere lambdas
                    // would be identical.
                    m.SpawnAtNight = false;
                })
                .With(e => e.SpawnName = "MM Mistlands - Gjall Day")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.Mistlands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 2600f)
                .With(e => e.SpawnChance = 4f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            // Day Gjall uses interval 2600 with chance 4. The night entry uses 2300 with 5, so of
            // the pair the night one has both the shorter interval and the higher chance.
            entries.Add(gjallDayMistlands);

            // Night Gjall counterpart. Like the day entry, it is capped at one and its group size
            // is fixed at 1 to 1.
            SpawnEntry gjallNightMistlands = SpawnEntry.Edit("Gjall", "Gjall")
                .MatchWhere(m =>
                {
                    m.Biome = Heightmap.Biome.Mistlands;
                    // The same SpawnAtDay false criterion as the night Seeker match, paired here
                    // with the Gjall prefab.
                    m.SpawnAtDay = false;
                })
                .With(e => e.SpawnName = "MM Mistlands - Gjall Night")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.Mistlands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 2300f)
                .With(e => e.SpawnChance = 5f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = false)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            // After this Add the list holds two entries built from the same Edit label and prefab,
            // distinguishable by SpawnName and by their day and night flags.
            entries.Add(gjallNightMistlands);

            // Neither the Hare nor any later block calls MatchWhere, so each carries only its Edit
            // arguments plus its With values. MinLevel and MaxLevel are both 1, pinning the Hare
            // to level 1. It spawns by day only, up to 4 at once in groups of 1 to 3.
            SpawnEntry hareDayMistlands = SpawnEntry.Edit("Hare", "Hare")
                .With(e => e.SpawnName = "MM Mistlands - Hare Day")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.Mistlands)
                .With(e => e.MaxSpawned = 4)
                .With(e => e.SpawnInterval = 150f)
                .With(e => e.SpawnChance = 30f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 3)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 1)
                .With(e => e.MinLevel = 1);
            // The Hare is the only Mistlands entry here with a level range narrower than 1 to 4 or
            // 2 to 5.
            entries.Add(hareDayMistlands);

            // The Edit label is "Seeker Brute" and the prefab is SeekerBrute, while SpawnName
            // calls it Seeker Soldier Night. It is night only and capped at one, with interval
            // 1000 and chance 8.
            SpawnEntry seekerBruteNightMistlands = SpawnEntry.Edit("Seeker Brute", "SeekerBrute")
                .With(e => e.SpawnName = "MM Mistlands - Seeker Soldier Night")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.Mistlands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 1000f)
                .With(e => e.SpawnChance = 8f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = false)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            // Of the six Mistlands entries, this and both Gjall entries cap MaxSpawned at 1.
            entries.Add(seekerBruteNightMistlands);

            // This is the only Mistlands entry whose RequiredGlobalKey is a string
            // ("defeated_queen") rather than null. It is also the only one with both SpawnAtDay
            // and SpawnAtNight true. Its levels 2 to 5 sit one step above the 1 to 4 used by the
            // Seeker, Gjall and Seeker Brute entries.
            SpawnEntry seekerWhenQueenDefeatedMistlands = SpawnEntry.Edit("Seeker defeated queen other biomes", "Seeker")
                .With(e => e.SpawnName = "MM Mistlands - Seeker Queen Progression")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.Mistlands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 550f)
                .With(e => e.SpawnChance = 7f)
                .With(e => e.RequiredGlobalKey = "defeated_queen")
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 5)
                .With(e => e.MinLevel = 2);
            // This is the last Mistlands entry; every block after this sets
            // Heightmap.Biome.AshLands.
            entries.Add(seekerWhenQueenDefeatedMistlands);

            // The meteor edit on projectile_ashlandmeteor is appended with Enabled false, so it
            // sits in the list switched off, yet all its other fields are still filled in. It
            // needs the defeated_dragon key and one of the four listed environment names. It is
            // limited to BiomeArea Median and has a spawn radius of 3 to 20 and a group radius of
            // 30.
            SpawnEntry meteor = SpawnEntry.Edit("Meteor", "projectile_ashlandmeteor")
                .With(e => e.SpawnName = "Meteor")
                .With(e => e.Enabled = false)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.BiomeArea = Heightmap.BiomeArea.Median)
                .With(e => e.MaxSpawned = 10)
                .With(e => e.SpawnInterval = 5f)
                .With(e => e.SpawnChance = 5f)
                .With(e => e.SpawnRadiusMin = 3f)
                .With(e => e.SpawnRadiusMax = 20f)
                .With(e => e.RequiredGlobalKey = "defeated_dragon")
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.RequiredEnvironments = new string[] { "Ashlands_ashrain", "Ashlands_storm", "Ashlands_CinderRain", "GoblinKing" })
                .With(e => e.GroupSizeMax = 3)
                .With(e => e.GroupRadius = 30f)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.MinAltitude = -1000f)
                .With(e => e.MaxAltitude = 1000f)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.GroundOffset = 150f)
                .With(e => e.GroundOffsetRandom = 100f);
            // No GroupSizeMin, MinLevel or MaxLevel is set for the meteor, so those keep whatever
            // value Edit started with.
            entries.Add(meteor);

            // The three CinderSky blocks differ from the creature entries. They may spawn close to
            // the player, inside player bases and in lava, allow tilt up to 90, span altitudes
            // from -1000 to 1000, and set a ground offset. This one is tied to Ashlands_CinderRain
            // alone. Among the three it has the shortest interval (6), the highest chance (70) and
            // the largest group (14, radius 100).
            SpawnEntry cinderSkyCinderRain = SpawnEntry.Edit("CinderSky CinderRain", "CinderSky")
                .With(e => e.SpawnName = "CinderSky CinderRain")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.BiomeArea = Heightmap.BiomeArea.Median)
                .With(e => e.MaxSpawned = 10)
                .With(e => e.SpawnInterval = 6f)
                .With(e => e.SpawnChance = 70f)
                .With(e => e.SpawnRadiusMin = 1f)
                .With(e => e.SpawnRadiusMax = 60f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.RequiredEnvironments = new string[] { "Ashlands_CinderRain" })
                .With(e => e.GroupSizeMax = 14)
                .With(e => e.GroupRadius = 100f)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.MinAltitude = -1000f)
                .With(e => e.MaxAltitude = 1000f)
                .With(e => e.MaxTilt = 90f)
                .With(e => e.InLava = true)
                .With(e => e.CanSpawnCloseToPlayer = true)
                .With(e => e.InsidePlayerBase = true)
                .With(e => e.HuntPlayer = false)
                .With(e => e.GroundOffset = 100f)
                .With(e => e.GroundOffsetRandom = 40f);
            // Each CinderSky entry sets ClearRequiredEnvironments true and then a one-name
            // RequiredEnvironments array, so each is bound to a different single weather name.
            entries.Add(cinderSkyCinderRain);

            // The ash rain variant has the same placement flags as the cinder rain entry. It is
            // slower and smaller: interval 20, chance 40, groups of at most 3 within radius 15,
            // and spawn radius up to 40 instead of 60.
            SpawnEntry cinderSkyAshRain = SpawnEntry.Edit("CinderSky Ashrain", "CinderSky")
                .With(e => e.SpawnName = "CinderSky Ashrain")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.BiomeArea = Heightmap.BiomeArea.Median)
                .With(e => e.MaxSpawned = 10)
                .With(e => e.SpawnInterval = 20f)
                .With(e => e.SpawnChance = 40f)
                .With(e => e.SpawnRadiusMin = 1f)
                .With(e => e.SpawnRadiusMax = 40f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.RequiredEnvironments = new string[] { "Ashlands_ashrain" })
                .With(e => e.GroupSizeMax = 3)
                .With(e => e.GroupRadius = 15f)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.MinAltitude = -1000f)
                .With(e => e.MaxAltitude = 1000f)
                .With(e => e.MaxTilt = 90f)
                .With(e => e.InLava = true)
                .With(e => e.CanSpawnCloseToPlayer = true)
                .With(e => e.InsidePlayerBase = true)
                .With(e => e.HuntPlayer = false)
                .With(e => e.GroundOffset = 100f)
                .With(e => e.GroundOffsetRandom = 40f);
            // Both CinderSky entries so far use ground offset 100 with random 40; the storm entry
            // below lowers the base to 50.
            entries.Add(cinderSkyAshRain);

            // The storm variant names the CinderStorm prefab where the other two name CinderSky.
            // Its interval of 3500 is far longer than their 6 and 20, with chance 60, and it is
            // bound to Ashlands_storm.
            SpawnEntry cinderSkyStorm = SpawnEntry.Edit("CinderSky Storm", "CinderStorm")
                .With(e => e.SpawnName = "CinderSky Storm")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.BiomeArea = Heightmap.BiomeArea.Median)
                .With(e => e.MaxSpawned = 10)
                .With(e => e.SpawnInterval = 3500f)
                .With(e => e.SpawnChance = 60f)
                .With(e => e.SpawnRadiusMin = 1f)
                .With(e => e.SpawnRadiusMax = 40f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.RequiredEnvironments = new string[] { "Ashlands_storm" })
                .With(e => e.GroupSizeMax = 3)
                .With(e => e.GroupRadius = 15f)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.MinAltitude = -1000f)
                .With(e => e.MaxAltitude = 1000f)
                .With(e => e.MaxTilt = 90f)
                .With(e => e.InLava = true)
                .With(e => e.CanSpawnCloseToPlayer = true)
                .With(e => e.InsidePlayerBase = true)
                .With(e => e.HuntPlayer = false)
                .With(e => e.GroundOffset = 50f)
                .With(e => e.GroundOffsetRandom = 40f);
            // The three sky entries share MaxSpawned 10 and BiomeArea Median, so a change to
            // either is usually wanted on all three.
            entries.Add(cinderSkyStorm);

            // Bonemaw serpent: MinOceanDepth 5 keeps it to water at least that deep. It spawns day
            // and night.
            SpawnEntry bonemawSerpentAshlands = SpawnEntry.Edit("Bonemaw Serpent", "BonemawSerpent")
                .With(e => e.SpawnName = "MM Ashlands - Bonemaw Serpent")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 1800f)
                .With(e => e.SpawnChance = 4f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.MinOceanDepth = 5f)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(bonemawSerpentAshlands);

            // Fallen Valkyrie and Morgen are the rarest Ashlands creatures here, with chances 2
            // and 2.5 against intervals of 3200 and 3000. Both are day only and capped at one.
            SpawnEntry fallenValkyrieDayAshlands = SpawnEntry.Edit("Fallen Valkyrie", "FallenValkyrie")
                .With(e => e.SpawnName = "MM Ashlands - Fallen Valkyrie Day")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 3200f)
                .With(e => e.SpawnChance = 2f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(fallenValkyrieDayAshlands);

            // 2.5 is the only fractional SpawnChance in this method. The Edit label carries a
            // bracketed suffix while the prefab is Morgen_NonSleeping.
            SpawnEntry morgenDayAshlands = SpawnEntry.Edit("Morgen [Non-sleeper]", "Morgen_NonSleeping")
                .With(e => e.SpawnName = "MM Ashlands - Morgen Day")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 3000f)
                .With(e => e.SpawnChance = 2.5f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(morgenDayAshlands);

            // Asksvin has a day and a night entry on the same prefab, told apart by their Edit
            // labels. Day allows two at once in groups of up to 2, with interval 500 and chance
            // 12. Night allows one, in groups of one, with interval 650 and chance 7.
            SpawnEntry asksvinDayAshlands = SpawnEntry.Edit("Asksvin [DAY]", "Asksvin")
                .With(e => e.SpawnName = "MM Ashlands - Asksvin Day")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 2)
                .With(e => e.SpawnInterval = 500f)
                .With(e => e.SpawnChance = 12f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 2)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(asksvinDayAshlands);

            // Night Asksvin has the longer interval and the lower chance of the pair, so fewer
            // spawn after dark.
            SpawnEntry asksvinNightAshlands = SpawnEntry.Edit("Asksvin [NIGHT]", "Asksvin")
                .With(e => e.SpawnName = "MM Ashlands - Asksvin Night")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 650f)
                .With(e => e.SpawnChance = 7f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = false)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(asksvinNightAshlands);

            // Volture is day only and has no night counterpart in this method. Its tuning of two
            // at once, groups of 1 to 2 and chance 12 matches day Asksvin except for the 400
            // interval.
            SpawnEntry voltureDay = SpawnEntry.Edit("Volture", "Volture")
                .With(e => e.SpawnName = "MM Ashlands - Volture Day")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 2)
                .With(e => e.SpawnInterval = 400f)
                .With(e => e.SpawnChance = 12f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 2)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(voltureDay);

            // Charred Twitcher day and night are tuned close together: day uses 280 and 16, night
            // 260 and 14. Both are capped at two, in groups of 1 to 2.
            SpawnEntry charredTwitcherDayAshlands = SpawnEntry.Edit("Charred Twitcher [DAY]", "Charred_Twitcher")
                .With(e => e.SpawnName = "MM Ashlands - Charred Twitcher Day")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 2)
                .With(e => e.SpawnInterval = 280f)
                .With(e => e.SpawnChance = 16f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 2)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(charredTwitcherDayAshlands);

            // The night Twitcher has a shorter interval but a lower chance than the day entry, so
            // neither time of day is strictly more active.
            SpawnEntry charredTwitcherNightAshlands = SpawnEntry.Edit("Charred Twitcher [NIGHT]", "Charred_Twitcher")
                .With(e => e.SpawnName = "MM Ashlands - Charred Twitcher Night")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 2)
                .With(e => e.SpawnInterval = 260f)
                .With(e => e.SpawnChance = 14f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 2)
                .With(e => e.SpawnAtDay = false)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(charredTwitcherNightAshlands);

            // Charred Archer and Charred Melee each appear twice: a day entry here and a night
            // entry at the end of the method, told apart by their Edit labels and SpawnName. This
            // day archer is capped at one, with interval 420 and chance 10.
            SpawnEntry charredArcherDayAshlands = SpawnEntry.Edit("Charred Archer", "Charred_Archer")
                .With(e => e.SpawnName = "MM Ashlands - Charred Archer Day")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 420f)
                .With(e => e.SpawnChance = 10f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(charredArcherDayAshlands);

            // Day Charred Melee allows two at once in groups of 1 to 2, with interval 380 and
            // chance 12.
            SpawnEntry charredMeleeDayAshlands = SpawnEntry.Edit("Charred Melee", "Charred_Melee")
                .With(e => e.SpawnName = "MM Ashlands - Charred Melee Day")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 2)
                .With(e => e.SpawnInterval = 380f)
                .With(e => e.SpawnChance = 12f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 2)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(charredMeleeDayAshlands);

            // Lava Blob uses the BlobLava prefab, spawns by day only and is capped at one, with
            // interval 750 and chance 7.
            SpawnEntry lavaBlobDayAshlands = SpawnEntry.Edit("Lava Blob", "BlobLava")
                .With(e => e.SpawnName = "MM Ashlands - Blob Lava Day")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 750f)
                .With(e => e.SpawnChance = 7f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(lavaBlobDayAshlands);

            // Lava Rock is the only entry to set OutsideLava, and it pairs false with InLava true,
            // so its flags ask for lava and exclude ground outside it. MinAltitude 2 and MaxTilt
            // 60 narrow the placement further. Its interval of 4 and chance of 80 are the shortest
            // and highest in the method. It sets no MaxSpawned, GroupSizeMin or levels, leaving
            // those as Edit supplied them.
            SpawnEntry lavaRockAshlands = SpawnEntry.Edit("Lava Rock", "LavaRock")
                .With(e => e.SpawnName = "Lava Rock")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.SpawnInterval = 4f)
                .With(e => e.SpawnChance = 80f)
                .With(e => e.SpawnRadiusMin = 0.1f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMax = 2)
                .With(e => e.GroupRadius = 12f)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.MinAltitude = 2f)
                .With(e => e.MaxAltitude = 1000f)
                .With(e => e.MaxTilt = 60f)
                .With(e => e.InLava = true)
                .With(e => e.OutsideLava = false)
                .With(e => e.CanSpawnCloseToPlayer = true)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false);
            entries.Add(lavaRockAshlands);

            // Dverger uses the DvergerAshlands prefab, is limited to BiomeArea Median and spawns
            // by day only. It is the only entry that sets SpawnDistance (30). It sets MaxLevel 3
            // but no MinLevel or GroupSizeMin.
            SpawnEntry dvergerAshlands = SpawnEntry.Edit("Dverger", "DvergerAshlands")
                .With(e => e.SpawnName = "Dverger Ashlands")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.BiomeArea = Heightmap.BiomeArea.Median)
                .With(e => e.MaxSpawned = 2)
                .With(e => e.SpawnInterval = 1000f)
                .With(e => e.SpawnChance = 10f)
                .With(e => e.SpawnDistance = 30f)
                .With(e => e.SpawnRadiusMin = 50f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMax = 2)
                .With(e => e.GroupRadius = 3f)
                .With(e => e.SpawnAtDay = true)
                .With(e => e.SpawnAtNight = false)
                .With(e => e.MinAltitude = 0f)
                .With(e => e.MaxAltitude = 1000f)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 3);
            entries.Add(dvergerAshlands);

            // Night Charred Melee keeps the day entry's cap of two, groups of 1 to 2 and chance
            // 12. Only the interval differs: 360 against 380.
            SpawnEntry charredMeleeNightAshlands = SpawnEntry.Edit("Charred Melee [Other biomes when Fader is defeated]", "Charred_Melee")
                .With(e => e.SpawnName = "MM Ashlands - Charred Melee Night")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 2)
                .With(e => e.SpawnInterval = 360f)
                .With(e => e.SpawnChance = 12f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 2)
                .With(e => e.SpawnAtDay = false)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            entries.Add(charredMeleeNightAshlands);

            // Night Charred Archer is capped at one with interval 480 and chance 8, against the
            // day entry's 420 and 10.
            SpawnEntry charredArcherNightAshlands = SpawnEntry.Edit("Charred Archer [Other biomes when Fader is defeated]", "Charred_Archer")
                .With(e => e.SpawnName = "MM Ashlands - Charred Archer Night")
                .With(e => e.Enabled = true)
                .With(e => e.DevDisabled = false)
                .With(e => e.Biome = Heightmap.Biome.AshLands)
                .With(e => e.MaxSpawned = 1)
                .With(e => e.SpawnInterval = 480f)
                .With(e => e.SpawnChance = 8f)
                .With(e => e.RequiredGlobalKey = null)
                .With(e => e.ClearRequiredEnvironments = true)
                .With(e => e.GroupSizeMin = 1)
                .With(e => e.GroupSizeMax = 1)
                .With(e => e.SpawnAtDay = false)
                .With(e => e.SpawnAtNight = true)
                .With(e => e.CanSpawnCloseToPlayer = false)
                .With(e => e.InsidePlayerBase = false)
                .With(e => e.HuntPlayer = false)
                .With(e => e.MaxLevel = 4)
                .With(e => e.MinLevel = 1);
            // This is the final append, so the list ends with the two night Charred entries after
            // the Dverger.
            entries.Add(charredArcherNightAshlands);
        }
    }
}
