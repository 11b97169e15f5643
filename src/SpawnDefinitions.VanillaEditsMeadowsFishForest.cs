/*
 * Builds a fixed set of spawn edits and appends them to a list the caller supplies. The set covers
 * meadow animals, fish in several biomes, forest and swamp creatures, and entries that depend on a
 * global key. Each entry starts from SpawnEntry.Edit with two strings. Some entries then get match
 * criteria through MatchWhere. Every entry has its settings written by a delegate passed to With
 * and is added to the list straight away. The delegates write only to the entry they are given, so
 * no state carries over between entries, and the list receives entries in source order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolriTia;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace SolriTia
{
	public static partial class SpawnDefinitions
	{
		/// <summary>
		/// Appends exactly 28 entries and removes nothing, so anything already in the list stays
		/// ahead of them. Nothing here checks for duplicates, so calling the method twice adds
		/// every entry twice. A null list throws at the first Add, after the deer entry has already
		/// been built. Several entries share a second Edit argument ("Neck" twice, "Bjorn" twice,
		/// "Greydwarf" three times, "Greydwarf_Elite" twice). Those pairs are told apart by their
		/// first argument, their SpawnName and, for some, their MatchWhere criteria.
		/// </summary>
		private static void AddVanillaEdits0(List<SpawnEntry> entries)
		{
			// Daytime-only meadow entry. Up to 4 spawned at once, groups of 1 to 3, levels 1 to 4,
			// 120 interval and 45 chance; the boar entry below uses the same pattern with smaller
			// numbers.
			SpawnEntry deerBaseMeadows = SpawnEntry.Edit("deer", "Deer").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM Meadows - Deer Base";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Meadows;
				e.MaxSpawned = 4;
				e.SpawnInterval = 120f;
				e.SpawnChance = 45f;
				// Assigned null explicitly rather than left alone. Entries further down write a
				// key string into this same property instead.
				e.RequiredGlobalKey = null;
				// Most entries set this flag without supplying a list. The rain entry below sets
				// it and then assigns its own RequiredEnvironments, so these two properties are
				// written as a pair there.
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
			// Added as soon as it is configured, so list position follows source order rather than
			// biome or creature.
			entries.Add(deerBaseMeadows);
			// Compared with deer, this entry caps at 3 instead of 4, waits 150 instead of 120
			// between attempts, and spawns groups of at most 2.
			SpawnEntry boarBaseMeadows = SpawnEntry.Edit("Boar", "Boar").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM Meadows - Boar Base";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Meadows;
				e.MaxSpawned = 3;
				e.SpawnInterval = 150f;
				e.SpawnChance = 45f;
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
			entries.Add(boarBaseMeadows);
			// First of two "Neck" entries. This one has no environment list and spawns both day
			// and night, at chance 30.
			SpawnEntry neckBaseMeadows = SpawnEntry.Edit("Neck lakes", "Neck").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM Meadows - Neck Base";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Meadows;
				e.MaxSpawned = 3;
				e.SpawnInterval = 120f;
				e.SpawnChance = 30f;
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
			entries.Add(neckBaseMeadows);
			// Second "Neck" entry, told apart from the one above by its first argument and its
			// environment list. It is slightly rarer, with MaxSpawned 2 and chance 28 against 3
			// and 30.
			SpawnEntry neckRainMeadows = SpawnEntry.Edit("Neck IN RAIN", "Neck").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM Meadows - Neck Rain";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Meadows;
				e.MaxSpawned = 2;
				e.SpawnInterval = 120f;
				e.SpawnChance = 28f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				// The three environment names must match the game's names exactly; a misspelt name
				// is simply another string in the array.
				List<string> rainEnvironments = new List<string>();
				rainEnvironments.Add("Rain");
				rainEnvironments.Add("LightRain");
				rainEnvironments.Add("ThunderStorm");
				// Converted to an array because RequiredEnvironments takes an array; the temporary
				// list is not kept anywhere.
				e.RequiredEnvironments = rainEnvironments.ToArray();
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
			entries.Add(neckRainMeadows);
			// The two Edit arguments differ here ("Seagull" and "Seagal"), while SpawnName repeats
			// the first one.
			SpawnEntry seagull = SpawnEntry.Edit("Seagull", "Seagal").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Seagull";
				e.Enabled = true;
				e.DevDisabled = false;
				// Biome is a flags value, so OR-ing three biomes gives one value that covers all
				// three.
				e.Biome = Heightmap.Biome.Meadows | Heightmap.Biome.Plains | Heightmap.Biome.Ocean;
				e.MaxSpawned = 5;
				e.SpawnInterval = 120f;
				e.SpawnChance = 50f;
				e.SpawnDistance = 51f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				// The delegate sets GroupSizeMax but never GroupSizeMin, MinLevel or MaxLevel.
				// Those keep whatever values the entry already holds when With runs.
				e.GroupSizeMax = 2;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				// The altitude band runs from -4 up to 0.2, so this entry sits around the water
				// line rather than well below it like the fish entries.
				e.MinAltitude = -4f;
				e.MaxAltitude = 0.2f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
			});
			entries.Add(seagull);
			// Fish entries share a template: GroupRadius 2, MaxTilt 99, GroupOffset 0.1, MaxLevel
			// 5 and a levelup override. They differ mainly in biome, counts, interval, distance
			// and altitude band.
			SpawnEntry fish1 = SpawnEntry.Edit("Fish1", "Fish1").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish1";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Meadows | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains;
				e.MaxSpawned = 7;
				e.SpawnInterval = 120f;
				e.SpawnChance = 50f;
				e.SpawnDistance = 20f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 2;
				e.GroupSizeMax = 8;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				// Fish1 uses -3 to -1.5 and Fish2 uses -5 to -2, so the two bands overlap between
				// -3 and -2. The deeper fish below all use -999 as the lower bound.
				e.MinAltitude = -3f;
				e.MaxAltitude = -1.5f;
				// MaxTilt 99 and the 0.1 GroundOffset appear on every fish entry and on no other
				// entry in this method.
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				// Sets a levelup chance of 20 and MaxLevel 5 but no MinLevel, unlike the land
				// creatures, which set both ends of the level range.
				e.OverrideLevelupChance = 20f;
			});
			entries.Add(fish1);
			// Same biomes as Fish1, but with a deeper band (-5 to -2), a cap of 6 and groups of 2
			// to 6.
			SpawnEntry fish2 = SpawnEntry.Edit("Fish2", "Fish2").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish2";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Meadows | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains;
				e.MaxSpawned = 6;
				e.SpawnInterval = 120f;
				e.SpawnChance = 50f;
				e.SpawnDistance = 20f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 2;
				e.GroupSizeMax = 6;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				e.MinAltitude = -5f;
				e.MaxAltitude = -2f;
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				e.OverrideLevelupChance = 20f;
			});
			entries.Add(fish2);
			SpawnEntry fish3 = SpawnEntry.Edit("Fish3", "Fish3").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish3";
				e.Enabled = true;
				e.DevDisabled = false;
				// Ocean only. It sets no GroupSizeMin, so like the seagull it relies on the
				// entry's existing minimum.
				e.Biome = Heightmap.Biome.Ocean;
				e.MaxSpawned = 5;
				e.SpawnInterval = 120f;
				e.SpawnChance = 50f;
				e.SpawnDistance = 20f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMax = 4;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				// -999 works as an effectively open lower bound; only the -5 ceiling limits how
				// shallow the spawn can be.
				e.MinAltitude = -999f;
				e.MaxAltitude = -5f;
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				e.OverrideLevelupChance = 20f;
			});
			entries.Add(fish3);
			// Shorter interval (80) and closer SpawnDistance (12) than Fish1 to Fish3, with a cap
			// of 12 and groups of 3 to 9.
			SpawnEntry fish5 = SpawnEntry.Edit("Fish5", "Fish5").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish5";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.BlackForest;
				e.MaxSpawned = 12;
				e.SpawnInterval = 80f;
				e.SpawnChance = 50f;
				e.SpawnDistance = 12f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 3;
				e.GroupSizeMax = 9;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				e.MinAltitude = -999f;
				e.MaxAltitude = -5f;
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				e.OverrideLevelupChance = 20f;
			});
			entries.Add(fish5);
			SpawnEntry fish6 = SpawnEntry.Edit("Fish6", "Fish6").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish6";
				e.Enabled = true;
				e.DevDisabled = false;
				// Swamp variant, with chance raised to 60 and the closest SpawnDistance among the
				// fish entries so far, at 10.
				e.Biome = Heightmap.Biome.Swamp;
				e.MaxSpawned = 12;
				e.SpawnInterval = 80f;
				e.SpawnChance = 60f;
				e.SpawnDistance = 10f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 3;
				e.GroupSizeMax = 9;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				e.MinAltitude = -999f;
				e.MaxAltitude = -5f;
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				e.OverrideLevelupChance = 20f;
			});
			entries.Add(fish6);
			SpawnEntry fish7 = SpawnEntry.Edit("Fish7", "Fish7").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish7";
				e.Enabled = true;
				e.DevDisabled = false;
				// Plains variant, with a cap of 9, groups of 3 to 8 and distance 20, at chance 60.
				e.Biome = Heightmap.Biome.Plains;
				e.MaxSpawned = 9;
				e.SpawnInterval = 80f;
				e.SpawnChance = 60f;
				e.SpawnDistance = 20f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 3;
				e.GroupSizeMax = 8;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				e.MinAltitude = -999f;
				e.MaxAltitude = -5f;
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				e.OverrideLevelupChance = 20f;
			});
			entries.Add(fish7);
			SpawnEntry fish8 = SpawnEntry.Edit("Fish8", "Fish8").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish8";
				e.Enabled = true;
				e.DevDisabled = false;
				// Second ocean-only fish entry after Fish3. It allows more at once (12 against 5)
				// and larger groups (2 to 9 against up to 4).
				e.Biome = Heightmap.Biome.Ocean;
				e.MaxSpawned = 12;
				e.SpawnInterval = 80f;
				e.SpawnChance = 50f;
				e.SpawnDistance = 12f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 2;
				e.GroupSizeMax = 9;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				e.MinAltitude = -999f;
				e.MaxAltitude = -5f;
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				e.OverrideLevelupChance = 20f;
			});
			entries.Add(fish8);
			SpawnEntry fish9 = SpawnEntry.Edit("Fish9", "Fish9").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish9";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Mistlands;
				e.MaxSpawned = 7;
				// Interval 60 is the shortest of any entry in this method.
				e.SpawnInterval = 60f;
				e.SpawnChance = 50f;
				e.SpawnDistance = 12f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 2;
				e.GroupSizeMax = 9;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				e.MinAltitude = -999f;
				e.MaxAltitude = -5f;
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				e.OverrideLevelupChance = 20f;
			});
			entries.Add(fish9);
			// Added to the list before Fish10 and Fish11, so the order in the list does not follow
			// the numbers in the names.
			SpawnEntry fish12 = SpawnEntry.Edit("Fish12", "Fish12").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish12";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Ocean | Heightmap.Biome.Mistlands;
				e.MaxSpawned = 8;
				e.SpawnInterval = 80f;
				e.SpawnChance = 40f;
				e.SpawnDistance = 12f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 2;
				e.GroupSizeMax = 5;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				e.MinAltitude = -999f;
				// Its ceiling is -6, one unit deeper than the -5 used by the other deep fish, so
				// it never spawns in the -6 to -5 layer.
				e.MaxAltitude = -6f;
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				e.OverrideLevelupChance = 20f;
			});
			entries.Add(fish12);
			SpawnEntry fish10 = SpawnEntry.Edit("Fish10", "Fish10").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish10";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.DeepNorth;
				e.MaxSpawned = 12;
				e.SpawnInterval = 70f;
				e.SpawnChance = 60f;
				e.SpawnDistance = 12f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 3;
				// Largest groups of any entry here, at 3 to 12, paired with the only GroupRadius
				// of 3 and a lower levelup chance of 15.
				e.GroupSizeMax = 12;
				e.GroupRadius = 3f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				e.MinAltitude = -999f;
				e.MaxAltitude = -5f;
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				e.OverrideLevelupChance = 15f;
			});
			entries.Add(fish10);
			SpawnEntry fish11 = SpawnEntry.Edit("Fish11", "Fish11").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "Fish11";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.AshLands;
				e.MaxSpawned = 12;
				e.SpawnInterval = 80f;
				e.SpawnChance = 60f;
				// SpawnDistance 8 is the smallest of any entry in this method; the levelup chance
				// of 15 matches Fish10.
				e.SpawnDistance = 8f;
				e.RequiredGlobalKey = null;
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 3;
				e.GroupSizeMax = 9;
				e.GroupRadius = 2f;
				e.SpawnAtDay = true;
				e.SpawnAtNight = true;
				e.MinAltitude = -999f;
				e.MaxAltitude = -5f;
				e.MaxTilt = 99f;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				e.GroundOffset = 0.1f;
				e.MaxLevel = 5;
				e.OverrideLevelupChance = 15f;
			});
			entries.Add(fish11);
			// Limited to one at a time, one per group, with a long 200 interval and chance 18, and
			// spawns in daytime only.
			SpawnEntry greydwarfDayBlackForest = SpawnEntry.Edit("greydwarf DAY", "Greydwarf").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM BlackForest - Greydwarf Day";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.BlackForest;
				e.MaxSpawned = 1;
				e.SpawnInterval = 200f;
				e.SpawnChance = 18f;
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
			entries.Add(greydwarfDayBlackForest);
			// Despite the "DAY" in the first argument, this entry spawns by both day and night as
			// written. With interval 1400 and chance 10, it is among the rarest entries here.
			SpawnEntry bjornBaseBlackForest = SpawnEntry.Edit("Bjorn DAY", "Bjorn").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM BlackForest - Bjorn Base";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.BlackForest;
				e.MaxSpawned = 1;
				e.SpawnInterval = 1400f;
				e.SpawnChance = 10f;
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
			entries.Add(bjornBaseBlackForest);
			// Meadows counterpart of the entry above, with an even longer interval (1500) and a
			// lower chance (8). It also spawns both day and night.
			SpawnEntry bjornBaseMeadows = SpawnEntry.Edit("Bjorn NIGHT", "Bjorn").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM Meadows - Bjorn Base";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Meadows;
				e.MaxSpawned = 1;
				e.SpawnInterval = 1500f;
				e.SpawnChance = 8f;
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
			entries.Add(bjornBaseMeadows);
			SpawnEntry greydwarfNightAfterElderMeadows = SpawnEntry.Edit("greydwarf After boss", "Greydwarf").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM Meadows - Greydwarf Night after Elder";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Meadows;
				e.MaxSpawned = 1;
				e.SpawnInterval = 700f;
				e.SpawnChance = 8f;
				// The same key string is used by the Greydwarf_Elite and Greydwarf_Shaman entries
				// below. It has to match exactly for all three to share one condition.
				e.RequiredGlobalKey = "defeated_gdking";
				e.ClearRequiredEnvironments = true;
				e.GroupSizeMin = 1;
				e.GroupSizeMax = 1;
				e.SpawnAtDay = false;
				e.SpawnAtNight = true;
				e.CanSpawnCloseToPlayer = false;
				e.InsidePlayerBase = false;
				e.HuntPlayer = false;
				// Entries that set a global key raise the level range to 2 to 5 instead of the
				// base 1 to 4, which their SpawnName suffix "2-5" also reflects.
				e.MaxLevel = 5;
				e.MinLevel = 2;
			});
			entries.Add(greydwarfNightAfterElderMeadows);
			SpawnEntry greydwarfNightBlackForest = SpawnEntry.Edit("greydwarf Night", "Greydwarf").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM BlackForest - Greydwarf Night";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.BlackForest;
				e.MaxSpawned = 2;
				e.SpawnInterval = 120f;
				e.SpawnChance = 30f;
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
			entries.Add(greydwarfNightBlackForest);
			// MatchWhere fills criteria that are separate from the values With writes. Here the
			// criteria ask for BlackForest and SpawnAtDay false, while the delegate then sets both
			// day and night.
			SpawnEntry greydwarfEliteBlackForest = SpawnEntry.Edit("greydwarf ELITE", "Greydwarf_Elite").MatchWhere(delegate(SpawnMatchCriteria m)
			{
				m.Biome = Heightmap.Biome.BlackForest;
				m.SpawnAtDay = false;
			}).With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM BlackForest - Greydwarf Elite";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.BlackForest;
				e.MaxSpawned = 1;
				e.SpawnInterval = 400f;
				e.SpawnChance = 10f;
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
			entries.Add(greydwarfEliteBlackForest);
			// Mountain night entry: cap 2, groups of 1 to 2, interval 300 and chance 15.
			SpawnEntry fenringNightMountain = SpawnEntry.Edit("Fenring", "Fenring").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM Mountain - Fenring Night";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Mountain;
				e.MaxSpawned = 2;
				e.SpawnInterval = 300f;
				e.SpawnChance = 15f;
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
			entries.Add(fenringNightMountain);
			// The criteria name Meadows, night and the key, but the delegate writes BlackForest.
			// The match target and the resulting biome are therefore different values.
			SpawnEntry greydwarfEliteElderBlackForest = SpawnEntry.Edit("Greydwarf Elite", "Greydwarf_Elite").MatchWhere(delegate(SpawnMatchCriteria m)
			{
				m.Biome = Heightmap.Biome.Meadows;
				m.SpawnAtDay = false;
				// MatchRequiredGlobalKey turns on the key comparison, and the RequiredGlobalKey on
				// the next line supplies the string to compare against.
				m.MatchRequiredGlobalKey = true;
				m.RequiredGlobalKey = "defeated_gdking";
			}).With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM BlackForest - Greydwarf Elite Elder 2-5";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.BlackForest;
				e.MaxSpawned = 1;
				e.SpawnInterval = 750f;
				e.SpawnChance = 6f;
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
			});
			entries.Add(greydwarfEliteElderBlackForest);
			// Uses the same criteria shape as the elite entry above. It is set slightly more
			// frequent, with interval 650 and chance 7 against 750 and 6.
			SpawnEntry greydwarfShamanElderBlackForest = SpawnEntry.Edit("Greydwarf Shaman", "Greydwarf_Shaman").MatchWhere(delegate(SpawnMatchCriteria m)
			{
				m.Biome = Heightmap.Biome.Meadows;
				m.SpawnAtDay = false;
				m.MatchRequiredGlobalKey = true;
				m.RequiredGlobalKey = "defeated_gdking";
			}).With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM BlackForest - Greydwarf Shaman Elder 2-5";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.BlackForest;
				e.MaxSpawned = 1;
				e.SpawnInterval = 650f;
				e.SpawnChance = 7f;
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
			});
			entries.Add(greydwarfShamanElderBlackForest);
			SpawnEntry skeletonBonemassSwamp = SpawnEntry.Edit("Skeleton", "Skeleton").MatchWhere(delegate(SpawnMatchCriteria m)
			{
				// The criteria cover five biomes OR-ed together, but the delegate narrows the
				// result to Swamp alone.
				m.Biome = Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains;
				m.SpawnAtDay = false;
				m.MatchRequiredGlobalKey = true;
				m.RequiredGlobalKey = "defeated_bonemass";
			}).With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM Swamp - Skeleton Bonemass 2-5";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Swamp;
				e.MaxSpawned = 1;
				e.SpawnInterval = 450f;
				e.SpawnChance = 10f;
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
			});
			entries.Add(skeletonBonemassSwamp);
			// Plain night-only swamp entry with no key, no MatchWhere and the base 1 to 4 levels.
			SpawnEntry draugrNightSwamp = SpawnEntry.Edit("Draugr", "Draugr").With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM Swamp - Draugr Night";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Swamp;
				e.MaxSpawned = 2;
				e.SpawnInterval = 150f;
				e.SpawnChance = 28f;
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
			entries.Add(draugrNightSwamp);
			SpawnEntry fulingYagluthPlains = SpawnEntry.Edit("Goblin", "Goblin").MatchWhere(delegate(SpawnMatchCriteria m)
			{
				// The criteria cover three biomes and require the key; the delegate writes Plains,
				// daytime only and the same key string.
				m.Biome = Heightmap.Biome.Meadows | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest;
				m.SpawnAtDay = false;
				m.MatchRequiredGlobalKey = true;
				m.RequiredGlobalKey = "defeated_goblinking";
			}).With(delegate(SpawnEntry e)
			{
				e.SpawnName = "MM Plains - Fuling Yagluth";
				e.Enabled = true;
				e.DevDisabled = false;
				e.Biome = Heightmap.Biome.Plains;
				e.MaxSpawned = 1;
				e.SpawnInterval = 400f;
				e.SpawnChance = 11f;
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
			});
			// Last entry appended, bringing the count added by this method to 28.
			entries.Add(fulingYagluthPlains);
		}
	}
}
