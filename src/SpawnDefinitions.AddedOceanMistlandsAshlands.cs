/*
 * Builds one block of spawn definitions and appends them to a list supplied by the caller: serpent
 * variants for the ocean, extra day, night and boss-gated entries for the Mistlands, and night
 * entries for the Ashlands. Each entry is made by SpawnEntry.Add from three strings, filled in by
 * the lambda passed to With, and then appended, so the list grows by 28 entries in the order
 * written. Several entries pass, as their third string, the exact SpawnName given to an entry
 * earlier in this method, which ties those pairs together by text alone. Entries with the same
 * first argument are still added separately, so nothing here removes or merges anything.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    public static partial class SpawnDefinitions
    {
        /// <summary>
        /// Golden Master additions part 5:
        /// Adds serpent variants, hare / moth / deathsquito variants,
        /// assorted mistlands / ashlands extra spawns and weather variants.
        /// </summary>
        private static void AddGoldenMasterAdditions5(List<SpawnEntry> entries) {
            // Serpent additions
            SpawnEntry serpentling = SpawnEntry.Add("Serpentling_bal", "Serpent", "MM Ocean - Serpent Base")
                .With(e => {
                    // SpawnName is assigned first in every callback. Some entries in this method
                    // pass another entry's SpawnName as their third argument: the Ell, Dverger
                    // mage and Seeker Soldier pairs. These strings therefore act as keys, and a
                    // rename must be matched character for character wherever the name is quoted.
                    e.SpawnName = "MM Ocean - Serpentling after Moder";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    // Biome is assigned in every callback, so the value set here replaces whatever
                    // biome the entry held before the callback ran. That matters below, where many
                    // entries name an entry from a different biome as their third argument.
                    e.Biome = Heightmap.Biome.Ocean;
                    // MaxSpawned of 1 here matches the fixed group size of 1 set below. Entries in
                    // this method that allow groups of two also raise MaxSpawned to 2.
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 2800f;
                    e.SpawnChance = 2f;
                    // Gated on the global key "defeated_dragon". The two blood entries below use
                    // "defeated_goblinking" instead, so this is the earliest-gated of the three
                    // serpent entries.
                    e.RequiredGlobalKey = "defeated_dragon";
                    // ClearRequiredEnvironments is true on every entry in this method. Only the
                    // Stormdrake entry goes on to assign RequiredEnvironments, and it does so
                    // after setting this flag.
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    // Both day and night are enabled here, unlike the two blood entries, which set
                    // SpawnAtDay false and keep only night.
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    // MinDistanceFromCenter appears only on the three serpent entries. It is 2500
                    // here and 4750 on both blood variants, so they require 1.9 times this
                    // distance (4750 / 2500).
                    e.MinDistanceFromCenter = 2500f;
                    // MaxLevel and MinLevel are both 1, which pins this entry to a single level.
                    // The blood serpent below ranges from 2 to 5.
                    e.MaxLevel = 1;
                    e.MinLevel = 1;
                    // WarnIfTemplateMissing is true on all 28 entries in this method, so every one
                    // opts into the warning this flag controls.
                    e.WarnIfTemplateMissing = true;
                });
            // entries must not be null. The first Add on a null list throws a
            // NullReferenceException before any entry from this method is stored.
            entries.Add(serpentling);

            // Shares the serpentling's second and third arguments. It differs in gate key,
            // interval (2200 against 2800), night-only timing, distance (4750 against 2500) and
            // level range (2 to 5 against 1).
            SpawnEntry serpentBlood = SpawnEntry.Add("SerpentBlood_bal", "Serpent", "MM Ocean - Serpent Base")
                .With(e => {
                    e.SpawnName = "MM Ocean - Blood Serpent Yagluth Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Ocean;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 2200f;
                    e.SpawnChance = 2f;
                    // "defeated_goblinking" gates both blood entries, so neither can appear before
                    // that key is set, whatever the other values say.
                    e.RequiredGlobalKey = "defeated_goblinking";
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MinDistanceFromCenter = 4750f;
                    // The range of 2 to 5 is the one also used by the Seeker Soldier and Gjall
                    // Queen progression entries further down. These are the three entries here
                    // whose MinLevel is above 1.
                    e.MaxLevel = 5;
                    e.MinLevel = 2;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(serpentBlood);

            // The blood serpentling mirrors the blood serpent's key, night-only timing and 4750
            // distance. It uses a longer interval (3000 against 2200) and a level fixed at 1.
            SpawnEntry serpentlingBlood = SpawnEntry.Add("SerpentlingBlood_bal", "Serpent", "MM Ocean - Serpent Base")
                .With(e => {
                    e.SpawnName = "MM Ocean - Blood Serpentling Yagluth Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Ocean;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 3000f;
                    e.SpawnChance = 2f;
                    e.RequiredGlobalKey = "defeated_goblinking";
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MinDistanceFromCenter = 4750f;
                    e.MaxLevel = 1;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(serpentlingBlood);

            // Hare / Moth / Deathsquito variants
            SpawnEntry hareNight = SpawnEntry.Add("Hare", "Hare", "MM Mistlands - Hare Day")
                .With(e => {
                    // Night counterpart of the entry named by the third argument. SpawnAtDay false
                    // and SpawnAtNight true below make the switch, and "Hare" serves as both first
                    // and second argument.
                    e.SpawnName = "MM Mistlands - Hare Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    // MaxSpawned 2 equals GroupSizeMax 2. The same pairing appears on each entry
                    // here whose groups can reach two: this hare, the moth, the wild wisp, the
                    // night Ell and the scorched greydwarf.
                    e.MaxSpawned = 2;
                    // At 300, this is the shortest interval in the method. Only the moth's chance
                    // of 18 and the wild wisp's and night Ell's 14 exceed this entry's 12.
                    e.SpawnInterval = 300f;
                    e.SpawnChance = 12f;
                    // RequiredGlobalKey is assigned null rather than left alone. Whatever key the
                    // entry held before the callback is overwritten, so this entry carries no gate
                    // key.
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 2;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MaxLevel = 1;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(hareNight);

            // Shares the Hare Day third argument with the night hare above but has its own first
            // argument. It uses day-only timing, a cap of 1 and a much longer interval (1600
            // against 300).
            SpawnEntry bunnyDay = SpawnEntry.Add("Bunny_bal", "Hare", "MM Mistlands - Hare Day")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Bunny Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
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
                    e.MaxLevel = 1;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(bunnyDay);

            // The second and third arguments name Deathsquito and a Plains entry, yet the Biome
            // assignment below sets Mistlands. The moth's biome therefore comes from the callback,
            // not from that entry.
            SpawnEntry mothNight = SpawnEntry.Add("Moth_bal", "Deathsquito", "MM Plains - Deathsquito Day")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Moth Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 2;
                    e.SpawnInterval = 350f;
                    e.SpawnChance = 18f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 2;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    // A level range of 1 to 4 is the most common range among the Mistlands and
                    // Ashlands entries in this method. The hares and the Asksvin hatchling stay
                    // fixed at 1.
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(mothNight);

            // Seeker / seeker brute / stone golem
            SpawnEntry seekerBonusNight = SpawnEntry.Add("Seeker", "Seeker", "MM Mistlands - Seeker Day")
                .With(e => {
                    // A bonus night entry built from the Seeker Day third argument. The seeker egg
                    // and brood spawner further down pass the same third argument, but add the
                    // "defeated_queen" gate that this one lacks.
                    e.SpawnName = "MM Mistlands - Seeker Night Bonus";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 350f;
                    e.SpawnChance = 10f;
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
            entries.Add(seekerBonusNight);

            // The template says night, but the flags below make this a day entry, and its SpawnName
            // ends in "Day". The later Queen entry uses that SpawnName as its template, so the two
            // must stay in step.
            SpawnEntry seekerSoldierDay = SpawnEntry.Add("SeekerBrute", "SeekerBrute", "MM Mistlands - Seeker Soldier Night")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Seeker Soldier Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    // Interval 1200 and chance 6 here compare with 1300 and 3 on the Queen
                    // progression entry. That entry takes this SpawnName as its third argument.
                    e.SpawnInterval = 1200f;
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
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(seekerSoldierDay);

            // The goleming names a Mountain stone golem entry as its third argument. The callback
            // assigns it the Mistlands biome and day-only timing.
            SpawnEntry golemingDay = SpawnEntry.Add("Goleming_bal", "StoneGolem", "MM Mountain - Stone Golem")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Goleming Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 750f;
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
            entries.Add(golemingDay);

            // Uses the same Deathsquito second and third arguments as the moth entry. The two
            // differ in interval (450 against 350) and chance (14 against 18), and are otherwise
            // set alike.
            SpawnEntry wildWispNight = SpawnEntry.Add("WildWisp_bal", "Deathsquito", "MM Plains - Deathsquito Day")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Wild Wisp Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 2;
                    e.SpawnInterval = 450f;
                    e.SpawnChance = 14f;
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
            entries.Add(wildWispNight);

            // Day Ell entry, with Leech as its second argument and a Swamp entry as its third. Its
            // SpawnName "MM Mistlands - Ell Day" is the third argument of the night Ell entry
            // below, so renaming it affects that entry too.
            SpawnEntry ellDayLeech = SpawnEntry.Add("Ell_bal", "Leech", "MM Swamp - Leech Day")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Ell Day";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1000f;
                    e.SpawnChance = 5f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = true;
                    e.SpawnAtNight = false;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    // MinOceanDepth 5 is set on both Ell entries and on no other entry in this
                    // method. These two are the only ones here with a depth limit.
                    e.MinOceanDepth = 5f;
                    e.HuntPlayer = false;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(ellDayLeech);

            // Uses "Ell_bal" as both first and second argument and the day Ell SpawnName as its
            // third, so it depends on the entry above keeping that exact name. It is set apart by
            // night timing, a cap of 2 and a shorter interval (500 against 1000).
            SpawnEntry ellNight = SpawnEntry.Add("Ell_bal", "Ell_bal", "MM Mistlands - Ell Day")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Ell Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 2;
                    e.SpawnInterval = 500f;
                    e.SpawnChance = 14f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 2;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.MinOceanDepth = 5f;
                    e.HuntPlayer = false;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(ellNight);

            // Dverger mages (base/fire/ice/support)
            SpawnEntry dvergerMage = SpawnEntry.Add("DvergerMage", "Dverger", "MM Mistlands - Dverger")
                .With(e => {
                    // Base Dverger mage. Its SpawnName is the third argument of the fire, ice and
                    // support mage entries that follow, so all four are linked through this one
                    // string.
                    e.SpawnName = "MM Mistlands - Dverger Mage";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 900f;
                    e.SpawnChance = 3f;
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
            entries.Add(dvergerMage);

            // The fire and ice mages share every number (interval 1100, chance 2, cap 1, levels 1
            // to 4). They differ from each other only in first argument and SpawnName.
            SpawnEntry dvergerMageFire = SpawnEntry.Add("DvergerMageFire", "DvergerMage", "MM Mistlands - Dverger Mage")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Dverger Mage Fire";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1100f;
                    e.SpawnChance = 2f;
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
            entries.Add(dvergerMageFire);

            SpawnEntry dvergerMageIce = SpawnEntry.Add("DvergerMageIce", "DvergerMage", "MM Mistlands - Dverger Mage")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Dverger Mage Ice";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1100f;
                    e.SpawnChance = 2f;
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
            entries.Add(dvergerMageIce);

            // The support mage is the sparsest of the four: interval 1300 and chance 1, against
            // 900 and 3 on the base mage.
            SpawnEntry dvergerMageSupport = SpawnEntry.Add("DvergerMageSupport", "DvergerMage", "MM Mistlands - Dverger Mage")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Dverger Mage Support";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1300f;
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
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(dvergerMageSupport);

            // Stormdrake / seeker broods
            SpawnEntry stormdrakeThunder = SpawnEntry.Add("Stormdrake_bal", "Stormdrake_bal", "MM Ocean - Stormdrake Weather")
                .With(e => {
                    // The Stormdrake takes "Stormdrake_bal" as first and second argument and an
                    // Ocean weather entry as its third. The callback sets the Mistlands biome.
                    e.SpawnName = "MM Mistlands - Stormdrake Thunder";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1100f;
                    e.SpawnChance = 5f;
                    // Gated on "defeated_gdking", the only use of that key in this method.
                    e.RequiredGlobalKey = "defeated_gdking";
                    e.ClearRequiredEnvironments = true;
                    // The only entry here that assigns RequiredEnvironments, a two-element array.
                    // It comes after ClearRequiredEnvironments in the callback, so moving it above
                    // that line changes the order in which both are set.
                    e.RequiredEnvironments = new [] { "ThunderStorm", "Mistlands_thunder" };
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
            entries.Add(stormdrakeThunder);

            // The seeker egg and brood spawner are both night-only, gated on "defeated_queen" and
            // built from the Seeker Day third argument. Each has a cap and group size of 1.
            SpawnEntry seekerEgg = SpawnEntry.Add("SeekerEgg_bal", "Seeker", "MM Mistlands - Seeker Day")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Seeker Egg Queen Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 2200f;
                    e.SpawnChance = 2f;
                    e.RequiredGlobalKey = "defeated_queen";
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    // No MaxLevel or MinLevel is assigned here, so the entry keeps whatever level
                    // values it held before the callback. The same holds for the brood spawner and
                    // the Surtling spawner.
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(seekerEgg);

            SpawnEntry seekerBrood = SpawnEntry.Add("SeekerBroodSpawner_bal", "Seeker", "MM Mistlands - Seeker Day")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Seeker Spawner Queen Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    // Interval 3200 is the longest in this method. Chance 1 is the lowest, shared
                    // only with the support mage and the Surtling spawner.
                    e.SpawnInterval = 3200f;
                    e.SpawnChance = 1f;
                    e.RequiredGlobalKey = "defeated_queen";
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(seekerBrood);

            // Unlike the day entry it names, this one spawns both day and night, is gated on
            // "defeated_queen" and has levels 2 to 5.
            SpawnEntry seekerBruteQueen = SpawnEntry.Add("SeekerBrute", "SeekerBrute", "MM Mistlands - Seeker Soldier Day")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Seeker Soldier Queen Progression";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1300f;
                    e.SpawnChance = 3f;
                    e.RequiredGlobalKey = "defeated_queen";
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
            entries.Add(seekerBruteQueen);

            // The Gjall progression entry mirrors the Seeker Soldier one in key, timing and
            // levels. It has a longer interval (2200 against 1300) and a lower chance (2 against
            // 3).
            SpawnEntry gjallQueen = SpawnEntry.Add("Gjall", "Gjall", "MM Mistlands - Gjall Day")
                .With(e => {
                    e.SpawnName = "MM Mistlands - Gjall Queen Progression";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.Mistlands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 2200f;
                    e.SpawnChance = 2f;
                    e.RequiredGlobalKey = "defeated_queen";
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
            entries.Add(gjallQueen);

            // Ashlands additions
            SpawnEntry charredMageNight = SpawnEntry.Add("Charred_Mage", "Charred_Melee", "MM Ashlands - Charred Melee Day")
                .With(e => {
                    // A charred mage night entry built from the charred melee day entry named by
                    // the third argument. The callback sets night-only timing and the AshLands
                    // biome.
                    e.SpawnName = "MM Ashlands - Charred Mage Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    // Heightmap.Biome.AshLands, with a capital L, is the enum member used by every
                    // Ashlands entry in this method.
                    e.Biome = Heightmap.Biome.AshLands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 900f;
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
            entries.Add(charredMageNight);

            // The hatchling keeps its level fixed at 1. With interval 2400 and chance 2, it is
            // among the slowest entries here.
            SpawnEntry asksvinHatchling = SpawnEntry.Add("Asksvin_hatchling", "Asksvin", "MM Ashlands - Asksvin Day")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Asksvin Hatchling Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.AshLands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 2400f;
                    e.SpawnChance = 2f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MaxLevel = 1;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(asksvinHatchling);

            // Volture uses "Volture" as both first and second argument and switches the day entry
            // named third to night-only timing.
            SpawnEntry volture = SpawnEntry.Add("Volture", "Volture", "MM Ashlands - Volture Day")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Volture Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.AshLands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 550f;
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
            entries.Add(volture);

            // Surtling spawner: interval 3000, chance 1, and no levels assigned. Like the seeker
            // egg, it keeps whatever level values it held before the callback.
            SpawnEntry surtlingSpawner = SpawnEntry.Add("SurtlingSpawner_bal", "Surtling", "MM Ashlands - Surtling Day")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Surtling Spawner Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.AshLands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 3000f;
                    e.SpawnChance = 1f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 1;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.WarnIfTemplateMissing = true;
                });
            entries.Add(surtlingSpawner);

            // Blob tar names a Plains night entry as its third argument, but the Biome assignment
            // puts it in AshLands.
            SpawnEntry blobTarNight = SpawnEntry.Add("BlobTar", "BlobTar", "MM Plains - Growth Night")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Blob Tar Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.AshLands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 950f;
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
            entries.Add(blobTarNight);

            // Blob acid uses "BlobAcid_bal" as both first and second argument and a Swamp night
            // entry as its third.
            SpawnEntry blobAcidNight = SpawnEntry.Add("BlobAcid_bal", "BlobAcid_bal", "MM Swamp - Blob Acid Night")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Blob Acid Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.AshLands;
                    e.MaxSpawned = 1;
                    e.SpawnInterval = 1100f;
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
            entries.Add(blobAcidNight);

            // Built from a Meadows night Greydwarf entry. This callback is the only one in the
            // method that sets InForest and OutsideForest.
            SpawnEntry greydwarfScorchedNight = SpawnEntry.Add("Greydwarf_Scorched_bal", "Greydwarf", "MM Meadows - Greydwarf Night after Elder")
                .With(e => {
                    e.SpawnName = "MM Ashlands - Scorched Greydwarf Forest Night";
                    e.Enabled = true;
                    e.DevDisabled = false;
                    e.Biome = Heightmap.Biome.AshLands;
                    e.MaxSpawned = 2;
                    e.SpawnInterval = 800f;
                    e.SpawnChance = 6f;
                    e.RequiredGlobalKey = null;
                    e.ClearRequiredEnvironments = true;
                    e.GroupSizeMin = 1;
                    e.GroupSizeMax = 2;
                    e.SpawnAtDay = false;
                    e.SpawnAtNight = true;
                    // InForest true with OutsideForest false limits this entry to forest ground.
                    // Flipping either flag changes where it can appear, not how often.
                    e.InForest = true;
                    e.OutsideForest = false;
                    e.CanSpawnCloseToPlayer = false;
                    e.InsidePlayerBase = false;
                    e.HuntPlayer = false;
                    e.MaxLevel = 4;
                    e.MinLevel = 1;
                    e.WarnIfTemplateMissing = true;
                });
            // Last append of the method. The list now holds these 28 entries behind whatever it
            // held on entry, in the order written above.
            entries.Add(greydwarfScorchedNight);
        }
    }
}
