/*
 * Adjusts a list of RandomEvent definitions in place and appends new events, building every added
 * spawn row by cloning an existing row or by filling defaults. EditEvents indexes the prefabs,
 * snapshots each event's spawn rows and their order, then tunes known events by name through
 * ApplyModifications. Because of that snapshot, GetNativeSpawn can still find rows by their
 * captured position after new rows have been appended. AddNewEvents clones the "wolves" event into
 * ambush events and the "surtlings" event into further events, and appends each one only when no
 * event of that name exists. ValidateNativeEventTopology compares a list against the last snapshot
 * and logs whether the captured events and rows are still where they were. The shared state is the
 * prefab cache, the snapshot and fallbackTemplate, which supplies a template row when an event has
 * none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace SolriTia
{
	/// <summary>
	/// Holds state between calls. EditEvents rebuilds both the prefab cache and the native
	/// snapshot. AddNewEvents rebuilds the cache and overwrites fallbackTemplate, but leaves the
	/// snapshot as it is.
	/// </summary>
	public class EventBuilder
	{
		/// <summary>
		/// Fallback template for new spawn rows when an event has no row of its own. It is set once
		/// per EditEvents pass, by the first event whose first native row resolves, and
		/// SetFallbackTemplateIfUnset never overwrites it.
		/// </summary>
		private SpawnSystem.SpawnData fallbackTemplate;

		/// <summary>
		/// Last list passed to SetPrefabList or AddAmbushEvent; the lookups themselves go through
		/// prefabsByName and the runtime registry.
		/// </summary>
		private List<UnityEngine.GameObject> prefabList;

		/// <summary>
		/// Name-to-prefab cache with case-sensitive ordinal keys. SetPrefabList fills it with the
		/// first prefab for each name, and FindPrefab adds registry hits on demand.
		/// </summary>
		private readonly Dictionary<string, UnityEngine.GameObject> prefabsByName = new Dictionary<string, UnityEngine.GameObject>(StringComparer.Ordinal);

		/// <summary>
		/// Per-event copy of the m_spawn list as it was at capture. It holds the same row objects,
		/// so in-place edits to a row show through it. Rows appended later are absent, so indexes
		/// 0, 1 and 2 keep pointing at the captured positions.
		/// </summary>
		private readonly Dictionary<RandomEvent, List<SpawnSystem.SpawnData>> nativeEventSpawns = new Dictionary<RandomEvent, List<SpawnSystem.SpawnData>>();

		/// <summary>
		/// Non-null events in list order at capture; the audit treats position i here as each
		/// event's expected index.
		/// </summary>
		private readonly List<RandomEvent> nativeEventOrder = new List<RandomEvent>();

		/// <summary>
		/// A null list returns at once and leaves the previous cache and snapshot untouched.
		/// </summary>
		public void EditEvents(List<RandomEvent> randomEvents, List<UnityEngine.GameObject> allPrefabs)
		{
			if (randomEvents != null)
			{
				SetPrefabList(allPrefabs);
				// The snapshot must be taken before any edits, because ApplyModifications appends
				// rows and GetNativeSpawn relies on the captured lists to keep row indexes stable.
				CaptureNativeEventTopology(randomEvents);
				// Reset so the fallback template comes from this pass's first resolving event
				// rather than from an earlier call.
				fallbackTemplate = null;
				foreach (RandomEvent randomEvent in randomEvents)
				{
					// Events with no name are skipped because ApplyModifications switches on
					// m_name.
					if (randomEvent != null && !string.IsNullOrEmpty(randomEvent.m_name))
					{
						ApplyModifications(randomEvent);
					}
				}
			}
		}

		/// <summary>
		/// Overwrites the biome mask rather than adding to it, unlike the |= edits in
		/// ApplyModifications. Every call here passes a multiplier of 1, so m_duration stays the
		/// same; a multiplier of 2 would turn a duration of 90 into 180.
		/// </summary>
		private void ModifyEvent(RandomEvent evt, Heightmap.Biome biome, bool nearBase, int durationMultiplier)
		{
			evt.m_biome = biome;
			evt.m_nearBaseOnly = nearBase;
			evt.m_duration *= durationMultiplier;
		}

		/// <summary>
		/// Keeps the first non-null row it receives; later calls and null arguments leave the field
		/// alone.
		/// </summary>
		private void SetFallbackTemplateIfUnset(SpawnSystem.SpawnData spawn = null)
		{
			if (fallbackTemplate == null && spawn != null)
			{
				fallbackTemplate = spawn;
			}
		}

		/// <summary>
		/// Tunes one known event by name; names with no case are left unchanged. Each case first
		/// resolves the rows it edits and breaks before touching anything if a required row is
		/// missing. As a result, no event-level setting changes unless the case's rows resolved.
		/// </summary>
		private void ApplyModifications(RandomEvent evt)
		{
			// The false argument picks the overload with warnIfMissing off and no preferred names.
			// The result is just captured row 0, with no warning for events that have no rows.
			SpawnSystem.SpawnData nativeSpawn = GetNativeSpawn(evt, 0, false);
			// This runs for every event, so the first event with a row 0 sets the template. The
			// per-case SetFallbackTemplateIfUnset calls below change it only if every lookup up to
			// then found nothing.
			if (fallbackTemplate == null && nativeSpawn != null)
			{
				fallbackTemplate = nativeSpawn;
			}
			switch (evt.m_name)
			{
			case "surtlings":
			{
				// Returns the single captured row whose prefab name matches; with no match, or
				// several, it falls back to row 0.
				SpawnSystem.SpawnData surtlingSpawn = GetNativeSpawn(evt, 0, new string[1] { "Surtling" });
				if (surtlingSpawn == null)
				{
					break;
				}
				// Replaces the biome mask and turns near-base-only on; the multiplier of 1 keeps
				// the duration.
				ModifyEvent(evt, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.Mistlands, nearBase: true, 1);
				SetFallbackTemplateIfUnset(surtlingSpawn);
				evt.m_pauseIfNoPlayerInArea = false;
				evt.m_requiredGlobalKeys = new List<string>
				{
					"defeated_goblinking"
				};
				// Scales the row's current cap in place, so a cap of 3 becomes 6.
				surtlingSpawn.m_maxSpawned *= 2;
				surtlingSpawn.m_maxLevel = 4;
				surtlingSpawn.m_groupSizeMax = 3;
				// Adds one spawner row at chance 22 named event_SurtlingSpawner_bal, skipped if a
				// row of that name already exists.
				AddSpawner(evt, "SurtlingSpawner_bal", 22);
				break;
			}
			case "foresttrolls":
			{
				SpawnSystem.SpawnData trollSpawn = GetNativeSpawn(evt, 0, new string[1] { "Troll" });
				if (trollSpawn == null)
				{
					break;
				}
				// Replaces the biome mask with three biomes and turns near-base-only off.
				ModifyEvent(evt, Heightmap.Biome.Mountain | Heightmap.Biome.DeepNorth | Heightmap.Biome.Mistlands, nearBase: false, 1);
				evt.m_pauseIfNoPlayerInArea = false;
				trollSpawn.m_maxSpawned *= 2;
				trollSpawn.m_maxLevel = 3;
				trollSpawn.m_groupSizeMax = 1;
				SetFallbackTemplateIfUnset(trollSpawn);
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
				SpawnSystem.SpawnData blobSpawn = GetNativeSpawn(evt, 0, new string[1] { "Blob" });
				// Row 1 may hold either of two prefab names. Exactly one matching row wins;
				// otherwise captured index 1 is used.
				SpawnSystem.SpawnData eliteBlobSpawn = GetNativeSpawn(evt, 1, new string[2] { "BlobElite", "Oozer" });
				if (blobSpawn == null || eliteBlobSpawn == null)
				{
					break;
				}
				// Adds Mistlands to the existing mask instead of replacing it.
				evt.m_biome |= Heightmap.Biome.Mistlands;
				evt.m_pauseIfNoPlayerInArea = false;
				evt.m_forceEnvironment = "Bonemass";
				SetFallbackTemplateIfUnset(blobSpawn);
				blobSpawn.m_maxSpawned *= 2;
				blobSpawn.m_maxLevel = 3;
				blobSpawn.m_groupSizeMax = 4;
				eliteBlobSpawn.m_maxSpawned *= 2;
				eliteBlobSpawn.m_maxLevel = 3;
				eliteBlobSpawn.m_groupSizeMax = 2;
				break;
			}
			case "army_bonemass":
			{
				// With no preferred names, these are captured rows 0 and 1 whatever their prefabs;
				// each lookup warns if its row is absent.
				SpawnSystem.SpawnData firstNativeSpawn = GetNativeSpawn(evt, 0);
				SpawnSystem.SpawnData secondNativeSpawn = GetNativeSpawn(evt, 1);
				if (firstNativeSpawn == null || secondNativeSpawn == null)
				{
					break;
				}
				evt.m_biome |= Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth | Heightmap.Biome.Mistlands;
				evt.m_forceEnvironment = "Bonemass";
				evt.m_pauseIfNoPlayerInArea = false;
				SetFallbackTemplateIfUnset(firstNativeSpawn);
				// Adds to the cap instead of doubling it, so a cap of 3 becomes 5.
				firstNativeSpawn.m_maxSpawned += 2;
				firstNativeSpawn.m_maxLevel = 3;
				firstNativeSpawn.m_groupSizeMax = 4;
				firstNativeSpawn.m_spawnChance = 75f;
				secondNativeSpawn.m_maxSpawned += 2;
				secondNativeSpawn.m_maxLevel = 3;
				secondNativeSpawn.m_groupSizeMax = 2;
				// The first call clones captured row 1 and the two spawner calls clone captured
				// row 0. Each does nothing if its row is missing or a row with its target name
				// already exists.
				eventAddPoisonSkeleton(evt);
				eventAddSkeletonSpawner(evt);
				eventAddDraugrSpawner(evt);
				break;
			}
			case "army_moder":
			{
				SpawnSystem.SpawnData hatchlingSpawn = GetNativeSpawn(evt, 0, new string[1] { "Hatchling" });
				if (hatchlingSpawn == null)
				{
					break;
				}
				evt.m_biome |= Heightmap.Biome.DeepNorth;
				evt.m_forceEnvironment = "SnowStorm";
				evt.m_pauseIfNoPlayerInArea = false;
				SetFallbackTemplateIfUnset(hatchlingSpawn);
				hatchlingSpawn.m_maxLevel = 3;
				hatchlingSpawn.m_groupSizeMax = 2;
				// Each drake gets its own row, named event_army_moder_ followed by the prefab
				// name, cloned from captured row 0 or the fallback.
				AddMonster(evt, "FrostDrake_bal", 55, 2, 3);
				AddMonster(evt, "Stormdrake_bal", 55, 2, 3);
				break;
			}
			case "army_eikthyr":
			{
				SpawnSystem.SpawnData firstNativeSpawn = GetNativeSpawn(evt, 0);
				SpawnSystem.SpawnData secondNativeSpawn = GetNativeSpawn(evt, 1);
				if (firstNativeSpawn == null || secondNativeSpawn == null)
				{
					break;
				}
				evt.m_forceEnvironment = "Misty";
				SetFallbackTemplateIfUnset(firstNativeSpawn);
				evt.m_pauseIfNoPlayerInArea = false;
				firstNativeSpawn.m_maxLevel = 2;
				firstNativeSpawn.m_groupSizeMax = 1;
				secondNativeSpawn.m_maxLevel = 2;
				secondNativeSpawn.m_groupSizeMax = 1;
				// The arguments are chance, amount and max level. Amount sets both the cap and the
				// group maximum, so NeckBrute_bal gets chance 50, amount 1 and levels up to 2.
				AddMonster(evt, "NeckBrute_bal", 50, 1, 2);
				AddMonster(evt, "Stag_bal", 50, 1, 1);
				AddMonster(evt, "Hog_bal", 50, 1, 2);
				AddMonster(evt, "Bjorn", 5, 1, 1);
				break;
			}
			case "army_theelder":
			{
				// Each of rows 0 to 2 is matched by one prefab name and falls back to its captured
				// index.
				SpawnSystem.SpawnData greydwarfSpawn = GetNativeSpawn(evt, 0, new string[1] { "Greydwarf" });
				SpawnSystem.SpawnData shamanSpawn = GetNativeSpawn(evt, 1, new string[1] { "Greydwarf_Shaman" });
				SpawnSystem.SpawnData eliteSpawn = GetNativeSpawn(evt, 2, new string[1] { "Greydwarf_Elite" });
				if (greydwarfSpawn == null || shamanSpawn == null || eliteSpawn == null)
				{
					break;
				}
				evt.m_forceEnvironment = "DeepForest Mist";
				evt.m_pauseIfNoPlayerInArea = false;
				SetFallbackTemplateIfUnset(greydwarfSpawn);
				// Assigns fixed caps rather than scaling the native values.
				greydwarfSpawn.m_maxSpawned = 2;
				greydwarfSpawn.m_maxLevel = 2;
				greydwarfSpawn.m_groupSizeMax = 2;
				shamanSpawn.m_maxSpawned = 2;
				shamanSpawn.m_maxLevel = 2;
				shamanSpawn.m_groupSizeMax = 2;
				eliteSpawn.m_spawnChance = 50f;
				eliteSpawn.m_maxSpawned = 1;
				eliteSpawn.m_maxLevel = 2;
				AddMonster(evt, "Greyling", 75, 2, 3);
				AddMonster(evt, "GreylingElite_bal", 15, 1, 2);
				AddMonster(evt, "GreylingBeeKeeper_bal", 15, 1, 2);
				AddMonster(evt, "Greydwarf_Moss_bal", 10, 1, 2);
				AddMonster(evt, "Greydwarf_Crusher_bal", 5, 1, 1);
				// Spawner row at chance 5, cloned from captured row 0.
				eventAddGreydwarfSpawner(evt);
				break;
			}
			case "wolves":
			{
				SpawnSystem.SpawnData wolfSpawn = GetNativeSpawn(evt, 0, new string[1] { "Wolf" });
				// Here the edits sit inside the null check instead of following an early break;
				// the effect is the same.
				if (wolfSpawn != null)
				{
					evt.m_pauseIfNoPlayerInArea = false;
					evt.m_nearBaseOnly = false;
					SetFallbackTemplateIfUnset(wolfSpawn);
					wolfSpawn.m_maxSpawned *= 2;
					wolfSpawn.m_maxLevel = 3;
					// Ulv row with chance 25, amount 2 and max level 2.
					AddMonster(evt, "Ulv", 25, 2, 2);
				}
				break;
			}
			case "skeletons":
			{
				SpawnSystem.SpawnData firstNativeSpawn = GetNativeSpawn(evt, 0);
				SpawnSystem.SpawnData secondNativeSpawn = GetNativeSpawn(evt, 1);
				if (firstNativeSpawn == null || secondNativeSpawn == null)
				{
					break;
				}
				evt.m_biome |= Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth | Heightmap.Biome.Mistlands;
				evt.m_forceEnvironment = "GdKing";
				evt.m_pauseIfNoPlayerInArea = false;
				evt.m_nearBaseOnly = false;
				SetFallbackTemplateIfUnset(firstNativeSpawn);
				firstNativeSpawn.m_maxLevel = 5;
				firstNativeSpawn.m_groupSizeMax = 4;
				firstNativeSpawn.m_spawnChance = 75f;
				// Only the second row's cap is scaled; the first row keeps its native
				// m_maxSpawned.
				secondNativeSpawn.m_maxSpawned *= 2;
				secondNativeSpawn.m_maxLevel = 4;
				secondNativeSpawn.m_groupSizeMax = 2;
				// AddSpawnerEventSpawn names the row event_BonePileSpawner. A repeat add of that
				// spawner to this event is skipped, as it is for AddSpawner rows of the same name.
				eventAddSkeletonSpawner(evt);
				AddMonster(evt, "TrollUndead_bal", 10, 1, 2);
				AddMonster(evt, "GhostYagluth_bal", 15, 2, 2);
				break;
			}
			// Boss events get extra rows only when some event has already supplied a template, so
			// AddMonster can clone a real row even if the boss event has no row 0 of its own.
			case "boss_gdking":
				if (fallbackTemplate != null)
				{
					evt.m_spawnerDelay = 60f;
					AddMonster(evt, "Greydwarf_Shaman", 33, 1, 1);
				}
				break;
			case "boss_eikthyr":
				if (fallbackTemplate != null)
				{
					evt.m_spawnerDelay = 60f;
					AddMonster(evt, "StagGhost_bal", 33, 1, 1);
				}
				break;
			case "boss_moder":
				if (fallbackTemplate != null)
				{
					evt.m_spawnerDelay = 60f;
					AddMonster(evt, "Stormdrake_bal", 33, 1, 1);
				}
				break;
			case "boss_bonemass":
				if (fallbackTemplate != null)
				{
					evt.m_spawnerDelay = 60f;
					AddMonster(evt, "Blob", 33, 1, 1);
					AddMonster(evt, "BlobElite", 11, 1, 1);
				}
				break;
			case "boss_goblinking":
				if (fallbackTemplate != null)
				{
					evt.m_spawnerDelay = 60f;
					AddMonster(evt, "goblin_skeleton_bal", 33, 1, 1);
					AddMonster(evt, "GhostYagluth_bal", 11, 1, 1);
				}
				break;
			}
		}

		/// <summary>
		/// Replaces the snapshot. Null events are left out of both the order and the map. An event
		/// with a null m_spawn gets an empty list, so GetNativeSpawn finds it in the map and never
		/// reads its live list. If one event object appears twice, the map keeps one entry while
		/// the order lists it twice.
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
				if (randomEvent != null)
				{
					nativeEventOrder.Add(randomEvent);
					List<SpawnSystem.SpawnData> list = new List<SpawnSystem.SpawnData>();
					if (randomEvent.m_spawn != null)
					{
						// Copies the row references into a new list, so later appends to m_spawn
						// do not reach the snapshot.
						list.AddRange(randomEvent.m_spawn);
					}
					nativeEventSpawns[randomEvent] = list;
				}
			}
		}

		/// <summary>
		/// Counts four kinds of drift between events and the last snapshot, then logs one
		/// diagnostic or one warning. With no snapshot, zero native events are compared and the
		/// audit passes. Events appended after the native ones never count as drift, because only
		/// captured positions are checked.
		/// </summary>
		public void ValidateNativeEventTopology(List<RandomEvent> events)
		{
			if (events == null)
			{
				return;
			}
			int movedEvents = 0;
			int missingEvents = 0;
			int missingNativeRows = 0;
			int movedNativeRows = 0;
			for (int i = 0; i < nativeEventOrder.Count; i++)
			{
				RandomEvent randomEvent = nativeEventOrder[i];
				// IndexOf finds the first occurrence. For example, a captured event at index 3
				// that is now at 4 counts as moved. An event no longer in the list counts as
				// missing, and its rows are not checked.
				int currentIndex = events.IndexOf(randomEvent);
				if (currentIndex < 0)
				{
					missingEvents++;
					continue;
				}
				if (currentIndex != i)
				{
					movedEvents++;
				}
				if (!nativeEventSpawns.TryGetValue(randomEvent, out var nativeSpawns) || nativeSpawns == null)
				{
					continue;
				}
				for (int j = 0; j < nativeSpawns.Count; j++)
				{
					SpawnSystem.SpawnData nativeRow = nativeSpawns[j];
					if (nativeRow == null)
					{
						continue;
					}
					// A captured row absent from the live list counts as missing; one present but
					// not at its captured index j counts as moved. For example, a row inserted
					// ahead of native row 0 shifts every native row, and each one counts as moved.
					if (randomEvent.m_spawn == null || !randomEvent.m_spawn.Contains(nativeRow))
					{
						missingNativeRows++;
					}
					else if (j >= randomEvent.m_spawn.Count || randomEvent.m_spawn[j] != nativeRow)
					{
						movedNativeRows++;
					}
				}
			}
			if (movedEvents == 0 && missingEvents == 0 && missingNativeRows == 0 && movedNativeRows == 0)
			{
				Launch.LogDiagnostic("RandomEvent topology audit passed: native-events=" + nativeEventOrder.Count + ", existing event objects/order and native spawn rows preserved; MM events are append-only.");
			}
			else
			{
				Launch.LogWarning("RandomEvent topology audit: moved-events=" + movedEvents + ", missing-events=" + missingEvents + ", missing-native-spawn-rows=" + missingNativeRows + ", moved-native-spawn-rows=" + movedNativeRows + ".");
			}
		}

		/// <summary>
		/// Shorthand for the lookup that warns when the row cannot be resolved.
		/// </summary>
		private SpawnSystem.SpawnData GetNativeSpawn(RandomEvent evt, int originalIndex, params string[] preferredPrefabNames)
		{
			return GetNativeSpawn(evt, originalIndex, warnIfMissing: true, preferredPrefabNames);
		}

		/// <summary>
		/// Uses the snapshot for evt, or its live m_spawn if evt was never captured. With preferred
		/// names, a row is returned by name only when exactly one row's prefab matches any of the
		/// names. Zero or several matches fall through to originalIndex, which is checked against
		/// the list length.
		/// </summary>
		private SpawnSystem.SpawnData GetNativeSpawn(RandomEvent evt, int originalIndex, bool warnIfMissing, params string[] preferredPrefabNames)
		{
			if (evt == null)
			{
				return null;
			}
			if (!nativeEventSpawns.TryGetValue(evt, out var spawns) || spawns == null)
			{
				spawns = evt.m_spawn;
			}
			if (spawns == null)
			{
				return null;
			}
			if (preferredPrefabNames != null && preferredPrefabNames.Length != 0)
			{
				SpawnSystem.SpawnData result = null;
				int matchCount = 0;
				// Each row counts at most once, since the inner loop breaks on its first matching
				// name; rows with a null prefab are skipped.
				for (int i = 0; i < spawns.Count; i++)
				{
					SpawnSystem.SpawnData candidate = spawns[i];
					if (candidate == null || candidate.m_prefab == null)
					{
						continue;
					}
					for (int j = 0; j < preferredPrefabNames.Length; j++)
					{
						if (SpawnEntry.PrefabNamesEqual(candidate.m_prefab.name, preferredPrefabNames[j]))
						{
							result = candidate;
							matchCount++;
							break;
						}
					}
				}
				if (matchCount == 1)
				{
					return result;
				}
				// Zero matches fall through silently; only ambiguity is logged.
				if (matchCount > 1)
				{
					Launch.LogWarning("Event spawn selector found multiple preferred prefab matches in event '" + evt.m_name + "'; falling back to original row index " + originalIndex + ".");
				}
			}
			// A negative or too-large index returns null, with a warning only when warnIfMissing
			// is set.
			if (originalIndex >= 0 && originalIndex < spawns.Count)
			{
				return spawns[originalIndex];
			}
			if (warnIfMissing)
			{
				Launch.LogWarning("Event spawn selector could not resolve original row " + originalIndex + " for event '" + evt.m_name + "'.");
			}
			return null;
		}

		/// <summary>
		/// True when a row resolves at index. The empty array means no name preference, and a
		/// missing row logs a warning.
		/// </summary>
		private bool HasNativeSpawnIndex(RandomEvent evt, int index)
		{
			return GetNativeSpawn(evt, index, new string[0]) != null;
		}

		/// <summary>
		/// Appends one spawner row with amount 1 and max level 1. A missing prefab is logged
		/// through Unity's Debug and nothing is added. The row name is event_ plus the prefab name,
		/// without the event name, so each spawner is added at most once per event.
		/// </summary>
		private void AddSpawner(RandomEvent evt, string prefabName, int chance)
		{
			UnityEngine.GameObject prefab = FindPrefab(prefabName);
			if (prefab == null)
			{
				Debug.LogWarning("Couldn't find spawner prefab: " + prefabName);
				return;
			}
			string spawnName = "event_" + prefabName;
			if (HasSpawn(evt, spawnName))
			{
				return;
			}
			// The template is captured row 0 of this event, else the shared fallback. If both are
			// null, CreateSpawnData builds the row from defaults.
			SpawnSystem.SpawnData template = GetNativeSpawn(evt, 0, false) ?? fallbackTemplate;
			SpawnSystem.SpawnData item = CreateSpawnData(template, prefab, spawnName, chance, 1, 1);
			if (item != null)
			{
				// Created on demand, so an event with no spawn list still receives the row.
				if (evt.m_spawn == null)
				{
					evt.m_spawn = new List<SpawnSystem.SpawnData>();
				}
				evt.m_spawn.Add(item);
			}
		}

		/// <summary>
		/// Adds a creature row. The row name includes the event name, as in event_wolves_Ulv, so
		/// the same prefab can be added to several events while a repeat on the same event is
		/// skipped.
		/// </summary>
		public void AddMonster(RandomEvent evt, string name, int chance = 50, int amount = 2, int maxLevel = 1)
		{
			UnityEngine.GameObject prefab = FindPrefab(name);
			if (prefab == null)
			{
				Debug.LogWarning("Couldn't find monster prefab: " + name);
				return;
			}
			string spawnName = "event_" + evt.m_name + "_" + name;
			if (!HasSpawn(evt, spawnName))
			{
				SpawnSystem.SpawnData template = GetNativeSpawn(evt, 0, false) ?? fallbackTemplate;
				SpawnSystem.SpawnData item = CreateSpawnData(template, prefab, spawnName, chance, amount, maxLevel);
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
		/// Compares m_name with ordinal, case-sensitive matching and skips null rows; a null event,
		/// null list or empty name yields false.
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
		/// With a template, the clone keeps every field not reassigned below, such as its day,
		/// night and altitude settings. Without one, the defaults cover every biome listed and both
		/// the Edge and Median areas.
		/// </summary>
		private SpawnSystem.SpawnData CreateSpawnData(SpawnSystem.SpawnData template, UnityEngine.GameObject prefab, string name, int chance, int amount, int maxLevel)
		{
			SpawnSystem.SpawnData spawn = ((template == null) ? new SpawnSystem.SpawnData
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
			spawn.m_name = name;
			spawn.m_prefab = prefab;
			spawn.m_spawnChance = chance;
			// Amount fills both the cap and the group maximum while the group minimum is pinned to
			// 1, so an amount of 3 gives groups of 1 to 3 and a cap of 3.
			spawn.m_maxSpawned = amount;
			spawn.m_groupSizeMax = amount;
			spawn.m_groupSizeMin = 1;
			spawn.m_maxLevel = maxLevel;
			// Every row builder in this class makes this call with null on the row it creates.
			SpawnSystemCompatibility.SetRequiredPersistentEvent(spawn, null);
			return spawn;
		}

		/// <summary>
		/// Builds a new event from a clone of baseEvent and returns it without adding it to any
		/// list; AddNewEvents passes the result to AddEventIfMissing. Returns null if baseEvent has
		/// no row 0 or either prefab cannot be found.
		/// </summary>
		public RandomEvent AddAmbushEvent(List<UnityEngine.GameObject> allPrefabs, RandomEvent baseEvent, string eventname, Heightmap.Biome biome, string monsterName1, string monsterName2, string globalKey = "")
		{
			// Only the raw list is stored and the name cache is not rebuilt, so FindPrefab uses
			// whatever SetPrefabList last indexed, plus the registry.
			prefabList = allPrefabs;
			// Runs before the null check on baseEvent; GetNativeSpawn returns null for a null
			// event, so the check below still catches that case.
			SpawnSystem.SpawnData nativeSpawn = GetNativeSpawn(baseEvent, 0);
			if (baseEvent == null || nativeSpawn == null)
			{
				return null;
			}
			UnityEngine.GameObject firstMonsterPrefab = FindPrefab(monsterName1);
			UnityEngine.GameObject secondMonsterPrefab = FindPrefab(monsterName2);
			if (firstMonsterPrefab == null || secondMonsterPrefab == null)
			{
				Launch.LogWarning("Ambush event skipped because a monster prefab is missing: " + eventname + " / " + monsterName1 + " / " + monsterName2);
				return null;
			}
			RandomEvent ambushEvent = baseEvent.Clone();
			ambushEvent.m_duration = 60f;
			ambushEvent.m_eventRange = 48f;
			ambushEvent.m_forceEnvironment = "Misty";
			ambushEvent.m_forceMusic = "CombatEventL4";
			ambushEvent.m_nearBaseOnly = false;
			// A null or empty key means no required keys, rather than a list holding an empty
			// string.
			List<string> requiredGlobalKeys;
			if (string.IsNullOrEmpty(globalKey))
			{
				requiredGlobalKeys = new List<string>();
			}
			else
			{
				requiredGlobalKeys = new List<string> { globalKey };
			}
			ambushEvent.m_requiredGlobalKeys = requiredGlobalKeys;
			// These requirement lists are replaced with new empty lists, so the clone neither
			// keeps baseEvent's entries nor shares list objects with it.
			ambushEvent.m_altRequiredPlayerKeysAny = new List<string>();
			ambushEvent.m_altRequiredPlayerKeysAll = new List<string>();
			ambushEvent.m_notRequiredGlobalKeys = new List<string>();
			ambushEvent.m_altRequiredKnownItems = new List<ItemDrop>();
			ambushEvent.m_altRequiredNotKnownItems = new List<ItemDrop>();
			ambushEvent.m_altNotRequiredPlayerKeys = new List<string>();
			ambushEvent.m_random = true;
			ambushEvent.m_enabled = true;
			ambushEvent.m_devDisabled = false;
			ambushEvent.m_pauseIfNoPlayerInArea = false;
			ambushEvent.m_name = "Ambush_" + eventname;
			ambushEvent.m_startMessage = "$tag_ambush_start_bal";
			ambushEvent.m_endMessage = "";
			ambushEvent.m_biome = biome;
			// Row 1 starts from baseEvent's row 0, then overrides its biome, area, altitude,
			// level, group and chance settings.
			SpawnSystem.SpawnData firstMonsterSpawn = nativeSpawn.Clone();
			firstMonsterSpawn.m_name = ambushEvent.m_name + " - " + monsterName1;
			firstMonsterSpawn.m_prefab = firstMonsterPrefab;
			firstMonsterSpawn.m_maxSpawned = 2;
			firstMonsterSpawn.m_biome = biome;
			firstMonsterSpawn.m_biomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
			firstMonsterSpawn.m_maxLevel = 3;
			firstMonsterSpawn.m_groupSizeMax = 1;
			firstMonsterSpawn.m_groupSizeMin = 1;
			firstMonsterSpawn.m_spawnChance = 75f;
			firstMonsterSpawn.m_minAltitude = 1f;
			firstMonsterSpawn.m_maxAltitude = 10000f;
			firstMonsterSpawn.m_huntPlayer = true;
			SpawnSystemCompatibility.SetRequiredPersistentEvent(firstMonsterSpawn, null);
			// Row 2 copies row 1, keeping its biome, altitude and chance of 75, and changes only
			// the prefab, name, cap and max level. When both names are the same, as with Fox_bal,
			// the event gets two rows for one prefab, with max levels 3 and 2.
			SpawnSystem.SpawnData secondMonsterSpawn = firstMonsterSpawn.Clone();
			secondMonsterSpawn.m_prefab = secondMonsterPrefab;
			secondMonsterSpawn.m_name = ambushEvent.m_name + " - " + monsterName2;
			secondMonsterSpawn.m_maxSpawned = 2;
			secondMonsterSpawn.m_maxLevel = 2;
			ambushEvent.m_spawn = new List<SpawnSystem.SpawnData> { firstMonsterSpawn, secondMonsterSpawn };
			return ambushEvent;
		}

		/// <summary>
		/// Appends up to 21 ambush events and 9 further events, and does nothing if there is no
		/// "surtlings" event. Every addition goes through AddEventIfMissing, so a repeat call adds
		/// nothing for names that are already present.
		/// </summary>
		public void AddNewEvents(List<RandomEvent> randomEvents, List<UnityEngine.GameObject> allPrefabs)
		{
			SetPrefabList(allPrefabs);
			RandomEvent surtlingsEvent = FindEvent(randomEvents, "surtlings");
			if (surtlingsEvent == null)
			{
				return;
			}
			// Unlike SetFallbackTemplateIfUnset, this overwrites the template unconditionally with
			// surtlings row 0. Each builder below adds spawns only when the template is non-null.
			fallbackTemplate = GetNativeSpawn(surtlingsEvent, 0);
			RandomEvent forestTrollsEvent = FindEvent(randomEvents, "foresttrolls");
			// Built before anything is added to the list. NewForestTrolls reads baseEvent fields,
			// so it is skipped when the "foresttrolls" event is missing.
			List<RandomEvent> nightEvents = new List<RandomEvent>
			{
				DarkNightEvent(surtlingsEvent),
				GhostNightEvent(surtlingsEvent),
				BloodMoonEvent(surtlingsEvent),
				FeedingTimeEvent(surtlingsEvent),
				BlackMassEvent(surtlingsEvent),
				(forestTrollsEvent != null) ? NewForestTrolls(forestTrollsEvent) : null,
				DvergerRevangeEvent(surtlingsEvent),
				SeekerHuntEvent(surtlingsEvent),
				DeathBreedingSeasonEvent(surtlingsEvent)
			};
			// A null wolves event makes every AddAmbushEvent call return null, which
			// AddEventIfMissing ignores.
			RandomEvent wolvesEvent = FindEvent(randomEvents, "wolves");
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "NeckHunt", Heightmap.Biome.Meadows, "Neck", "NeckBrute_bal", ""));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "GreylingHunt", Heightmap.Biome.Meadows, "Greyling", "GreylingElite_bal", ""));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "GreydwarfHunt1", Heightmap.Biome.BlackForest, "Greydwarf", "Greydwarf_Elite", "defeated_eikthyr"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "GreydwarfHunt2", Heightmap.Biome.BlackForest, "Greydwarf_Shaman", "Greydwarf_Moss_bal", "defeated_eikthyr"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "GreydwarfHunt3", Heightmap.Biome.BlackForest, "Greydwarf_Elite", "Greydwarf_Crusher_bal", "defeated_gdking"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "SkeletonHunt", Heightmap.Biome.BlackForest, "Skeleton", "Skeleton_Poison", "defeated_gdking"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "SkeletonHunt2", Heightmap.Biome.Swamp, "Skeleton_Poison", "goblin_skeleton_bal", "defeated_bonemass"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "LeechHunt", Heightmap.Biome.Swamp, "Leech", "LeechPrimal_bal", "defeated_gdking"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "GhostHunt", Heightmap.Biome.Swamp, "Ghost", "Wraith", "defeated_bonemass"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "DraugrHunt", Heightmap.Biome.Swamp, "Draugr", "Draugr_Elite", "defeated_gdking"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "FenringHunt", Heightmap.Biome.Mountain, "Fenring", "Fenring_Cultist", "defeated_bonemass"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "FoxHunt", Heightmap.Biome.Plains, "Fox_bal", "Fox_bal", "defeated_bonemass"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "HabrokHunt", Heightmap.Biome.Plains, "Habrok_bal", "Habrok_bal", "defeated_bonemass"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "GoblinHunt1", Heightmap.Biome.Plains, "Goblin", "GoblinShaman", "defeated_dragon"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "GoblinHunt2", Heightmap.Biome.Plains, "Goblin", "GoblinBrute", "defeated_dragon"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "SeekerHunt1", Heightmap.Biome.Mistlands, "SeekerBrood", "Seeker", "defeated_dragon"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "SeekerHunt2", Heightmap.Biome.Mistlands, "Seeker", "SeekerBrute", "defeated_dragon"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "CharredHunt1", Heightmap.Biome.AshLands, "Charred_Twitcher", "Charred_Mage", "defeated_queen"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "CharredHunt2", Heightmap.Biome.AshLands, "Charred_Archer", "Charred_Melee", "defeated_queen"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "FaderHunt1", Heightmap.Biome.AshLands, "Charred_Twitcher_Summoned", "Charred_Archer_Fader", "defeated_queen"));
			AddEventIfMissing(randomEvents, AddAmbushEvent(allPrefabs, wolvesEvent, "FaderHunt2", Heightmap.Biome.AshLands, "Charred_Twitcher_Summoned", "Charred_Melee_Fader", "defeated_queen"));
			// Night events are appended after the ambush events, in the order the list was built;
			// null entries are dropped.
			for (int i = 0; i < nightEvents.Count; i++)
			{
				AddEventIfMissing(randomEvents, nightEvents[i]);
			}
		}

		/// <summary>
		/// Ignores null and unnamed candidates. An existing event with the same ordinal name blocks
		/// the add, so a name is never appended twice.
		/// </summary>
		private static void AddEventIfMissing(List<RandomEvent> events, RandomEvent candidate)
		{
			if (events != null && candidate != null && !string.IsNullOrEmpty(candidate.m_name))
			{
				for (int i = 0; i < events.Count; i++)
				{
					RandomEvent randomEvent = events[i];
					if (randomEvent != null && string.Equals(randomEvent.m_name, candidate.m_name, StringComparison.Ordinal))
					{
						return;
					}
				}
				events.Add(candidate);
			}
		}

		/// <summary>
		/// Each builder like this one sets fixed required keys, creates spawns only when
		/// fallbackTemplate is set, then calls CreateEvent on a clone of baseEvent. A spawn whose
		/// prefab is missing comes back null and CreateEvent drops it, so an event can end up with
		/// fewer rows or none.
		/// </summary>
		private RandomEvent DarkNightEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: DarkNight");
			List<string> requiredGlobalKeys = new List<string> { "defeated_gdking" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> spawns = new List<SpawnSystem.SpawnData>();
			if (fallbackTemplate != null)
			{
				spawns.Add(EventCreateMonster(baseEvent, "DarkNight", "DarkBat_bal", 99, 10, 4));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains, requiredGlobalKeys, notRequiredGlobalKeys, spawns, "DarkNight", "The Darkest Night starts", "The Dark night passes", "CombatEventL2", "Darklands_dark");
		}

		private RandomEvent GhostNightEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: GhostNight");
			List<string> requiredGlobalKeys = new List<string> { "defeated_gdking" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> spawns = new List<SpawnSystem.SpawnData>();
			if (fallbackTemplate != null)
			{
				spawns.Add(EventCreateMonster(baseEvent, "GhostNight", "Ghost", 75, 3, 3));
				spawns.Add(EventCreateMonster(baseEvent, "GhostNight", "Wraith", 22, 1, 1));
				spawns.Add(EventCreateMonster(baseEvent, "GhostNight", "LostSoul_bal", 33, 1, 3));
			}
			// The event is named GhostNightEvent while its rows are named with the
			// event_GhostNight_ prefix.
			return CreateEvent(baseEvent, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands, requiredGlobalKeys, notRequiredGlobalKeys, spawns, "GhostNightEvent", "The Spirits awaken", "The Spirits rest again", "CombatEventL1", "Crypt");
		}

		private RandomEvent FeedingTimeEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: FeedingTime");
			List<string> requiredGlobalKeys = new List<string> { "defeated_bonemass" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> spawns = new List<SpawnSystem.SpawnData>();
			if (fallbackTemplate != null)
			{
				spawns.Add(EventCreateMonster(baseEvent, "FeedingTime", "Serpentling_bal", 75, 4, 3));
				spawns.Add(EventCreateMonster(baseEvent, "FeedingTime", "Serpent", 25, 2, 3));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Ocean, requiredGlobalKeys, notRequiredGlobalKeys, spawns, "FeedingTime", "The Serpent Feeding Season started", "The feeding season ended", "CombatEventL3", "Misty");
		}

		private RandomEvent BloodMoonEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: BloodMoon");
			List<string> requiredGlobalKeys = new List<string> { "defeated_bonemass", "killedFenring" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> spawns = new List<SpawnSystem.SpawnData>();
			if (fallbackTemplate != null)
			{
				spawns.Add(EventCreateMonster(baseEvent, "BloodMoon", "Bat", 44, 6, 5));
				spawns.Add(EventCreateMonster(baseEvent, "BloodMoon", "Ulv", 77, 4, 3));
				spawns.Add(EventCreateMonster(baseEvent, "BloodMoon", "Fenring", 66, 2, 2));
				spawns.Add(EventCreateMonster(baseEvent, "BloodMoon", "Fenring_Cultist", 33, 1, 2));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth | Heightmap.Biome.Ocean | Heightmap.Biome.Mistlands, requiredGlobalKeys, notRequiredGlobalKeys, spawns, "BloodMoon", "The Blood Moon rises", "The Blood Moon fades away", "CombatEventL4", "Darklands_dark");
		}

		private RandomEvent BlackMassEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: BlackMass");
			List<string> requiredGlobalKeys = new List<string> { "defeated_goblinking" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> spawns = new List<SpawnSystem.SpawnData>();
			if (fallbackTemplate != null)
			{
				spawns.Add(EventCreateMonster(baseEvent, "BlackMass", "BlobTar", 75, 4, 3));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.Mistlands, requiredGlobalKeys, notRequiredGlobalKeys, spawns, "BlackMass", "Black Mass starts", "Black Mass ends", "CombatEventL4", "Ashlands_ashrain");
		}

		/// <summary>
		/// Music and environment come from baseEvent's current values instead of fixed strings.
		/// </summary>
		private RandomEvent NewForestTrolls(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: NewForestTrolls");
			List<string> requiredGlobalKeys = new List<string> { "defeated_gdking", "KilledTroll" };
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> spawns = new List<SpawnSystem.SpawnData>();
			if (fallbackTemplate != null)
			{
				spawns.Add(EventCreateMonster(baseEvent, "NewForestTrolls", "TrollOutcast_bal", 66, 1, 2));
				spawns.Add(EventCreateMonster(baseEvent, "NewForestTrolls", "TrollBrute_bal", 22, 1, 1));
			}
			return CreateEvent(baseEvent, Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest, requiredGlobalKeys, notRequiredGlobalKeys, spawns, "NewForestTrolls", "Rush of Forest Trolls starts", "Rush of Forest Trolls ends", baseEvent.m_forceMusic, baseEvent.m_forceEnvironment);
		}

		private RandomEvent DvergerRevangeEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: DvergerRevange");
			List<string> requiredGlobalKeys = new List<string> { "defeated_goblinking", "killedDverger" };
			List<string> notRequiredGlobalKeys = new List<string> { "defeated_queen" };
			List<SpawnSystem.SpawnData> spawns = new List<SpawnSystem.SpawnData>();
			if (fallbackTemplate != null)
			{
				spawns.Add(EventCreateMonster(baseEvent, "DvergerRevange", "DvergerMage_event", 75, 2, 3));
				spawns.Add(EventCreateMonster(baseEvent, "DvergerRevange", "DvergerMageFire_event", 75, 1, 2));
				spawns.Add(EventCreateMonster(baseEvent, "DvergerRevange", "DvergerMageIce_event", 75, 1, 2));
				spawns.Add(EventCreateMonster(baseEvent, "DvergerRevange", "DvergerMageSupport_event", 75, 1, 2));
				spawns.Add(EventCreateMonster(baseEvent, "DvergerRevange", "Dverger_event", 50, 2, 2));
			}
			Heightmap.Biome biome = Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth;
			// The final argument gives a duration of 200 instead of the default 100.
			return CreateEvent(baseEvent, biome, requiredGlobalKeys, notRequiredGlobalKeys, spawns, "DvergerRevange", "It's payback time", "Hope you learned the lesson", "CombatEventL3", "Twilight_SnowStorm", 200f);
		}

		/// <summary>
		/// Keys are added after the lists are created; the result is the same as the list
		/// initializers used in the other builders.
		/// </summary>
		private RandomEvent SeekerHuntEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: SeekerHunt");
			List<string> requiredGlobalKeys = new List<string>();
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> spawns = new List<SpawnSystem.SpawnData>();
			Heightmap.Biome biome = Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth;
			requiredGlobalKeys.Add("defeated_goblinking");
			requiredGlobalKeys.Add("killedSeeker");
			notRequiredGlobalKeys.Add("defeated_queen");
			if (fallbackTemplate != null)
			{
				spawns.Add(EventCreateMonster(baseEvent, "SeekerHunt", "SeekerBrood", 75, 10, 3));
				spawns.Add(EventCreateMonster(baseEvent, "SeekerHunt", "Seeker", 50, 2, 2));
				spawns.Add(EventCreateMonster(baseEvent, "SeekerHunt", "SeekerBrute", 25, 1, 1));
			}
			return CreateEvent(baseEvent, biome, requiredGlobalKeys, notRequiredGlobalKeys, spawns, "SeekerHunt", "The Hive hungers", "THe Hive have feasted", "CombatEventL2", "Eikthyr", 200f);
		}

		private RandomEvent DeathBreedingSeasonEvent(RandomEvent baseEvent)
		{
			Launch.LogDiagnostic("Creating event: DeathBreedingSeason");
			List<string> requiredGlobalKeys = new List<string>();
			List<string> notRequiredGlobalKeys = new List<string>();
			List<SpawnSystem.SpawnData> spawns = new List<SpawnSystem.SpawnData>();
			Heightmap.Biome biome = Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest | Heightmap.Biome.AshLands | Heightmap.Biome.Mistlands;
			requiredGlobalKeys.Add("defeated_dragon");
			requiredGlobalKeys.Add("killedInsecto");
			notRequiredGlobalKeys.Add("defeated_queen");
			if (fallbackTemplate != null)
			{
				spawns.Add(EventCreateMonster(baseEvent, "DeathBreedingSeason", "Deathsquito_bal_event", 75, 4, 3));
				spawns.Add(EventCreateMonster(baseEvent, "DeathBreedingSeason", "Tick", 50, 8, 2));
			}
			return CreateEvent(baseEvent, biome, requiredGlobalKeys, notRequiredGlobalKeys, spawns, "DeathBreedingSeason", "Breeding Season starts", "Breeding Season ends", "CombatEventL4", "Clear", 200f);
		}

		/// <summary>
		/// Returns a clone of baseEvent with the given name, messages, conditions, spawns and
		/// timing, or null for a null base. A null music argument keeps the clone's own value, but
		/// env is assigned as given.
		/// </summary>
		private RandomEvent CreateEvent(RandomEvent baseEvent, Heightmap.Biome biome, List<string> keys, List<string> noKeys, List<SpawnSystem.SpawnData> spawns, string name, string start, string stop, string music, string env, float duration = 100f, bool random = true)
		{
			if (baseEvent == null)
			{
				return null;
			}
			RandomEvent newEvent = baseEvent.Clone();
			newEvent.m_name = name;
			newEvent.m_enabled = true;
			newEvent.m_devDisabled = false;
			newEvent.m_startMessage = start;
			newEvent.m_endMessage = stop;
			newEvent.m_forceMusic = music ?? newEvent.m_forceMusic;
			newEvent.m_forceEnvironment = env;
			newEvent.m_requiredGlobalKeys = keys ?? new List<string>();
			newEvent.m_notRequiredGlobalKeys = noKeys ?? new List<string>();
			newEvent.m_altRequiredKnownItems = new List<ItemDrop>();
			newEvent.m_altRequiredPlayerKeysAny = new List<string>();
			newEvent.m_altRequiredPlayerKeysAll = new List<string>();
			newEvent.m_altRequiredNotKnownItems = new List<ItemDrop>();
			newEvent.m_altNotRequiredPlayerKeys = new List<string>();
			// A fresh list holds only the non-null rows passed in, so none of baseEvent's rows are
			// kept.
			newEvent.m_spawn = new List<SpawnSystem.SpawnData>();
			if (spawns != null)
			{
				for (int i = 0; i < spawns.Count; i++)
				{
					if (spawns[i] != null)
					{
						newEvent.m_spawn.Add(spawns[i]);
					}
				}
			}
			newEvent.m_biome = biome;
			newEvent.m_duration = duration;
			newEvent.m_random = random;
			return newEvent;
		}

		/// <summary>
		/// Returns null when the base event is null, when the prefab is missing, or when neither
		/// baseEvent's row 0 nor fallbackTemplate exists. Nearly every selection field is
		/// overridden after cloning, so the template supplies only the fields not set here.
		/// </summary>
		private SpawnSystem.SpawnData EventCreateMonster(RandomEvent baseEvent, string eventName, string name, int chance, int amount, int maxLvl)
		{
			if (baseEvent == null)
			{
				return null;
			}
			UnityEngine.GameObject prefab = FindPrefab(name);
			if (prefab == null)
			{
				return null;
			}
			// GetNativeSpawn warns if baseEvent has no row 0, even though the fallback then covers
			// it.
			SpawnSystem.SpawnData template = GetNativeSpawn(baseEvent, 0) ?? fallbackTemplate;
			if (template == null)
			{
				return null;
			}
			SpawnSystem.SpawnData spawn = template.Clone();
			spawn.m_name = "event_" + eventName + "_" + name;
			spawn.m_prefab = prefab;
			spawn.m_spawnChance = chance;
			spawn.m_maxSpawned = amount;
			spawn.m_groupSizeMax = amount;
			spawn.m_groupSizeMin = 1;
			spawn.m_maxLevel = maxLvl;
			spawn.m_spawnAtDay = true;
			spawn.m_spawnAtNight = true;
			spawn.m_huntPlayer = true;
			spawn.m_canSpawnCloseToPlayer = true;
			spawn.m_maxAltitude = 2000f;
			spawn.m_minAltitude = 0f;
			spawn.m_biome = Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.AshLands | Heightmap.Biome.DeepNorth | Heightmap.Biome.Ocean | Heightmap.Biome.Mistlands;
			spawn.m_biomeArea = Heightmap.BiomeArea.Edge | Heightmap.BiomeArea.Median;
			SpawnSystemCompatibility.SetRequiredPersistentEvent(spawn, null);
			return spawn;
		}

		/// <summary>
		/// Clones captured row templateIndex, so fields not set here, such as the group minimum,
		/// stay as they are in that row. A row with the same spawn name already on the event blocks
		/// the add.
		/// </summary>
		private void AddEventSpawnFromIndex(RandomEvent randomEvent, int templateIndex, string spawnName, string prefabName, int chance, int maxSpawned, int maxLevel, int groupSizeMax)
		{
			SpawnSystem.SpawnData nativeSpawn = GetNativeSpawn(randomEvent, templateIndex);
			if (nativeSpawn != null && !HasSpawn(randomEvent, spawnName))
			{
				UnityEngine.GameObject prefab = FindPrefab(prefabName);
				if (prefab == null)
				{
					Launch.LogWarning("Event spawn skipped because prefab is missing: " + prefabName + " / " + spawnName);
					return;
				}
				SpawnSystem.SpawnData spawn = nativeSpawn.Clone();
				spawn.m_name = spawnName;
				spawn.m_prefab = prefab;
				spawn.m_spawnChance = chance;
				spawn.m_maxSpawned = maxSpawned;
				spawn.m_maxLevel = maxLevel;
				spawn.m_groupSizeMax = groupSizeMax;
				SpawnSystemCompatibility.SetRequiredPersistentEvent(spawn, null);
				randomEvent.m_spawn.Add(spawn);
			}
		}

		/// <summary>
		/// Adds Skeleton_Poison from captured row 1 under the name event_Skeleton_Poison, so a
		/// repeat call is skipped.
		/// </summary>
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
		/// Differs from AddSpawner in that it clones only captured row 0 of this event, with no
		/// fallback template and no defaults, and logs through Launch. It uses the same event_ plus
		/// prefab-name pattern, so either method blocks the other for the same prefab on one event.
		/// </summary>
		private void AddSpawnerEventSpawn(RandomEvent randomEvent, string prefabName, int chance)
		{
			SpawnSystem.SpawnData nativeSpawn = GetNativeSpawn(randomEvent, 0);
			if (nativeSpawn != null)
			{
				string spawnName = "event_" + prefabName;
				if (!HasSpawn(randomEvent, spawnName))
				{
					UnityEngine.GameObject prefab = FindPrefab(prefabName);
					if (prefab == null)
					{
						Launch.LogWarning("Event spawner skipped because prefab is missing: " + prefabName);
						return;
					}
					SpawnSystem.SpawnData spawn = nativeSpawn.Clone();
					spawn.m_name = spawnName;
					spawn.m_prefab = prefab;
					spawn.m_spawnChance = chance;
					spawn.m_maxSpawned = 1;
					spawn.m_levelUpMinCenterDistance = 1E+14f;
					spawn.m_maxLevel = 0;
					spawn.m_groupSizeMax = 1;
					SpawnSystemCompatibility.SetRequiredPersistentEvent(spawn, null);
					randomEvent.m_spawn.Add(spawn);
				}
			}
		}

		/// <summary>
		/// Rebuilds the cache. The first prefab for each name wins, and null or unnamed prefabs are
		/// skipped. Unity's null comparison also rejects destroyed objects.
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
				UnityEngine.GameObject prefab = allPrefabs[i];
				if (!(prefab == null) && !string.IsNullOrEmpty(prefab.name) && !prefabsByName.ContainsKey(prefab.name))
				{
					prefabsByName.Add(prefab.name, prefab);
				}
			}
		}

		/// <summary>
		/// Checks the cache, then RuntimePrefabRegistry.FindExact, and caches a hit so the next
		/// lookup stays in the dictionary. A cached entry that has become null in Unity's sense is
		/// looked up again and replaced.
		/// </summary>
		private UnityEngine.GameObject FindPrefab(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			UnityEngine.GameObject prefab;
			if (prefabsByName.TryGetValue(name, out prefab) && prefab != null)
			{
				return prefab;
			}
			prefab = RuntimePrefabRegistry.FindExact(name);
			if (prefab != null)
			{
				prefabsByName[name] = prefab;
			}
			return prefab;
		}

		/// <summary>
		/// Returns the first event whose name matches exactly under ordinal comparison, or null.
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
				if (randomEvent != null && string.Equals(randomEvent.m_name, name, StringComparison.Ordinal))
				{
					return randomEvent;
				}
			}
			return null;
		}
	}
}
