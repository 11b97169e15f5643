/*
 * Logs, when verbose diagnostics are on, the PersistentEventSystem objects found in memory. For
 * each system it records every possible event's settings and object spawn groups, plus a count of
 * active events. It then logs a map from event name to the spawn rows gated on that event. Event
 * fields are read by name through reflection; a missing field or an unexpected type reads as null,
 * 0, 0f or false instead of throwing. Any exception during the audit is caught and logged as a
 * warning. IsAvailable lets callers test for the type without running the audit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace SolriTia
{
    /// <summary>
    /// Read-only PersistentEventSystem diagnostics. This intentionally does not implement or alter
    /// legacy RandomEvent behavior.
    /// </summary>
    internal static class PersistentEventAuditService
    {
        /// <summary>
        /// Looks up the type by name on every read; the result is not cached.
        /// </summary>
        public static bool IsAvailable { get { return AccessTools.TypeByName("PersistentEventSystem") != null; } }

        public static void Audit(IList<SpawnSystemList> spawnLists)
        {
            // Returns before any type lookup or object search when verbose logging is off.
            if (!Launch.IsVerboseDiagnosticsEnabled) return;
            System.Type type = AccessTools.TypeByName("PersistentEventSystem");
            if (type == null) { Launch.LogVerbose("PersistentEventSystem API not present in this Valheim build."); return; }

            try
            {
                UnityEngine.Object[] systems = Resources.FindObjectsOfTypeAll(type);
                int systemCount = systems != null ? systems.Length : 0;
                int eventCount = 0, activeCount = 0;
                // Resolved once on the system type and reused for every system found; a null field
                // leaves that count at 0.
                FieldInfo eventsField = AccessTools.Field(type, "m_possibleEvents");
                FieldInfo activeField = AccessTools.Field(type, "m_activePersistentEvents");

                if (systems != null)
                {
                    for (int i = 0; i < systems.Length; i++)
                    {
                        object system = systems[i];
                        IList events = eventsField != null ? eventsField.GetValue(system) as IList : null;
                        // Active events are only counted, so any ICollection is accepted. Possible
                        // events need IList because they are read by index.
                        ICollection active = activeField != null ? activeField.GetValue(system) as ICollection : null;
                        if (events != null)
                        {
                            eventCount += events.Count;
                            // The index passed is the position within this system's own list, so
                            // it restarts at 0 for each system.
                            for (int e = 0; e < events.Count; e++) LogPersistentEvent(events[e], e);
                        }
                        if (active != null) activeCount += active.Count;
                    }
                }

                // Built from the spawn lists passed in, regardless of whether any system object
                // was found.
                Dictionary<string, List<string>> gates = CollectPersistentEventSpawnGates(spawnLists);
                foreach (KeyValuePair<string, List<string>> kvp in gates)
                    Launch.LogVerbose("Persistent event spawn gate: event='" + kvp.Key + "' -> " + string.Join(", ", kvp.Value.ToArray()) + ".");

                Launch.LogVerbose("PersistentEventSystem audit: systems=" + systemCount.ToString() +
                    ", possible-events=" + eventCount.ToString() +
                    ", active-events=" + activeCount.ToString() +
                    ", spawn-gates=" + gates.Count.ToString() +
                    ". Legacy RandomEvent edits remain isolated.");
            }
            catch (Exception ex) { Launch.LogWarning("Persistent event audit failed without mutating game state: " + ex); }
        }

        private static void LogPersistentEvent(object evt, int index)
        {
            // Null entries in the event list are skipped without a log line.
            if (evt == null) return;
            System.Type t = evt.GetType();
            string name = ReadString(t, evt, "internalName") ?? "<unnamed>";
            // ReadFloat also accepts int fields, so either field shape yields a number.
            float minRadius = ReadFloat(t, evt, "minRadius");
            float maxRadius = ReadFloat(t, evt, "maxRadius");
            int maxConcurrent = ReadInt(t, evt, "maxConcurrent");
            // When hasDuration is false or unreadable, the log shows the word persistent instead
            // of the min..max range.
            bool hasDuration = ReadBool(t, evt, "hasDuration");
            float minDuration = ReadFloat(t, evt, "minDurationInSeconds");
            float maxDuration = ReadFloat(t, evt, "maxDurationInSeconds");
            string location = ReadObjectName(t, evt, "locationToSpawn");
            string environment = ReadString(t, evt, "environmentOverride");
            IList objects = ReadList(t, evt, "objectsToSpawn");
            IList biomes = ReadList(t, evt, "biomes");

            Launch.LogVerbose("PersistentEvent[" + index.ToString() + "] name='" + name + "' radius=" + minRadius.ToString() + ".." + maxRadius.ToString() +
                ", maxConcurrent=" + maxConcurrent.ToString() + ", duration=" + (hasDuration ? minDuration.ToString() + ".." + maxDuration.ToString() : "persistent") +
                ", location='" + (location ?? "<none>") + "', environment='" + (environment ?? "<none>") + "', biomeEntries=" + (biomes != null ? biomes.Count : 0).ToString() +
                ", objectSpawnGroups=" + (objects != null ? objects.Count : 0).ToString() + ".");

            // Events without a readable object group list get only the summary line above.
            if (objects == null) return;
            for (int i = 0; i < objects.Count; i++)
            {
                object group = objects[i];
                if (group == null) continue;
                System.Type gt = group.GetType();
                string groupName = ReadString(gt, group, "name") ?? "<unnamed>";
                int minCount = ReadInt(gt, group, "minCount");
                int maxCount = ReadInt(gt, group, "maxCount");
                bool important = ReadBool(gt, group, "important");
                bool randomRotation = ReadBool(gt, group, "randomRotation");
                bool waterSpawning = ReadBool(gt, group, "waterSpawning");
                float minOther = ReadFloat(gt, group, "minDistanceFromOtherEventObjects");
                float maxCenter = ReadFloat(gt, group, "maxDistanceFromEventCenter");
                IList prefabs = ReadList(gt, group, "prefabs");
                List<string> names = new List<string>();
                if (prefabs != null)
                    for (int p = 0; p < prefabs.Count; p++)
                    {
                        // Non-Unity entries and null or destroyed objects are left out of the name
                        // list rather than printed.
                        UnityEngine.Object u = prefabs[p] as UnityEngine.Object;
                        if (u != null) names.Add(u.name);
                    }
                Launch.LogVerbose("  PersistentObjectGroup '" + groupName + "' count=" + minCount.ToString() + ".." + maxCount.ToString() +
                    ", important=" + important.ToString() + ", randomRotation=" + randomRotation.ToString() +
                    ", water=" + waterSpawning.ToString() + ", minOther=" + minOther.ToString() + ", maxCenter=" + maxCenter.ToString() +
                    ", prefabs=[" + string.Join(", ", names.ToArray()) + "].");
            }
        }

        private static Dictionary<string, List<string>> CollectPersistentEventSpawnGates(IList<SpawnSystemList> lists)
        {
            // Ordinal keys, so event names that differ only in case get separate entries.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>(StringComparer.Ordinal);
            if (lists == null) return result;
            for (int li = 0; li < lists.Count; li++)
            {
                SpawnSystemList list = lists[li];
                if (list == null || list.m_spawners == null) continue;
                for (int si = 0; si < list.m_spawners.Count; si++)
                {
                    SpawnSystem.SpawnData spawn = list.m_spawners[si];
                    if (spawn == null) continue;
                    string eventName = SpawnSystemCompatibility.GetRequiredPersistentEvent(spawn);
                    if (string.IsNullOrEmpty(eventName)) continue;
                    // Rows without a prefab are listed as <null> rather than skipped.
                    string prefab = spawn.m_prefab != null ? SpawnEntry.NormalizePrefabName(spawn.m_prefab.name) : "<null>";
                    List<string> rows;
                    // Creates the list the first time an event appears, and later rows append to
                    // it. For example, two rows gated on event E give one key E with two entries.
                    if (!result.TryGetValue(eventName, out rows)) { rows = new List<string>(); result.Add(eventName, rows); }
                    rows.Add(prefab + " [" + (spawn.m_name ?? "<unnamed>") + "]");
                }
            }
            return result;
        }

        /// <summary>
        /// Finds instance fields of any visibility on the given type; static fields are not found.
        /// </summary>
        private static FieldInfo GetField(System.Type type, string name) { return type != null ? type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null; }
        private static string ReadString(System.Type type, object instance, string name) { FieldInfo f = GetField(type, name); return f != null ? f.GetValue(instance) as string : null; }
        /// <summary>
        /// Only a boxed int is accepted; other numeric types such as short or long read as 0.
        /// </summary>
        private static int ReadInt(System.Type type, object instance, string name) { FieldInfo f = GetField(type, name); if (f == null) return 0; object v = f.GetValue(instance); return v is int ? (int)v : 0; }
        /// <summary>
        /// Float values are returned directly and int values are widened; any other type, including
        /// double, reads as 0f.
        /// </summary>
        private static float ReadFloat(System.Type type, object instance, string name) { FieldInfo f = GetField(type, name); if (f == null) return 0f; object v = f.GetValue(instance); if (v is float) return (float)v; if (v is int) return (int)v; return 0f; }
        /// <summary>
        /// A missing field, a null value or a non-bool value all read as false.
        /// </summary>
        private static bool ReadBool(System.Type type, object instance, string name) { FieldInfo f = GetField(type, name); if (f == null) return false; object v = f.GetValue(instance); return v is bool && (bool)v; }
        private static IList ReadList(System.Type type, object instance, string name) { FieldInfo f = GetField(type, name); return f != null ? f.GetValue(instance) as IList : null; }
        private static string ReadObjectName(System.Type type, object instance, string name) { FieldInfo f = GetField(type, name); if (f == null) return null; UnityEngine.Object u = f.GetValue(instance) as UnityEngine.Object; return u != null ? u.name : null; }
    }
}
