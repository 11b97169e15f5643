/*
 * Builds twenty-eight spawn entries and appends them to a list supplied by the caller, in the
 * order written: fifteen for the BlackForest biome, then thirteen for the Swamp. Each entry
 * follows the same three steps: SpawnEntry.Add is called with three strings, a With lambda assigns
 * every setting, and entries.Add appends the result. The local variable entry is reused for each
 * one. Several calls pass as their third string the SpawnName of an entry set earlier in this
 * method. If one of those SpawnNames is renamed, the later call still carries the old text unless
 * both places are edited.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia;

public static partial class SpawnDefinitions
{
    /// <summary>
    /// Only appends to the caller's list. It never reads, removes or reorders what is already
    /// there, so earlier items stay ahead of these twenty-eight. A null list throws at the first
    /// entries.Add, after the first SpawnEntry.Add and With have already run.
    /// </summary>
    private static void AddGoldenMasterAdditions1(List<SpawnEntry> entries)
    {
        // MM BlackForest - Greydwarf Crusher Night
        var entry = SpawnEntry.Add("Greydwarf_Crusher_bal", "Greydwarf", "MM Meadows - Greydwarf Night after Elder")
            .With(e =>
            {
                // This exact SpawnName is passed again as the third string when the Crusher Elder
                // 2-5 entry is created further down. Keep the two strings identical when editing
                // either one.
                e.SpawnName = "MM BlackForest - Greydwarf Crusher Night";
                // Every entry in this method sets Enabled to true and DevDisabled to false. To
                // switch one entry off, change that entry alone; the others do not share these
                // values.
                e.Enabled = true;
                e.DevDisabled = false;
                // Biome takes a value of the game's Heightmap.Biome enum. The first fifteen
                // entries use BlackForest and the last thirteen use Swamp, so a new entry's
                // position in the method says nothing about its biome; only this assignment does.
                e.Biome = Heightmap.Biome.BlackForest;
                // MaxSpawned is 1 for most entries here. The exceptions are 2 for Giant Crow Day,
                // BullFrog Day, Blob Day and Leech Night, and 4 for Dark Bat Night.
                e.MaxSpawned = 1;
                // Interval and chance are plain floats with no unit conversion. Across this method
                // the intervals run from 180 (Dark Bat Night) to 3000 (Greydwarf Nest) and the
                // chances from 3 to 30.
                e.SpawnInterval = 650f;
                e.SpawnChance = 7f;
                // A null key puts no global-key gate on this entry. Entries lower down use
                // defeated_eikthyr, defeated_gdking or defeated_bonemass in the same property
                // instead.
                e.RequiredGlobalKey = null;
                // ClearRequiredEnvironments is true on all twenty-eight entries. This entry
                // assigns no RequiredEnvironments array afterwards, unlike the weather variants.
                e.ClearRequiredEnvironments = true;
                // With GroupSizeMin and GroupSizeMax both 1, the group size is fixed at one rather
                // than a range.
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                // SpawnAtDay false with SpawnAtNight true limits this entry to night. Each entry
                // sets both flags explicitly rather than relying on defaults.
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                // Levels run from MinLevel 1 to MaxLevel 4 here. The Elder 2-5 style entries shift
                // the window to 2 through 5, still four levels wide.
                e.MaxLevel = 4;
                e.MinLevel = 1;
                // WarnIfTemplateMissing is true on every entry in this method.
                e.WarnIfTemplateMissing = true;
            });
        // Appended only after With has finished configuring it, so the list receives the fully
        // set-up entry.
        entries.Add(entry);
        // MM BlackForest - Troll Outcast
        entry = SpawnEntry.Add("TrollOutcast_bal", "Troll", "MM Mountain - Troll Day")
            .With(e =>
            {
                // The three strings passed to Add here are "TrollOutcast_bal", "Troll" and "MM
                // Mountain - Troll Day". The Troll Brute and Troll Undead calls pass the same
                // second and third strings and change only the first.
                e.SpawnName = "MM BlackForest - Troll Outcast";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                // 1900 is among the longest intervals in this method, next to 1800, 2200 and 3000.
                // It is paired with a comparatively high chance of 22.
                e.SpawnInterval = 1900f;
                e.SpawnChance = 22f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                // Both SpawnAtDay and SpawnAtNight are true, so time of day puts no limit on this
                // entry. The same holds for the MossRootStatic and Elder 2-5 entries.
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry);
        // MM BlackForest - Stag Ghost Mist after Eikthyr
        entry = SpawnEntry.Add("StagGhost_bal", "StagGhost_bal", "MM Meadows - Stag Ghost Mist after Eikthyr")
            .With(e =>
            {
                // The first two strings passed to Add are identical here ("StagGhost_bal"). The
                // Troll and Giant Crow Day entries use different ones.
                e.SpawnName = "MM BlackForest - Stag Ghost Mist after Eikthyr";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1100f;
                e.SpawnChance = 8f;
                // The defeated_eikthyr key gates this entry and both Giant Crow entries, and no
                // others.
                e.RequiredGlobalKey = "defeated_eikthyr";
                // The clear flag is assigned before RequiredEnvironments inside the same lambda,
                // so both are set by the time With returns.
                e.ClearRequiredEnvironments = true;
                // This three-name list appears again on Giant Crow Weather and Ghost Weather. Each
                // `new[]` creates a separate array, so changing one list leaves the other two
                // untouched.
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
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry);
        // MM BlackForest - Giant Crow Day after Eikthyr
        entry = SpawnEntry.Add("GiantCrow_bal", "Wraith", "MM Swamp - Wraith Night")
            .With(e =>
            {
                // The first two strings passed to Add here differ ("GiantCrow_bal", "Wraith"). The
                // Giant Crow Weather entry below passes this SpawnName as its third string.
                e.SpawnName = "MM BlackForest - Giant Crow Day after Eikthyr";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                // MaxSpawned 2 with GroupSizeMin and GroupSizeMax both 2 means every group has
                // exactly two members, the same number as the cap.
                e.MaxSpawned = 2;
                e.SpawnInterval = 600f;
                e.SpawnChance = 16f;
                e.RequiredGlobalKey = "defeated_eikthyr";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 2;
                e.GroupSizeMax = 2;
                // Day only. The weather variant below is also day only, but it additionally lists
                // environments and allows just one at a time.
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry);
        // MM BlackForest - Giant Crow Weather after Eikthyr
        entry = SpawnEntry.Add("GiantCrow_bal", "GiantCrow_bal", "MM BlackForest - Giant Crow Day after Eikthyr")
            .With(e =>
            {
                // Created with "GiantCrow_bal" for both of its first two strings and the Giant
                // Crow Day SpawnName as its third.
                e.SpawnName = "MM BlackForest - Giant Crow Weather after Eikthyr";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                // A shorter interval (500 against 600) and a slightly lower chance (14 against 16)
                // than the plain day entry, with a group of one.
                e.MaxSpawned = 1;
                e.SpawnInterval = 500f;
                e.SpawnChance = 14f;
                e.RequiredGlobalKey = "defeated_eikthyr";
                e.ClearRequiredEnvironments = true;
                // Same three names as the Stag Ghost and Ghost Weather lists, in the same order.
                e.RequiredEnvironments = new[]
                {
                    "Misty",
                    "Darklands_dark",
                    "DeepForest Mist"
                };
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
        entries.Add(entry);
        // MM BlackForest - MossRootStatic
        entry = SpawnEntry.Add("MossRootStatic_bal", "MossRootStatic_bal", "MM BlackForest - MossRootStatic")
            .With(e =>
            {
                // Both MossRootStatic entries pass identical strings to SpawnEntry.Add. They
                // differ only in what With assigns: the SpawnName here, the ThunderStorm list, no
                // key, and levels 1-4 against 2-5.
                e.SpawnName = "MM BlackForest - MossRootStatic ThunderStorm";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1100f;
                e.SpawnChance = 18f;
                // No key, so this entry depends only on the single ThunderStorm environment and
                // not on progress.
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                // A one-element list. Adding names here widens the weather this entry accepts
                // without touching the Elder variant, which has no list.
                e.RequiredEnvironments = new[]
                {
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
        entries.Add(entry);
        // MM BlackForest - Greydwarf Elder 2-5
        entry = SpawnEntry.Add("Greydwarf", "Greydwarf", "MM Meadows - Greydwarf Night after Elder")
            .With(e =>
            {
                // The "2-5" in this name matches the MinLevel 2 and MaxLevel 5 set at the end of
                // the lambda. If the levels change, the name no longer describes them.
                e.SpawnName = "MM BlackForest - Greydwarf Elder 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                e.SpawnInterval = 400f;
                e.SpawnChance = 15f;
                // defeated_gdking gates eight entries in a row, from here to Troll Brute after
                // Elder. It is the largest group sharing one key in this method.
                e.RequiredGlobalKey = "defeated_gdking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                // MaxLevel 5 and MinLevel 2 give the four-level window 2, 3, 4, 5, one level
                // higher than the 1-4 entries above.
                e.MaxLevel = 5;
                e.MinLevel = 2;
                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry);
        // MM BlackForest - Greydwarf Moss Elder 2-5
        entry = SpawnEntry.Add("Greydwarf_Moss_bal", "Greydwarf_Moss_bal", "MM BlackForest - Greydwarf Moss")
            .With(e =>
            {
                // Created with "Greydwarf_Moss_bal" for its first two strings and "MM BlackForest
                // - Greydwarf Moss" as its third.
                e.SpawnName = "MM BlackForest - Greydwarf Moss Elder 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                // Interval 600 with chance 8 is less frequent than the plain Greydwarf Elder
                // entry, which uses 400 and 15.
                e.SpawnInterval = 600f;
                e.SpawnChance = 8f;
                e.RequiredGlobalKey = "defeated_gdking";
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
        entries.Add(entry);
        // MM BlackForest - MossRootStatic Elder 2-5
        entry = SpawnEntry.Add("MossRootStatic_bal", "MossRootStatic_bal", "MM BlackForest - MossRootStatic")
            .With(e =>
            {
                // Same Add strings as the ThunderStorm MossRootStatic entry. This copy has no
                // environment list and is gated on defeated_gdking instead.
                e.SpawnName = "MM BlackForest - MossRootStatic Elder 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                e.SpawnInterval = 500f;
                e.SpawnChance = 10f;
                e.RequiredGlobalKey = "defeated_gdking";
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
        entries.Add(entry);
        // MM BlackForest - Greydwarf Crusher Elder 2-5
        entry = SpawnEntry.Add("Greydwarf_Crusher_bal", "Greydwarf_Crusher_bal", "MM BlackForest - Greydwarf Crusher Night")
            .With(e =>
            {
                // The third string is the SpawnName of the first entry in this method, so the two
                // Crusher entries are linked through that text.
                e.SpawnName = "MM BlackForest - Greydwarf Crusher Elder 2-5";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                // Interval 900 with chance 5 makes this the rarest of the four Elder 2-5 entries
                // by chance.
                e.SpawnInterval = 900f;
                e.SpawnChance = 5f;
                e.RequiredGlobalKey = "defeated_gdking";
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
        entries.Add(entry);
        // MM BlackForest - Ghost Night after Elder
        entry = SpawnEntry.Add("Ghost", "Wraith", "MM Swamp - Wraith Night")
            .With(e =>
            {
                // This SpawnName is reused as the third Add string by three later calls: Ghost
                // Weather after Elder, Swamp Ghost Day and Swamp Ghost Night.
                e.SpawnName = "MM BlackForest - Ghost Night after Elder";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                e.SpawnInterval = 700f;
                e.SpawnChance = 15f;
                e.RequiredGlobalKey = "defeated_gdking";
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                // Night only, with the same timing flags as the weather variant that follows.
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry);
        // MM BlackForest - Ghost Weather after Elder
        entry = SpawnEntry.Add("Ghost", "Ghost", "MM BlackForest - Ghost Night after Elder")
            .With(e =>
            {
                // Its Add strings, ("Ghost", "Ghost", the Ghost Night after Elder name), are
                // identical to those of both Swamp Ghost entries below.
                e.SpawnName = "MM BlackForest - Ghost Weather after Elder";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                e.SpawnInterval = 900f;
                e.SpawnChance = 10f;
                e.RequiredGlobalKey = "defeated_gdking";
                e.ClearRequiredEnvironments = true;
                // The same three environment names as Stag Ghost and Giant Crow Weather.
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
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry);
        // MM BlackForest - Greydwarf Nest Elder Weather
        entry = SpawnEntry.Add("Spawner_GreydwarfNest", "Spawner_GreydwarfNest", "MM Meadows - Greydwarf Nest after Elder Weather")
            .With(e =>
            {
                // The only entry here whose first two strings start with "Spawner_". It is also
                // the only one with a five-name environment list.
                e.SpawnName = "MM BlackForest - Greydwarf Nest Elder Weather";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                // 3000 is the longest interval in the method, and chance 4 is among the lowest.
                e.SpawnInterval = 3000f;
                e.SpawnChance = 4f;
                e.RequiredGlobalKey = "defeated_gdking";
                e.ClearRequiredEnvironments = true;
                // The list holds both "Mist" and "DeepForest Mist", and not "Misty" from the
                // three-name lists, so the two weather groups overlap only on "DeepForest Mist".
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
                // MinLevel and MaxLevel both 1 fix the level at one. Leech Larva Day is the only
                // other entry with this setting.
                e.MaxLevel = 1;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry);
        // MM BlackForest - Troll Brute after Elder
        entry = SpawnEntry.Add("TrollBrute_bal", "Troll", "MM Mountain - Troll Day")
            .With(e =>
            {
                // Shares "Troll" and "MM Mountain - Troll Day" with the Troll Outcast call above.
                e.SpawnName = "MM BlackForest - Troll Brute after Elder";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                // 2200 is the second longest interval here, with the low chance of 5 and night
                // only.
                e.SpawnInterval = 2200f;
                e.SpawnChance = 5f;
                e.RequiredGlobalKey = "defeated_gdking";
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
        entries.Add(entry);
        // MM BlackForest - Ghost bal after Bonemass
        entry = SpawnEntry.Add("Ghost_bal", "Wraith", "MM Swamp - Wraith Night")
            .With(e =>
            {
                // The only entry gated on defeated_bonemass. Its SpawnName is passed as the third
                // string by the Swamp Ghost bal Night call.
                e.SpawnName = "MM BlackForest - Ghost bal after Bonemass";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.BlackForest;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1800f;
                e.SpawnChance = 5f;
                // Unlike the Swamp entries, which all use null, this BlackForest entry waits for
                // defeated_bonemass.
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
        entries.Add(entry);
        // MM Swamp - BullFrog Day
        entry = SpawnEntry.Add("BullFrog_bal", "Neck", "MM Meadows - Neck Base")
            .With(e =>
            {
                // From here on, all thirteen entries use the Swamp biome. None of them sets a
                // global key or a RequiredEnvironments list, so they are gated only by the day and
                // night flags.
                e.SpawnName = "MM Swamp - BullFrog Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                // MaxSpawned 2 with a group of 1 to 2, so one group of two already reaches the
                // count set here.
                e.MaxSpawned = 2;
                e.SpawnInterval = 300f;
                e.SpawnChance = 22f;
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
        entries.Add(entry);
        // MM Swamp - Leech Larva Day
        entry = SpawnEntry.Add("LeechLarva_bal", "Leech", "MM Swamp - Leech Day")
            .With(e =>
            {
                // Level fixed at 1, as with the Greydwarf Nest entry. The other Leech entries
                // allow levels 1 to 4.
                e.SpawnName = "MM Swamp - Leech Larva Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 750f;
                e.SpawnChance = 8f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                // With MinLevel and MaxLevel both 1 there is no level range at all.
                e.MaxLevel = 1;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry);
        // MM Swamp - Leech Primal Day
        entry = SpawnEntry.Add("LeechPrimal_bal", "Leech", "MM Swamp - Leech Day")
            .With(e =>
            {
                // Chance 3 is the lowest in this method, shared only with Troll Undead Night, and
                // interval 1400 is long.
                e.SpawnName = "MM Swamp - Leech Primal Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 1400f;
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
        entries.Add(entry);
        // MM Swamp - Skeleton Day Bonus
        entry = SpawnEntry.Add("Skeleton", "Skeleton_Swamps", "MM Swamp - Skeleton Base")
            .With(e =>
            {
                // Created with "Skeleton", "Skeleton_Swamps" and "MM Swamp - Skeleton Base".
                e.SpawnName = "MM Swamp - Skeleton Day Bonus";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // A short 280 interval with chance 15 makes this one of the more frequent Swamp
                // day entries.
                e.SpawnInterval = 280f;
                e.SpawnChance = 15f;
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
        entries.Add(entry);
        // MM Swamp - Ghost Day
        entry = SpawnEntry.Add("Ghost", "Ghost", "MM BlackForest - Ghost Night after Elder")
            .With(e =>
            {
                // Same Add strings as Ghost Weather after Elder and Swamp Ghost Night. What
                // separates the three is the biome, the environments and the timing set in their
                // lambdas.
                e.SpawnName = "MM Swamp - Ghost Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 400f;
                e.SpawnChance = 12f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                e.GroupSizeMin = 1;
                e.GroupSizeMax = 1;
                // The day-only counterpart of Swamp Ghost Night, with interval 400 against 350 and
                // chance 12 against 15.
                e.SpawnAtDay = true;
                e.SpawnAtNight = false;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry);
        // MM Swamp - Blob Day
        entry = SpawnEntry.Add("Blob", "Blob", "MM Swamp - Blob Night")
            .With(e =>
            {
                // Its SpawnName is the third Add string of the Blob Acid Night entry further down.
                e.SpawnName = "MM Swamp - Blob Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 2;
                // 220 is the second shortest interval here. With MaxSpawned 2 and a group of 1 to
                // 2, Blob Day is among the busiest Swamp entries.
                e.SpawnInterval = 220f;
                e.SpawnChance = 20f;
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
        entries.Add(entry);
        // MM Swamp - Oozer Day
        entry = SpawnEntry.Add("BlobElite", "BlobElite", "MM Swamp - Oozer Night")
            .With(e =>
            {
                // "BlobElite" is passed as both of the first two strings.
                e.SpawnName = "MM Swamp - Oozer Day";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 600f;
                e.SpawnChance = 7f;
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
        entries.Add(entry);
        // MM Swamp - Leech Night
        entry = SpawnEntry.Add("Leech", "Leech", "MM Swamp - Leech Day")
            .With(e =>
            {
                // "MM Swamp - Leech Day" is also the third string for the Leech Larva and Leech
                // Primal calls, so three entries share it.
                e.SpawnName = "MM Swamp - Leech Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                // MaxSpawned 2 while GroupSizeMax stays 1, so a single group never reaches the
                // count set here alone.
                e.MaxSpawned = 2;
                e.SpawnInterval = 240f;
                e.SpawnChance = 16f;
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
        entries.Add(entry);
        // MM Swamp - Dark Bat Night
        entry = SpawnEntry.Add("Bat_Swamp", "Deathsquito", "MM Plains - Deathsquito Day")
            .With(e =>
            {
                // Created with "Bat_Swamp", "Deathsquito" and "MM Plains - Deathsquito Day". This
                // is the only entry referencing a Plains name.
                e.SpawnName = "MM Swamp - Dark Bat Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                // The largest MaxSpawned in this method. A group of four, the GroupSizeMax below,
                // equals it by itself.
                e.MaxSpawned = 4;
                // Interval 180 is the shortest and chance 30 the highest of all twenty-eight
                // entries.
                e.SpawnInterval = 180f;
                e.SpawnChance = 30f;
                e.RequiredGlobalKey = null;
                e.ClearRequiredEnvironments = true;
                // GroupSizeMin 2 and GroupSizeMax 4 give a group of two, three or four. Of the
                // other entries, only Giant Crow Day, BullFrog Day and Blob Day allow groups above
                // one.
                e.GroupSizeMin = 2;
                e.GroupSizeMax = 4;
                e.SpawnAtDay = false;
                e.SpawnAtNight = true;
                e.CanSpawnCloseToPlayer = false;
                e.InsidePlayerBase = false;
                e.HuntPlayer = false;
                e.MaxLevel = 4;
                e.MinLevel = 1;
                e.WarnIfTemplateMissing = true;
            });
        entries.Add(entry);
        // MM Swamp - Ghost Night
        entry = SpawnEntry.Add("Ghost", "Ghost", "MM BlackForest - Ghost Night after Elder")
            .With(e =>
            {
                // The night twin of Swamp Ghost Day, created with the same three Add strings.
                e.SpawnName = "MM Swamp - Ghost Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 350f;
                e.SpawnChance = 15f;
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
        entries.Add(entry);
        // MM Swamp - Ghost bal Night
        entry = SpawnEntry.Add("Ghost_bal", "Ghost_bal", "MM BlackForest - Ghost bal after Bonemass")
            .With(e =>
            {
                // Uses the same first string as the BlackForest Bonemass entry and passes that
                // entry's SpawnName as its third string.
                e.SpawnName = "MM Swamp - Ghost bal Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                e.SpawnInterval = 650f;
                e.SpawnChance = 8f;
                // No key is required here, while the BlackForest counterpart requires
                // defeated_bonemass. Edit the two separately if their gating should match.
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
        entries.Add(entry);
        // MM Swamp - Blob Acid Night
        entry = SpawnEntry.Add("BlobAcid_bal", "Blob", "MM Swamp - Blob Day")
            .With(e =>
            {
                // Created with "BlobAcid_bal", "Blob" and the Blob Day SpawnName, so it depends on
                // that earlier text staying unchanged.
                e.SpawnName = "MM Swamp - Blob Acid Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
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
        entries.Add(entry);
        // MM Swamp - Troll Undead Night
        entry = SpawnEntry.Add("TrollUndead_bal", "Troll", "MM Mountain - Troll Day")
            .With(e =>
            {
                // The third entry created with "Troll" and "MM Mountain - Troll Day", alongside
                // Troll Outcast and Troll Brute.
                e.SpawnName = "MM Swamp - Troll Undead Night";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Swamp;
                e.MaxSpawned = 1;
                // Interval 1800 with chance 3 makes this the least frequent Swamp entry.
                e.SpawnInterval = 1800f;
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
        // The last append. After it, the list has grown by exactly twenty-eight entries, in the
        // order they appear in this method.
        entries.Add(entry);
    }
}
