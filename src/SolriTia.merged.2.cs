using System;
using System.Collections.Generic;
using UnityEngine;
namespace SolriTia
{
	/// <summary>
	/// Edits the game's random event list in place: tunes existing raids, then appends new ones.
	/// Existing events and their spawn rows are only modified, never removed or reordered, so
	/// ValidateNativeEventTopology can check that afterwards.
	/// </summary>
	public class EventBuilder
	{
		/// <summary>
		/// Fallback template for new spawn rows when an event has no row of its own. It is set once
		/// per EditEvents pass, by the first event whose first native row resolves, and
		/// setSpawnDataObject never overwrites it.
		/// </summary>
		private SpawnSystem.SpawnData spawnData;

		private List<UnityEngine.GameObject> prefabList;

		private readonly Dictionary<string, UnityEngine.GameObject> prefabsByName = new Dictionary<string, UnityEngine.GameObject>(StringComparer.Ordinal);

		/// <summary>
		/// Snapshot of each event's spawn list taken before any edits. Lookups by original index go
		/// through this copy, so rows appended here never shift what index 0 or 1 means.
		/// </summary>
		private readonly Dictionary<RandomEvent, List<SpawnSystem.SpawnData>> nativeEventSpawns = new Dictionary<RandomEvent, List<SpawnSystem.SpawnData>>();

		private readonly List<RandomEvent> nativeEventOrder = new List<RandomEvent>();

		/// <summary>
		/// Order matters: the prefab cache and the native snapshot must exist before any event is
		/// touched, because ApplyModifications resolves rows against the snapshot. With a null list
		/// nothing happens, not even a cache reset.
		/// </summary>
		public void EditEvents(List<RandomEvent> randomEvents, List<UnityEngine.GameObject> allPrefabs)
		{
			if (randomEvents != null)
			{
				SetPrefabList(allPrefabs);
				CaptureNativeEventTopology(randomEvents);
				// Cleared so a fallback template from an earlier call is not reused; the first
				// event with a resolvable row 0 sets it again.
				spawnData = null;
				foreach (RandomEvent randomEvent in randomEvents)
				{
					// Events with no name are skipped, because the switch below keys on the name.
					if (!((object)randomEvent == null) && !string.IsNullOrEmpty(randomEvent.m_name))
					{
						ApplyModifications(randomEvent);
					}
				}
			}
		}

		/// <summary>
		/// durationMultiplier is an int multiplier on a float duration; 1 keeps the duration
		/// unchanged, e.g. 60 s stays 60 s.
		/// </summary>
		private void ModifyEvent(RandomEvent evt, Heightmap.Biome biome, bool nearBase, int durationMultiplier)
		{
			evt.m_biome = biome;
			evt.m_nearBaseOnly = nearBase;
			evt.m_duration *= durationMultiplier;
		}

		private void setSpawnDataObject(SpawnSystem.SpawnData spawn = null)
		{
			if (spawnData == null && spawn != null)
			{
				spawnData = spawn;
			}
		}

		/// <summary>
		/// Every branch first resolves the native rows it needs and does nothing at all if any is
		/// missing, so a changed row layout leaves that event untouched instead of half edited.
		/// </summary>
		private void ApplyModifications(RandomEvent evt)
		{
			// warnIfMissing false: an event with no rows is normal here and only means it cannot
			// supply the fallback template.
			SpawnSystem.SpawnData nativeSpawn = GetNativeSpawn(evt, 0, false);
			if (spawnData == null && nativeSpawn != null)
			{
				spawnData = nativeSpawn;
			}
			switch (evt.m_name)
			{
			case "surtlings":
			{
				// The name match is tried first. If "Surtling" is not the only match, the row at
				// original index 0 is used instead.
				SpawnSystem.SpawnData nativeSpawn3 = GetNativeSpawn(evt, 0, new string[1] { "Surtling" });
				if (nativeSpawn3 == null)
				{
					break;
				}
				ModifyEvent(evt, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.Mistlands, nearBase: true, 1);
				setSpawnDataObject(nativeSpawn3);
				evt.m_pauseIfNoPlayerInArea = false;
				evt.m_requiredGlobalKeys = new List<string>
				{
					"defeated_goblinking"
				};
				// Doubling works on the native count, e.g. 3 becomes 6. A second pass over the
				// same objects would double it again, because nothing here guards against it.
				nativeSpawn3.m_maxSpawned *= 2;
				nativeSpawn3.m_maxLevel = 4;
				nativeSpawn3.m_groupSizeMax = 3;
				AddSpawner(evt, "SurtlingSpawner_bal", 22);
				break;
			}
			case "foresttrolls":
			{
				SpawnSystem.SpawnData nativeSpawn2 = GetNativeSpawn(evt, 0, new string[1] { "Troll" });
				if (nativeSpawn2 == null)
				{
					break;
				}
				ModifyEvent(evt, Heightmap.Biome.Mountain | Heightmap.Biome.DeepNorth | Heightmap.Biome.Mistlands, nearBase: false, 1);
				evt.m_pauseIfNoPlayerInArea = false;
				nativeSpawn2.m_maxSpawned *= 2;
				nativeSpawn2.m_maxLevel = 3;
				nativeSpawn2.m_groupSizeMax = 1;
				setSpawnDataObject(nativeSpawn2);
				evt.m_forceEnvironment = "Misty";
				evt.m_requiredGlobalKeys = new List<string>
				{
					"defeated_bonemass",
					"KilledTroll"
				};
				break;
			}
			case "blobs":
			{
				SpawnSystem.SpawnData nativeSpawn16 = GetNativeSpawn(evt, 0, new string[1] { "Blob" });
				// Either name matches this row; when both appear, or neither, the selector falls
				// back to original index 1.
				SpawnSystem.SpawnData nativeSpawn17 = GetNativeSpawn(evt, 1, new string[2] { "BlobElite", "Oozer" });
				if (nativeSpawn16 == null || nativeSpawn17 == null)
				{
					break;
				}
				// |= adds Mistlands to the biomes the event already has. ModifyEvent instead
				// replaces them.
				evt.m_biome |= Heightmap.Biome.Mistlands;
				evt.m_pauseIfNoPlayerInArea = false;
				evt.m_forceEnvironment = "Bonemass";
				setSpawnDataObject(nativeSpawn16);
				nativeSpawn16.m_maxSpawned *= 2;
				nativeSpawn16.m_maxLevel = 3;
				nativeSpawn16.m_groupSizeMax = 4;
				nativeSpawn17.m_maxSpawned *= 2;
				nativeSpawn17.m_maxLevel = 3;
				nativeSpawn17.m_groupSizeMax = 2;
				break;
			}
			case "army_bonemass":
			{
				SpawnSystem.SpawnData nativeSpawn10 = GetNativeSpawn(evt, 0);
				SpawnSystem.SpawnData nativeSpawn11 = GetNativeSpawn(evt, 1);
				if (nativeSpawn10 == null || nativeSpawn11 == null)
				{
					break;
				}
				evt.m_biome |= Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth | Heightmap.Biome.Mistlands;
				evt.m_forceEnvironment = "Bonemass";
				evt.m_pauseIfNoPlayerInArea = false;
				setSpawnDataObject(nativeSpawn10);
				// Here the count is raised by a fixed amount rather than doubled, e.g. 4 becomes
				// 6.
				nativeSpawn10.m_maxSpawned += 2;
				nativeSpawn10.m_maxLevel = 3;
				nativeSpawn10.m_groupSizeMax = 4;
				nativeSpawn10.m_spawnChance = 75f;
				nativeSpawn11.m_maxSpawned += 2;
				nativeSpawn11.m_maxLevel = 3;
				nativeSpawn11.m_groupSizeMax = 2;
				// These helpers clone native rows 1 and 0 and append them under fixed names, so
				// calling them again adds no duplicates.
				eventAddPoisonSkeleton(evt);
				eventAddSkeletonSpawner(evt);
				eventAddDraugrSpawner(evt);
				break;
			}
			case "army_moder":
			{
				SpawnSystem.SpawnData nativeSpawn7 = GetNativeSpawn(evt, 0, new string[1] { "Hatchling" });
				if (nativeSpawn7 == null)
				{
					break;
				}
				evt.m_biome |= Heightmap.Biome.DeepNorth;
				evt.m_forceEnvironment = "SnowStorm";
				evt.m_pauseIfNoPlayerInArea = false;
				setSpawnDataObject(nativeSpawn7);
				nativeSpawn7.m_maxLevel = 3;
				nativeSpawn7.m_groupSizeMax = 2;
				AddMonster(evt, "FrostDrake_bal", 55, 2, 3);
				AddMonster(evt, "Stormdrake_bal", 55, 2, 3);
				break;
			}
			case "army_eikthyr":
			{
				SpawnSystem.SpawnData nativeSpawn8 = GetNativeSpawn(evt, 0);
				SpawnSystem.SpawnData nativeSpawn9 = GetNativeSpawn(evt, 1);
				if (nativeSpawn8 == null || nativeSpawn9 == null)
				{
					break;
				}
				evt.m_forceEnvironment = "Misty";
				setSpawnDataObject(nativeSpawn8);
				evt.m_pauseIfNoPlayerInArea = false;
				nativeSpawn8.m_maxLevel = 2;
				nativeSpawn8.m_groupSizeMax = 1;
				nativeSpawn9.m_maxLevel = 2;
				nativeSpawn9.m_groupSizeMax = 1;
				AddMonster(evt, "NeckBrute_bal", 50, 1, 2);
				AddMonster(evt, "Stag_bal", 50, 1, 1);
				AddMonster(evt, "Hog_bal", 50, 1, 2);
				AddMonster(evt, "Bjorn", 5, 1, 1);
				break;
			}
			case "army_theelder":
			{
				SpawnSystem.SpawnData nativeSpawn4 = GetNativeSpawn(evt, 0, new string[1] { "Greydwarf" });
				SpawnSystem.SpawnData nativeSpawn5 = GetNativeSpawn(evt, 1, new string[1] { "Greydwarf_Shaman" });
				SpawnSystem.SpawnData nativeSpawn6 = GetNativeSpawn(evt, 2, new string[1] { "Greydwarf_Elite" });
				if (nativeSpawn4 == null || nativeSpawn5 == null || nativeSpawn6 == null)
				{
					break;
				}
				evt.m_forceEnvironment = "DeepForest Mist";
				evt.m_pauseIfNoPlayerInArea = false;
				setSpawnDataObject(nativeSpawn4);
				// Plain assignment, not scaling: these values stay the same whatever the native
				// row held.
				nativeSpawn4.m_maxSpawned = 2;
				nativeSpawn4.m_maxLevel = 2;
				nativeSpawn4.m_groupSizeMax = 2;
				nativeSpawn5.m_maxSpawned = 2;
				nativeSpawn5.m_maxLevel = 2;
				nativeSpawn5.m_groupSizeMax = 2;
				nativeSpawn6.m_spawnChance = 50f;
				nativeSpawn6.m_maxSpawned = 1;
				nativeSpawn6.m_maxLevel = 2;
				AddMonster(evt, "Greyling", 75, 2, 3);
				AddMonster(evt, "GreylingElite_bal", 15, 1, 2);
				AddMonster(evt, "GreylingBeeKeeper_bal", 15, 1, 2);
				AddMonster(evt, "Greydwarf_Moss_bal", 10, 1, 2);
				AddMonster(evt, "Greydwarf_Crusher_bal", 5, 1, 1);
				eventAddGreydwarfSpawner(evt);
				break;
			}
			case "wolves":
			{
				SpawnSystem.SpawnData nativeSpawn15 = GetNativeSpawn(evt, 0, new string[1] { "Wolf" });
				if (nativeSpawn15 != null)
				{
					evt.m_pauseIfNoPlayerInArea = false;
					evt.m_nearBaseOnly = false;
					setSpawnDataObject(nativeSpawn15);
					nativeSpawn15.m_maxSpawned *= 2;
					nativeSpawn15.m_maxLevel = 3;
					AddMonster(evt, "Ulv", 25, 2, 2);
				}
				break;
			}
			case "skeletons":
			{
				SpawnSystem.SpawnData nativeSpawn12 = GetNativeSpawn(evt, 0);
				SpawnSystem.SpawnData nativeSpawn13 = GetNativeSpawn(evt, 1);
				if (nativeSpawn12 == null || nativeSpawn13 == null)
				{
					break;
				}
				evt.m_biome |= Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth | Heightmap.Biome.Mistlands;
				evt.m_forceEnvironment = "GdKing";
				evt.m_pauseIfNoPlayerInArea = false;
				evt.m_nearBaseOnly = false;
				setSpawnDataObject(nativeSpawn12);
				nativeSpawn12.m_maxLevel = 5;
				nativeSpawn12.m_groupSizeMax = 4;
				nativeSpawn12.m_spawnChance = 75f;
				nativeSpawn13.m_maxSpawned *= 2;
				nativeSpawn13.m_maxLevel = 4;
				nativeSpawn13.m_groupSizeMax = 2;
				eventAddSkeletonSpawner(evt);
				AddMonster(evt, "TrollUndead_bal", 10, 1, 2);
				AddMonster(evt, "GhostYagluth_bal", 15, 2, 2);
				break;
			}
			// Boss events only get extra rows once a fallback template exists, i.e. an earlier
			// event in this pass resolved its row 0; otherwise they are left as they are.
			// AddMonster still clones the boss event's own row 0 when it has one.
			case "boss_gdking":
				if (spawnData != null)
				{
					evt.m_spawnerDelay = 60f;
					AddMonster(evt, "Greydwarf_Shaman", 33, 1, 1);
				}
				break;
			case "boss_eikthyr":
				if (spawnData != null)
				{
					evt.m_spawnerDelay = 60f;
					AddMonster(evt, "StagGhost_bal", 33, 1, 1);
				}
				break;
			case "boss_moder":
				if (spawnData != null)
				{
					evt.m_spawnerDelay = 60f;
					AddMonster(evt, "Stormdrake_bal", 33, 1, 1);
				}
				break;
			case "boss_bonemass":
				if (spawnData != null)
				{
					evt.m_spawnerDelay = 60f;
					AddMonster(evt, "Blob", 33, 1, 1);
					AddMonster(evt, "BlobElite", 11, 1, 1);
				}
				break;
			case "boss_goblinking":
				if (spawnData != null)
				{
					evt.m_spawnerDelay = 60f;
					AddMonster(evt, "goblin_skeleton_bal", 33, 1, 1);
					AddMonster(evt, "GhostYagluth_bal", 11, 1, 1);
				}
				break;
			}
		}

		/// <summary>
		/// Copies each event's spawn list into a new list, so later Add calls on m_spawn do not
		/// change the snapshot. The row objects are shared, which lets edits to them show through
		/// in both. A repeated event keeps one dictionary entry, but appears twice in the order
		/// list.
		/// </summary>
		private void CaptureNativeEventTopology(List<RandomEvent> events)
		{
			nativeEventSpawns.Clear();
			nativeEventOrder.Clear();
			if (events == null)
			{
				return;
			}
			for (int i = 0; i < events.Count; i++)
			{
				RandomEvent randomEvent = events[i];
				if (!((object)randomEvent == null))
				{
					nativeEventOrder.Add(randomEvent);
					List<SpawnSystem.SpawnData> list = new List<SpawnSystem.SpawnData>();
					if (randomEvent.m_spawn != null)
					{
						list.AddRange(randomEvent.m_spawn);
					}
					nativeEventSpawns[randomEvent] = list;
				}
			}
		}

		/// <summary>
		/// Compares the current list with the snapshot by reference. It counts events now at
		/// another index, events gone, native rows gone from their event, and native rows still
		/// present but moved from their original index. Rows appended after the native ones are
		/// expected and are not counted.
		/// </summary>
		public void ValidateNativeEventTopology(List<RandomEvent> events)
		{
			if (events == null)
			{
				return;
			}
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			for (int i = 0; i < nativeEventOrder.Count; i++)
			{
				RandomEvent randomEvent = nativeEventOrder[i];
				// IndexOf finds the first reference-equal entry, so a later duplicate of the same
				// event counts as moved.
				int num5 = events.IndexOf(randomEvent);
				if (num5 < 0)
				{
					num2++;
					continue;
				}
				if (num5 != i)
				{
					num++;
				}
				if (!nativeEventSpawns.TryGetValue(randomEvent, out var value) || value == null)
				{
					continue;
				}
				for (int j = 0; j < value.Count; j++)
				{
					SpawnSystem.SpawnData spawnData = value[j];
					if ((object)spawnData == null)
					{
						continue;
					}
					if (randomEvent.m_spawn == null || !randomEvent.m_spawn.Contains(spawnData))
					{
						num3++;
					}
					else if (j >= randomEvent.m_spawn.Count || randomEvent.m_spawn[j] != spawnData)
					{
						num4++;
					}
				}
			}
			if (num == 0 && num2 == 0 && num3 == 0 && num4 == 0)
			{
				Launch.LogDiagnostic("RandomEvent topology audit passed: native-events=" + nativeEventOrder.Count + ", existing event objects/order and native spawn rows preserved; MM events are append-only.");
			}
			else
			{
				Launch.LogWarning("RandomEvent topology audit: moved-events=" + num + ", missing-events=" + num2 + ", missing-native-spawn-rows=" + num3 + ", moved-native-spawn-rows=" + num4 + ".");
			}
		}

		/// <summary>
		/// Convenience overload that always warns when the index cannot be resolved.
		/// </summary>
		private SpawnSystem.SpawnData GetNativeSpawn(RandomEvent evt, int originalIndex, params string[] preferredPrefabNames)
		{
			return GetNativeSpawn(evt, originalIndex, warnIfMissing: true, preferredPrefabNames);
		}

		/// <summary>
		/// Resolves a native row. If exactly one row's prefab matches one of the preferred names,
		/// that row is returned. With zero or several matches it falls back to originalIndex in the
		/// snapshot. It uses live m_spawn only for events that were never captured.
		/// </summary>
		private SpawnSystem.SpawnData GetNativeSpawn(RandomEvent evt, int originalIndex, bool warnIfMissing, params string[] preferredPrefabNames)
		{
			if (evt == null)
			{
				return null;
			}
			if (!nativeEventSpawns.TryGetValue(evt, out var value) || value == null)
			{
				value = evt.m_spawn;
			}
			if (value == null)
			{
				return null;
			}
			if (preferredPrefabNames != null && preferredPrefabNames.Length != 0)
			{
				SpawnSystem.SpawnData result = null;
				int num = 0;
				for (int i = 0; i < value.Count; i++)
				{
					SpawnSystem.SpawnData spawnData = value[i];
					if ((object)spawnData == null || spawnData.m_prefab == null)
					{
						continue;
					}
					for (int j = 0; j < preferredPrefabNames.Length; j++)
					{
						// The inner loop stops at the first name that matches, so one row counts
						// at most once even when it fits several names.
						if (SpawnEntry.PrefabNamesEqual(spawnData.m_prefab.name, preferredPrefabNames[j]))
						{
							result = spawnData;
							num++;
							break;
						}
					}
				}
				if (num == 1)
				{
					return result;
				}
				// Zero matches fall through silently. Only an ambiguous match is logged before the
				// fallback.
				if (num > 1)
				{
					Launch.LogWarning("Event spawn selector found multiple preferred prefab matches in event '" + evt.m_name + "'; falling back to original row index " + originalIndex + ".");
				}
			}
			// A negative or too-large index returns null, logged only if warnIfMissing is set.
			if (originalIndex >= 0 && originalIndex < value.Count)
			{
				return value[originalIndex];
			}
			if (warnIfMissing)
			{
				Launch.LogWarning("Event spawn selector could not resolve original row " + originalIndex + " for event '" + evt.m_name + "'.");
			}
			return null;
		}

		private bool HasNativeSpawnIndex(RandomEvent evt, int index)
		{
			return GetNativeSpawn(evt, index, new string[0]) != null;
		}

		/// <summary>
		/// Appends a single spawner row. Its name "event_" + prefab has no event name in it, so
		/// each event can hold that spawner only once.
		/// </summary>
		private void AddSpawner(RandomEvent evt, string prefabName, int chance)
		{
			UnityEngine.GameObject val = FindPrefab(prefabName);
			if (val == null)
			{
				// Logged through Unity's Debug, unlike the Launch logging used elsewhere in this
				// class.
				Debug.LogWarning((object)("Couldn't find spawner prefab: " + prefabName));
				return;
			}
			string text = "event_" + prefabName;
			if (HasSpawn(evt, text))
			{
				return;
			}
			// The row prefers this event's own row 0 as template; otherwise it uses the shared
			// fallback; otherwise CreateSpawnData builds default values.
			SpawnSystem.SpawnData spawnData = GetNativeSpawn(evt, 0, false) ?? this.spawnData;
			SpawnSystem.SpawnData item = CreateSpawnData(spawnData, val, text, chance, 1, 1);
			if (item != null)
			{
				if (evt.m_spawn == null)
				{
					evt.m_spawn = new List<SpawnSystem.SpawnData>();
				}
				evt.m_spawn.Add(item);
			}
		}

		public void AddMonster(RandomEvent evt, string name, int chance = 50, int amount = 2, int maxLevel = 1)
		{
			UnityEngine.GameObject val = FindPrefab(name);
			if (val == null)
			{
				Debug.LogWarning((object)("Couldn't find monster prefab: " + name));
				return;
			}
			// The event name is part of the row name, so each event can hold a given monster only
			// once and repeated calls do nothing.
			string text = "event_" + evt.m_name + "_" + name;
			if (!HasSpawn(evt, text))
			{
				SpawnSystem.SpawnData spawnData = GetNativeSpawn(evt, 0, false) ?? this.spawnData;
				SpawnSystem.SpawnData item = CreateSpawnData(spawnData, val, text, chance, amount, maxLevel);
				if (item != null)
				{
					if (evt.m_spawn == null)
					{
						evt.m_spawn = new List<SpawnSystem.SpawnData>();
					}
					evt.m_spawn.Add(item);
				}
			}
		}

		/// <summary>
		/// Duplicate check by row name, ordinal and case-sensitive. An unnamed or empty lookup
		/// never counts as present.
		/// </summary>
		private static bool HasSpawn(RandomEvent evt, string spawnName)
		{
			if (evt == null || evt.m_spawn == null || string.IsNullOrEmpty(spawnName))
			{
				return false;
			}
			for (int i = 0; i < evt.m_spawn.Count; i++)
			{
				SpawnSystem.SpawnData spawnData = evt.m_spawn[i];
				if (spawnData != null && string.Equals(spawnData.m_name, spawnName, StringComparison.Ordinal))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Clones the template, or builds a default row for day and night, all biomes, altitude 0
		/// to 2000. Name, prefab, chance and counts are then always overwritten; m_groupSizeMax
		/// equals amount, and m_groupSizeMin is 1.
		/// </summary>
		private SpawnSystem.SpawnData CreateSpawnData(SpawnSystem.SpawnData template, UnityEngine.GameObject prefab, string name, int chance, int amount, int maxLevel)
		{
			SpawnSystem.SpawnData obj = ((template == null) ? new SpawnSystem.SpawnData
			{
				m_spawnAtDay = true,
				m_spawnAtNight = true,
				m_huntPlayer = true,
				m_canSpawnCloseToPlayer = true,
				m_maxAltitude = 2000f,
				m_minAltitude = 0f,
				m_biome = (Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth | Heightmap.Biome.Ocean | Heightmap.Biome.Mistlands),
				m_biomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median
			} : template.Clone());
			obj.m_name = name;
			obj.m_prefab = prefab;
			obj.m_spawnChance = chance;
			obj.m_maxSpawned = amount;
			obj.m_groupSizeMax = amount;
			obj.m_groupSizeMin = 1;
			obj.m_maxLevel = maxLevel;
			// Clears any required persistent event copied from the template, so the new row does
			// not depend on the source event's condition.
			SpawnSystemCompatibility.SetRequiredPersistentEvent(obj, null);
			return obj;
		}

		/// <summary>
		/// Builds a new event from a clone of baseEvent with two hunting monster rows. It returns
		/// null when the base event, its row 0 or either prefab is missing. An empty globalKey
		/// gives an event with no required global key.
		/// </summary>
		public RandomEvent AddAmbushEvent(List<UnityEngine.GameObject> allPrefabs, RandomEvent baseEvent, string eventname, Heightmap.Biome biome, string monsterName1, string monsterName2, string globalKey = "")
		{
			// Sets the list without rebuilding the name cache. Lookups fall back to the runtime
			// registry and cache what they find.
			prefabList = allPrefabs;
			SpawnSystem.SpawnData nativeSpawn = GetNativeSpawn(baseEvent, 0);
			if ((object)baseEvent == null || nativeSpawn == null)
			{
				return null;
			}
			UnityEngine.GameObject val = FindPrefab(monsterName1);
			UnityEngine.GameObject val2 = FindPrefab(monsterName2);
			if (val == null || val2 == null)
			{
				Launch.LogWarning("Ambush event skipped because a monster prefab is missing: " + eventname + " / " + monsterName1 + " / " + monsterName2);
				return null;
			}
			RandomEvent val3 = baseEvent.Clone();
			val3.m_duration = 60f;
			val3.m_eventRange = 48f;
			val3.m_forceEnvironment = "Misty";
			val3.m_forceMusic = "CombatEventL4";
			val3.m_nearBaseOnly = false;
			RandomEvent randomEvent = val3;
			List<string> list2;
			if (string.IsNullOrEmpty(globalKey))
			{
				List<string> list = new List<string>();
				list2 = list;
			}
			else
			{
				List<string> list = new List<string>();
				list.Add(globalKey);
				list2 = list;
			}
			randomEvent.m_requiredGlobalKeys = list2;
			// Key and item conditions copied from the base event are reset, so only the biome and
			// the optional global key gate this event.
			val3.m_altRequiredPlayerKeysAny = new List<string>();
			val3.m_altRequiredPlayerKeysAll = new List<string>();
			val3.m_notRequiredGlobalKeys = new List<string>();
			val3.m_altRequiredKnownItems = new List<ItemDrop>();
			val3.m_altRequiredNotKnownItems = new List<ItemDrop>();
			val3.m_altNotRequiredPlayerKeys = new List<string>();
			val3.m_random = true;
			val3.m_enabled = true;
			val3.m_devDisabled = false;
			val3.m_pauseIfNoPlayerInArea = false;
			val3.m_name = "Ambush_" + eventname;
			val3.m_startMessage = "$tag_ambush_start_bal";
			val3.m_endMessage = "";
			val3.m_biome = biome;
			SpawnSystem.SpawnData spawnData = nativeSpawn.Clone();
			spawnData.m_name = val3.m_name + " - " + monsterName1;
			spawnData.m_prefab = val;
			spawnData.m_maxSpawned = 2;
			spawnData.m_biome = biome;
			spawnData.m_biomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
			spawnData.m_maxLevel = 3;
			spawnData.m_groupSizeMax = 1;
			spawnData.m_groupSizeMin = 1;
			spawnData.m_spawnChance = 75f;
			spawnData.m_minAltitude = 1f;
			spawnData.m_maxAltitude = 10000f;
			spawnData.m_huntPlayer = true;
			SpawnSystemCompatibility.SetRequiredPersistentEvent(spawnData, null);
			// The second row clones the first after its persistent event was cleared, so it only
			// differs in prefab, name and the lower level cap.
			SpawnSystem.SpawnData spawnData2 = spawnData.Clone();
			spawnData2.m_prefab = val2;
			spawnData2.m_name = val3.m_name + " - " + monsterName2;
			spawnData2.m_maxSpawned = 2;
			spawnData2.m_maxLevel = 2;
			val3.m_spawn = new List<SpawnSystem.SpawnData> { spawnData, spawnData2 };
			return val3;
		}

		/// <summary>
		/// Appends new events to the list. Everything depends on the "surtlings" event existing,
		/// since it is the base for the night events and the source of the fallback template.
		/// </summary>
		public void AddNewEvents(List<RandomEvent> randomEvents, List<UnityEngine.GameObject> allPrefabs)
		{
			SetPrefabList(allPrefabs);
			string text = "surtlings";
			RandomEvent randomEvent = FindEvent(randomEvents, text);
			if (randomEvent == null)
			{
				return;
			}
			// Replaces the fallback template. If surtlings has no row 0, the night events are
			// created without any spawn rows.
			spawnData = GetNativeSpawn(randomEvent, 0);
			string text2 = "foresttrolls";
			RandomEvent randomEvent2 = FindEvent(randomEvents, text2);
			// Built before anything is added to the list. NewForestTrolls reads baseEvent fields,
			// so it is skipped when the "foresttrolls" event is missing.
			List<RandomEvent> list = new List<RandomEvent>
			{
				DarkNightEvent(randomEvent),
				GhostNightEvent(randomEvent),
				BloodMoonEvent(randomEvent),
				FeedingTimeEvent(randomEvent),
				BlackMassEvent(randomEvent),
				(randomEvent2 != null) ? NewForestTrolls(randomEvent2) : null,
				DvergerRevangeEvent(randomEvent),
				SeekerHuntEvent(randomEvent),
				DeathBreedingSeasonEvent(randomEvent)
			};
			// If "wolves" is missing, every AddAmbushEvent returns null and AddEventIfMissing
			// ignores it.
			RandomEvent randomEvent3 = FindEvent(randomEvents, "wolves");
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "NeckHunt", Heightmap.Biome.Meadows, "Neck", "NeckBrute_bal", ""));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "GreylingHunt", Heightmap.Biome.Meadows, "Greyling", "GreylingElite_bal", ""));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "GreydwarfHunt1", Heightmap.Biome.BlackForest, "Greydwarf", "Greydwarf_Elite", "defeated_eikthyr"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "GreydwarfHunt2", Heightmap.Biome.BlackForest, "Greydwarf_Shaman", "Greydwarf_Moss_bal", "defeated_eikthyr"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "GreydwarfHunt3", Heightmap.Biome.BlackForest, "Greydwarf_Elite", "Greydwarf_Crusher_bal", "defeated_gdking"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "SkeletonHunt", Heightmap.Biome.BlackForest, "Skeleton", "Skeleton_Poison", "defeated_gdking"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "SkeletonHunt2", Heightmap.Biome.Swamp, "Skeleton_Poison", "goblin_skeleton_bal", "defeated_bonemass"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "LeechHunt", Heightmap.Biome.Swamp, "Leech", "LeechPrimal_bal", "defeated_gdking"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "GhostHunt", Heightmap.Biome.Swamp, "Ghost", "Wraith", "defeated_bonemass"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "DraugrHunt", Heightmap.Biome.Swamp, "Draugr", "Draugr_Elite", "defeated_gdking"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "FenringHunt", Heightmap.Biome.Mountain, "Fenring", "Fenring_Cultist", "defeated_bonemass"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "FoxHunt", Heightmap.Biome.Plains, "Fox_bal", "Fox_bal", "defeated_bonemass"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "HabrokHunt", Heightmap.Biome.Plains, "Habrok_bal", "Habrok_bal", "defeated_bonemass"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "GoblinHunt1", Heightmap.Biome.Plains, "Goblin", "GoblinShaman", "defeated_dragon"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "GoblinHunt2", Heightmap.Biome.Plains, "Goblin", "GoblinBrute", "defeated_dragon"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "SeekerHunt1", Heightmap.Biome.Mistlands, "SeekerBrood", "Seeker", "defeated_dragon"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "SeekerHunt2", Heightmap.Biome.Mistlands, "Seeker", "SeekerBrute", "defeated_dragon"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "CharredHunt1", Heightmap.Biome.AshLands, "Charred_Twitcher", "Charred_Mage", "defeated_queen"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "CharredHunt2", Heightmap.Biome.AshLands, "Charred_Archer", "Charred_Melee", "defeated_queen"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "FaderHunt1", Heightmap.Biome.AshLands, "Charred_Twitcher_Summoned", "Charred_Archer_Fader", "defeated_queen"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, randomEvent3, "FaderHunt2", Heightmap.Biome.AshLands, "Charred_Twitcher_Summoned", "Charred_Melee_Fader", "defeated_queen"));
			// The night events go in after the ambushes; null results are skipped.
			for (int i = 0; i < list.Count; i++)
			{
				AddEventIfMissing(randomEvents, list[i]);
			}
		}

		/// <summary>
		/// Append-only and unique by name: an event that already exists is kept and the candidate
		/// is dropped, so running again adds nothing.
		/// </summary>
		private static void AddEventIfMissing(List<RandomEvent> events, RandomEvent candidate)
		{
			if (events != null && (object)candidate != null && !string.IsNullOrEmpty(candidate.m_name))
			{
				for (int i = 0; i < events.Count; i++)
				{
					RandomEvent randomEvent = events[i];
					if ((object)randomEvent != null && string.Equals(randomEvent.m_name, candidate.m_name, StringComparison.Ordinal))
					{
						return;
					}
				}
				events.Add(candidate);
			}
		}

		private RandomEvent DarkNightEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: DarkNight");
			List<string> list = new List<string> { "defeated_gdking" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> list2 = new List<SpawnSystem.SpawnData>();
			// Without a fallback template the event is still created, but with no spawn rows.
			if (spawnData != null)
			{
				list2.Add(EventCreateMonster(baseEvent, "DarkNight", "DarkBat_bal", 99, 10, 4));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains, list, notRequiredGlobalKeys, list2, "DarkNight", "The Darkest Night starts", "The Dark night passes", "CombatEventL2", "Darklands_dark");
		}

		private RandomEvent GhostNightEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: GhostNight");
			List<string> list = new List<string> { "defeated_gdking" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> list2 = new List<SpawnSystem.SpawnData>();
			if (spawnData != null)
			{
				list2.Add(EventCreateMonster(baseEvent, "GhostNight", "Ghost", 75, 3, 3));
				list2.Add(EventCreateMonster(baseEvent, "GhostNight", "Wraith", 22, 1, 1));
				list2.Add(EventCreateMonster(baseEvent, "GhostNight", "LostSoul_bal", 33, 1, 3));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands, list, notRequiredGlobalKeys, list2, "GhostNightEvent", "The Spirits awaken", "The Spirits rest again", "CombatEventL1", "Crypt");
		}

		private RandomEvent FeedingTimeEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: FeedingTime");
			List<string> list = new List<string> { "defeated_bonemass" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> list2 = new List<SpawnSystem.SpawnData>();
			if (spawnData != null)
			{
				list2.Add(EventCreateMonster(baseEvent, "FeedingTime", "Serpentling_bal", 75, 4, 3));
				list2.Add(EventCreateMonster(baseEvent, "FeedingTime", "Serpent", 25, 2, 3));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Ocean, list, notRequiredGlobalKeys, list2, "FeedingTime", "The Serpent Feeding Season started", "The feeding season ended", "CombatEventL3", "Misty");
		}

		private RandomEvent BloodMoonEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: BloodMoon");
			List<string> list = new List<string> { "defeated_bonemass", "killedFenring" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> list2 = new List<SpawnSystem.SpawnData>();
			if (spawnData != null)
			{
				list2.Add(EventCreateMonster(baseEvent, "BloodMoon", "Bat", 44, 6, 5));
				list2.Add(EventCreateMonster(baseEvent, "BloodMoon", "Ulv", 77, 4, 3));
				list2.Add(EventCreateMonster(baseEvent, "BloodMoon", "Fenring", 66, 2, 2));
				list2.Add(EventCreateMonster(baseEvent, "BloodMoon", "Fenring_Cultist", 33, 1, 2));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth | Heightmap.Biome.Ocean | Heightmap.Biome.Mistlands, list, notRequiredGlobalKeys, list2, "BloodMoon", "The Blood Moon rises", "The Blood Moon fades away", "CombatEventL4", "Darklands_dark");
		}

		private RandomEvent BlackMassEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: BlackMass");
			List<string> list = new List<string> { "defeated_goblinking" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> list2 = new List<SpawnSystem.SpawnData>();
			if (spawnData != null)
			{
				list2.Add(EventCreateMonster(baseEvent, "BlackMass", "BlobTar", 75, 4, 3));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.Mistlands, list, notRequiredGlobalKeys, list2, "BlackMass", "Black Mass starts", "Black Mass ends", "CombatEventL4", "Ashlands_ashrain");
		}

		private RandomEvent NewForestTrolls(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: NewForestTrolls");
			List<string> list = new List<string> { "defeated_gdking", "KilledTroll" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> list2 = new List<SpawnSystem.SpawnData>();
			if (spawnData != null)
			{
				list2.Add(EventCreateMonster(baseEvent, "NewForestTrolls", "TrollOutcast_bal", 66, 1, 2));
				list2.Add(EventCreateMonster(baseEvent, "NewForestTrolls", "TrollBrute_bal", 22, 1, 1));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest, list, notRequiredGlobalKeys, list2, "NewForestTrolls", "Rush of Forest Trolls starts", "Rush of Forest Trolls ends", baseEvent.m_forceMusic, baseEvent.m_forceEnvironment);
		}

		/// <summary>
		/// DvergerRevange, SeekerHunt and DeathBreedingSeason share the other builders' pattern,
		/// but their events are excluded once the "defeated_queen" key is set.
		/// </summary>
		private RandomEvent DvergerRevangeEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: DvergerRevange");
			List<string> list = new List<string> { "defeated_goblinking", "killedDverger" };
			List<string> obj = new List<string> { "defeated_queen" };
			List<SpawnSystem.SpawnData> list2 = new List<SpawnSystem.SpawnData>();
			if (spawnData != null)
			{
				list2.Add(EventCreateMonster(baseEvent, "DvergerRevange", "DvergerMage_event", 75, 2, 3));
				list2.Add(EventCreateMonster(baseEvent, "DvergerRevange", "DvergerMageFire_event", 75, 1, 2));
				list2.Add(EventCreateMonster(baseEvent, "DvergerRevange", "DvergerMageIce_event", 75, 1, 2));
				list2.Add(EventCreateMonster(baseEvent, "DvergerRevange", "DvergerMageSupport_event", 75, 1, 2));
				list2.Add(EventCreateMonster(baseEvent, "DvergerRevange", "Dverger_event", 50, 2, 2));
			}
			Heightmap.Biome biome = Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth;
			return CreateEvent(baseEvent, biome, list, obj, list2, "DvergerRevange", "It's payback time", "Hope you learned the lesson", "CombatEventL3", "Twilight_SnowStorm", 200f);
		}

		private RandomEvent SeekerHuntEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: SeekerHunt");
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			List<SpawnSystem.SpawnData> list3 = new List<SpawnSystem.SpawnData>();
			Heightmap.Biome biome = Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth;
			list.Add("defeated_goblinking");
			list.Add("killedSeeker");
			list2.Add("defeated_queen");
			if (spawnData != null)
			{
				list3.Add(EventCreateMonster(baseEvent, "SeekerHunt", "SeekerBrood", 75, 10, 3));
				list3.Add(EventCreateMonster(baseEvent, "SeekerHunt", "Seeker", 50, 2, 2));
				list3.Add(EventCreateMonster(baseEvent, "SeekerHunt", "SeekerBrute", 25, 1, 1));
			}
			return CreateEvent(baseEvent, biome, list, list2, list3, "SeekerHunt", "The Hive hungers", "THe Hive have feasted", "CombatEventL2", "Eikthyr", 200f);
		}

		private RandomEvent DeathBreedingSeasonEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: DeathBreedingSeason");
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			List<SpawnSystem.SpawnData> list3 = new List<SpawnSystem.SpawnData>();
			Heightmap.Biome biome = Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest | Heightmap.Biome.AshLands | Heightmap.Biome.Mistlands;
			list.Add("defeated_dragon");
			list.Add("killedInsecto");
			list2.Add("defeated_queen");
			if (spawnData != null)
			{
				list3.Add(EventCreateMonster(baseEvent, "DeathBreedingSeason", "Deathsquito_bal_event", 75, 4, 3));
				list3.Add(EventCreateMonster(baseEvent, "DeathBreedingSeason", "Tick", 50, 8, 2));
			}
			return CreateEvent(baseEvent, biome, list, list2, list3, "DeathBreedingSeason", "Breeding Season starts", "Breeding Season ends", "CombatEventL4", "Clear", 200f);
		}

		/// <summary>
		/// Clones baseEvent and replaces all gating and the spawn list. The new event never shares
		/// the base event's row list, and null rows from failed EventCreateMonster calls are
		/// dropped. A null music keeps the base event's music, but a null env clears the forced
		/// environment.
		/// </summary>
		private RandomEvent CreateEvent(RandomEvent baseEvent, Heightmap.Biome biome, List<string> keys, List<string> noKeys, List<SpawnSystem.SpawnData> spawns, string name, string start, string stop, string music, string env, float duration = 100f, bool random = true)
		{
			if (baseEvent == null)
			{
				return null;
			}
			RandomEvent obj = baseEvent.Clone();
			obj.m_name = name;
			obj.m_enabled = true;
			obj.m_devDisabled = false;
			obj.m_startMessage = start;
			obj.m_endMessage = stop;
			obj.m_forceMusic = music ?? obj.m_forceMusic;
			obj.m_forceEnvironment = env;
			obj.m_requiredGlobalKeys = keys ?? new List<string>();
			obj.m_notRequiredGlobalKeys = noKeys ?? new List<string>();
			obj.m_altRequiredKnownItems = new List<ItemDrop>();
			obj.m_altRequiredPlayerKeysAny = new List<string>();
			obj.m_altRequiredPlayerKeysAll = new List<string>();
			obj.m_altRequiredNotKnownItems = new List<ItemDrop>();
			obj.m_altNotRequiredPlayerKeys = new List<string>();
			obj.m_spawn = new List<SpawnSystem.SpawnData>();
			if (spawns != null)
			{
				for (int i = 0; i < spawns.Count; i++)
				{
					if (spawns[i] != null)
					{
						obj.m_spawn.Add(spawns[i]);
					}
				}
			}
			obj.m_biome = biome;
			obj.m_duration = duration;
			obj.m_random = random;
			return obj;
		}

		private SpawnSystem.SpawnData EventCreateMonster(RandomEvent baseEvent, string eventName, string name, int chance, int amount, int maxLvl)
		{
			if (baseEvent == null)
			{
				return null;
			}
			UnityEngine.GameObject val = FindPrefab(name);
			if (val == null)
			{
				return null;
			}
			// Prefers the base event's own row 0 over the shared fallback; with neither, the
			// monster is skipped.
			SpawnSystem.SpawnData spawnData = GetNativeSpawn(baseEvent, 0) ?? this.spawnData;
			if (spawnData == null)
			{
				return null;
			}
			SpawnSystem.SpawnData spawnData2 = spawnData.Clone();
			spawnData2.m_name = "event_" + eventName + "_" + name;
			spawnData2.m_prefab = val;
			spawnData2.m_spawnChance = chance;
			spawnData2.m_maxSpawned = amount;
			spawnData2.m_groupSizeMax = amount;
			spawnData2.m_groupSizeMin = 1;
			spawnData2.m_maxLevel = maxLvl;
			spawnData2.m_spawnAtDay = true;
			spawnData2.m_spawnAtNight = true;
			spawnData2.m_huntPlayer = true;
			spawnData2.m_canSpawnCloseToPlayer = true;
			spawnData2.m_maxAltitude = 2000f;
			spawnData2.m_minAltitude = 0f;
			// Biome and altitude are opened wide on the row, so where the event may run is limited
			// by the event's own m_biome.
			spawnData2.m_biome = Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth | Heightmap.Biome.Ocean | Heightmap.Biome.Mistlands;
			spawnData2.m_biomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
			SpawnSystemCompatibility.SetRequiredPersistentEvent(spawnData2, null);
			return spawnData2;
		}

		/// <summary>
		/// Clones a chosen native row under a fixed name. Nothing happens when that row index
		/// cannot be resolved or the name is already present.
		/// </summary>
		private void AddEventSpawnFromIndex(RandomEvent randomEvent, int templateIndex, string spawnName, string prefabName, int chance, int maxSpawned, int maxLevel, int groupSizeMax)
		{
			SpawnSystem.SpawnData nativeSpawn = GetNativeSpawn(randomEvent, templateIndex);
			if (nativeSpawn != null && !HasSpawn(randomEvent, spawnName))
			{
				UnityEngine.GameObject val = FindPrefab(prefabName);
				if (val == null)
				{
					Launch.LogWarning("Event spawn skipped because prefab is missing: " + prefabName + " / " + spawnName);
					return;
				}
				SpawnSystem.SpawnData spawnData = nativeSpawn.Clone();
				spawnData.m_name = spawnName;
				spawnData.m_prefab = val;
				spawnData.m_spawnChance = chance;
				spawnData.m_maxSpawned = maxSpawned;
				spawnData.m_maxLevel = maxLevel;
				spawnData.m_groupSizeMax = groupSizeMax;
				SpawnSystemCompatibility.SetRequiredPersistentEvent(spawnData, null);
				randomEvent.m_spawn.Add(spawnData);
			}
		}

		private void eventAddPoisonSkeleton(RandomEvent randomEvent)
		{
			AddEventSpawnFromIndex(randomEvent, 1, "event_Skeleton_Poison", "Skeleton_Poison", 50, 2, 3, 2);
		}

		private void eventAddSkeletonSpawner(RandomEvent randomEvent)
		{
			AddSpawnerEventSpawn(randomEvent, "BonePileSpawner", 10);
		}

		private void eventAddDraugrSpawner(RandomEvent randomEvent)
		{
			AddSpawnerEventSpawn(randomEvent, "Spawner_DraugrPile", 10);
		}

		private void eventAddGreydwarfSpawner(RandomEvent randomEvent)
		{
			AddSpawnerEventSpawn(randomEvent, "Spawner_GreydwarfNest", 5);
		}

		private void eventSurtlingSpawner(RandomEvent randomEvent)
		{
			AddSpawnerEventSpawn(randomEvent, "SurtlingSpawner_bal", 10);
		}

		/// <summary>
		/// Spawner rows clone native row 0 but allow one object, with no levels and one per group.
		/// </summary>
		private void AddSpawnerEventSpawn(RandomEvent randomEvent, string prefabName, int chance)
		{
			SpawnSystem.SpawnData nativeSpawn = GetNativeSpawn(randomEvent, 0);
			if (nativeSpawn != null)
			{
				string text = "event_" + prefabName;
				if (!HasSpawn(randomEvent, text))
				{
					UnityEngine.GameObject val = FindPrefab(prefabName);
					if (val == null)
					{
						Launch.LogWarning("Event spawner skipped because prefab is missing: " + prefabName);
						return;
					}
					SpawnSystem.SpawnData spawnData = nativeSpawn.Clone();
					spawnData.m_name = text;
					spawnData.m_prefab = val;
					spawnData.m_spawnChance = chance;
					spawnData.m_maxSpawned = 1;
					// The huge center distance keeps distance-based level-ups from applying to the
					// spawner object.
					spawnData.m_levelUpMinCenterDistance = 1E+14f;
					spawnData.m_maxLevel = 0;
					spawnData.m_groupSizeMax = 1;
					SpawnSystemCompatibility.SetRequiredPersistentEvent(spawnData, null);
					randomEvent.m_spawn.Add(spawnData);
				}
			}
		}

		/// <summary>
		/// The first prefab with a given name wins and later duplicates are ignored. Null or
		/// unnamed entries are skipped.
		/// </summary>
		private void SetPrefabList(List<UnityEngine.GameObject> allPrefabs)
		{
			prefabList = allPrefabs;
			prefabsByName.Clear();
			if (allPrefabs == null)
			{
				return;
			}
			for (int i = 0; i < allPrefabs.Count; i++)
			{
				UnityEngine.GameObject val = allPrefabs[i];
				if (!(val == null) && !string.IsNullOrEmpty(val.name) && !prefabsByName.ContainsKey(val.name))
				{
					prefabsByName.Add(val.name, val);
				}
			}
		}

		/// <summary>
		/// Checks the cache, then the runtime registry. A hit from the registry is cached, but a
		/// miss is not, so a missing prefab is looked up again each time.
		/// </summary>
		private UnityEngine.GameObject FindPrefab(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			UnityEngine.GameObject val;
			if (prefabsByName.TryGetValue(name, out val) && val != null)
			{
				return val;
			}
			val = RuntimePrefabRegistry.FindExact(name);
			if (val != null)
			{
				prefabsByName[name] = val;
			}
			return val;
		}

		/// <summary>
		/// Returns the first event with this exact name, matched ordinally and case-sensitively.
		/// </summary>
		private static RandomEvent FindEvent(List<RandomEvent> events, string name)
		{
			if (events == null || string.IsNullOrEmpty(name))
			{
				return null;
			}
			for (int i = 0; i < events.Count; i++)
			{
				RandomEvent randomEvent = events[i];
				if ((object)randomEvent != null && string.Equals(randomEvent.m_name, name, StringComparison.Ordinal))
				{
					return randomEvent;
				}
			}
			return null;
		}
	}
}
