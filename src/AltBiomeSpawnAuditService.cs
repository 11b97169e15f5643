/*
 * Counts alt-biome spawn changes when verbose diagnostics are on, and writes them as one summary
 * log line. It finds every loaded alt-biome list object and adds up each alt-biome's spawn
 * additions, blocked spawn names and incompatible-biome entries. Types and fields are looked up by
 * name through reflection. A missing type ends the audit with a log line, and a missing field adds
 * nothing to its total. Any exception is caught and logged as a warning.
 */
using System;
using System.Collections;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace SolriTia
{
    /// <summary>
    /// Read-only AltBiome observability. AltBiome applies runtime DTO-to-SpawnData modifications
    /// in its own Harmony pass. MM keeps those as native; Golden Master never mutates AltBiome DTOs.
    /// </summary>
    internal static class AltBiomeSpawnAuditService
    {
        public static void Audit()
        {
            // Returns before any type lookup or object search, so the audit costs nothing when
            // verbose logging is off.
            if (!Launch.IsVerboseDiagnosticsEnabled) return;

            System.Type listType = AccessTools.TypeByName("AltBiomeList");
            System.Type biomeType = AccessTools.TypeByName("AltBiome");
            // Both types must resolve by name; if either is absent, the audit logs once and stops
            // instead of searching for a null type.
            if (listType == null || biomeType == null) { Launch.LogVerbose("AltBiome API not present in this Valheim build."); return; }

            try
            {
                // Unity's FindObjectsOfTypeAll also returns inactive objects and loaded assets,
                // not only active scene instances.
                UnityEngine.Object[] lists = Resources.FindObjectsOfTypeAll(listType);
                // Resolved once on the list type and reused for every list; if the field does not
                // exist, lists are still counted but every other total stays 0.
                FieldInfo altField = AccessTools.Field(listType, "m_altBiomes");
                int altCount = 0, spawnAdditions = 0, spawnBlocks = 0, incompatibleRules = 0;
                int listCount = lists != null ? lists.Length : 0;

                if (lists != null && altField != null)
                {
                    for (int i = 0; i < lists.Length; i++)
                    {
                        IList alts = altField.GetValue(lists[i]) as IList;
                        if (alts == null) continue;
                        altCount += alts.Count;
                        for (int a = 0; a < alts.Count; a++)
                        {
                            object alt = alts[a];
                            if (alt == null) continue;
                            System.Type t = alt.GetType();
                            // Fields are read from each element's runtime type; a field that type
                            // lacks, or a value that is not an IList, yields null and adds 0 to
                            // its total.
                            IList add = ReadList(t, alt, "m_spawn");
                            IList block = ReadList(t, alt, "m_blockSpawnNames");
                            IList incompatible = ReadList(t, alt, "m_incompatibleAltBiomes");
                            spawnAdditions += add != null ? add.Count : 0;
                            spawnBlocks += block != null ? block.Count : 0;
                            incompatibleRules += incompatible != null ? incompatible.Count : 0;
                        }
                    }
                }

                Launch.LogVerbose("AltBiome spawn audit: lists=" + listCount.ToString() +
                    ", alt-biomes=" + altCount.ToString() +
                    ", native-added-spawn-rows=" + spawnAdditions.ToString() +
                    ", native-blocked-spawn-names=" + spawnBlocks.ToString() +
                    ", incompatible-alt-biomes=" + incompatibleRules.ToString() +
                    ". MM leaves this layer native and applies Golden Master only to SpawnSystem.m_spawnLists.");
            }
            catch (Exception ex) { Launch.LogWarning("AltBiome audit failed without mutating game data: " + ex); }
        }

        private static object ReadValue(System.Type type, object instance, string name)
        {
            // These flags find instance fields of any visibility; static fields are not found and
            // return null like a missing field.
            FieldInfo f = type != null ? type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
            return f != null ? f.GetValue(instance) : null;
        }
        private static string ReadString(System.Type type, object instance, string name) { return ReadValue(type, instance, name) as string; }
        private static IList ReadList(System.Type type, object instance, string name) { return ReadValue(type, instance, name) as IList; }
    }
}
