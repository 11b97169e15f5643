/*
 * Takes a snapshot of a ZNetScene's prefab list and later checks the same scene against it,
 * flagging prefabs whose list position, object reference, name, name hash or named-prefab lookup
 * changed. Capture must run first. ValidateAndWrite rejects any other scene instance, and it also
 * fails when no snapshot exists. The snapshots and the captured scene are static state shared by
 * both calls and cleared by Reset. Capture calls Reset, so only one baseline exists at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Diagnostics
{
    /// <summary>
    /// Read-only startup identity baseline for ZNetScene.
    /// Monster Mayhem never reindexes or renames ZNetScene prefabs here.
    /// </summary>
    internal static class PrefabIdentityAuditService
    {
        /// <summary>
        /// Holds one entry per non-null prefab in capture order. SceneIndex keeps the original list
        /// index, so null slots leave gaps instead of shifting the indexes.
        /// </summary>
        private static readonly List<Snapshot> Snapshots = new List<Snapshot>();
        private static ZNetScene CapturedScene;

        internal static int CapturedCount { get { return Snapshots.Count; } }

        internal static void Capture(ZNetScene scene)
        {
            Reset();
            // Reset has already run, so a null scene or prefab list leaves no baseline and a later
            // ValidateAndWrite returns false.
            if (scene == null || scene.m_prefabs == null) return;

            CapturedScene = scene;
            for (int i = 0; i < scene.m_prefabs.Count; i++)
            {
                GameObject prefab = scene.m_prefabs[i];
                if (prefab == null) continue;

                string name = prefab.name ?? string.Empty;
                // The named-prefab map is keyed by this hash of the name. Each snapshot therefore
                // also records whether the key existed at capture and which prefab it pointed to.
                int stableHash = BrivovelHashCompat.StableHash(name);
                GameObject namedPrefab = null;
                bool namedPresent = scene.m_namedPrefabs != null && scene.m_namedPrefabs.TryGetValue(stableHash, out namedPrefab);
                Snapshots.Add(new Snapshot
                {
                    Prefab = prefab,
                    Name = name,
                    StableHash = stableHash,
                    SceneIndex = i,
                    NamedMappingPresent = namedPresent,
                    NamedMappingPrefab = namedPrefab
                });
            }

            if (IsVerbose()) Launch.LogVerbose("PrefabIdentityAudit captured " + Snapshots.Count + " ZNetScene prefab identities.");
        }

        internal static bool ValidateAndWrite(ZNetScene scene)
        {
            // The object casts force a plain reference comparison rather than Unity's overloaded
            // equality, so only the exact captured scene instance passes.
            if (scene == null || scene.m_prefabs == null || (object)scene != (object)CapturedScene) return false;

            if (Snapshots.Count == 0)
            {
                Launch.LogWarning("PrefabIdentityAudit unavailable: no ZNetScene startup baseline. Enable diagnostics BEFORE loading the world, then reload.");
                return false;
            }

            int moved = 0, renamed = 0, idChanged = 0, missing = 0, namedMismatch = 0;
            var lines = new List<string>();
            lines.Add("CapturedIndex\tFinalIndex\tCapturedName\tFinalName\tCapturedPrefabId\tFinalPrefabId\tObjectReferenceSame\tNamedPrefabMappingSame\tStatus");

            for (int i = 0; i < Snapshots.Count; i++)
            {
                Snapshot before = Snapshots[i];
                if (before == null || before.Prefab == null) continue;

                // A destroyed prefab compares equal to null and is skipped by the check above, so
                // it is not counted as missing. IndexOf gives -1 for a live prefab that is no
                // longer in the list.
                int finalIndex = scene.m_prefabs.IndexOf(before.Prefab);
                string finalName = before.Prefab.name ?? string.Empty;
                int finalHash = BrivovelHashCompat.StableHash(finalName);
                bool objectSame = before.SceneIndex >= 0 && before.SceneIndex < scene.m_prefabs.Count && ReferenceEquals(scene.m_prefabs[before.SceneIndex], before.Prefab);
                bool nameSame = string.Equals(before.Name, finalName, StringComparison.Ordinal);
                bool idSame = before.StableHash == finalHash;
                GameObject finalNamed = null;
                bool finalNamedPresent = scene.m_namedPrefabs != null && scene.m_namedPrefabs.TryGetValue(before.StableHash, out finalNamed);
                // The lookup uses the captured hash, not the final one. The map counts as
                // unchanged when that key is absent both times, or when it is present both times
                // and points at the same object.
                bool namedSame = (before.NamedMappingPresent == finalNamedPresent) && (!before.NamedMappingPresent || ReferenceEquals(before.NamedMappingPrefab, finalNamed));

                var status = new List<string>();
                // A missing prefab is not also counted as moved. Rename, hash and map changes are
                // counted independently, so one row can show, for example,
                // NAME_CHANGED|PREFAB_ID_CHANGED.
                if (finalIndex < 0) { missing++; status.Add("MISSING"); }
                else if (finalIndex != before.SceneIndex || !objectSame) { moved++; status.Add("INDEX_OR_REFERENCE_CHANGED"); }
                if (!nameSame) { renamed++; status.Add("NAME_CHANGED"); }
                if (!idSame) { idChanged++; status.Add("PREFAB_ID_CHANGED"); }
                if (!namedSame) { namedMismatch++; status.Add("NAMED_PREFAB_MAP_CHANGED"); }
                if (status.Count == 0) status.Add("OK");

                lines.Add(before.SceneIndex + "\t" + finalIndex + "\t" + Safe(before.Name) + "\t" + Safe(finalName) + "\t" +
                          before.StableHash + "\t" + finalHash + "\t" + objectSame + "\t" + namedSame + "\t" + string.Join("|", status.ToArray()));
            }

            // The file is written only when the DiagnosticsEnabled setting exists and is on. Write
            // failures become warnings and do not change the return value.
            if (SolriTia.Config.MonsterMayhemConfig.DiagnosticsEnabled != null &&
                SolriTia.Config.MonsterMayhemConfig.DiagnosticsEnabled.Value)
            {
                try
                {
                    DiagnosticReportPaths.EnsureDirectory();
                    File.WriteAllLines(DiagnosticReportPaths.GetPath("MM_PrefabIdentity.tsv"), lines.ToArray());
                }
                catch (Exception ex)
                {
                    Launch.LogWarning("PrefabIdentityAudit could not write report: " + ex.Message);
                }
            }

            // Returns true only when all five counters are zero. The summary goes to the
            // diagnostic log on success and to the error log otherwise.
            bool stable = moved == 0 && renamed == 0 && idChanged == 0 && missing == 0 && namedMismatch == 0;
            string summary = "PrefabIdentityAudit: captured=" + Snapshots.Count +
                             ", moved/reference-changed=" + moved +
                             ", renamed=" + renamed +
                             ", prefab-id-changed=" + idChanged +
                             ", missing=" + missing +
                             ", named-map-mismatch=" + namedMismatch + ".";
            if (stable) Launch.LogDiagnostic(summary);
            else Launch.LogError(summary + " Monster Mayhem must never rename/reindex existing prefabs.");
            return stable;
        }

        internal static void Reset()
        {
            Snapshots.Clear();
            CapturedScene = null;
        }

        private static bool IsVerbose()
        {
            return Launch.IsVerboseDiagnosticsEnabled;
        }

        private static string Safe(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            return value.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }

        private sealed class Snapshot
        {
            public GameObject Prefab;
            public string Name;
            public int StableHash;
            public int SceneIndex;
            public bool NamedMappingPresent;
            public GameObject NamedMappingPrefab;
        }
    }
}
