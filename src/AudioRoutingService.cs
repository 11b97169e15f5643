/*
 * Binds this mod's loaded prefabs' AudioSources to the audio manager's master mixer group and
 * writes a text report that counts those sources. AudioMan is obtained in one of two ways: it is
 * passed into OnAudioManagerReady, or it is looked up by OnSceneReady if none is held yet. Either
 * path then runs a binding pass over every prefab list of Launch.modResourceLoader, visiting each
 * prefab once. The cached manager and the once-only warning flag are shared static state until
 * Reset clears them. TryWriteDiagnosticReport reads the same prefab lists and only inspects
 * AudioSource fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SolriTia.Diagnostics;
using UnityEngine;
using UnityEngine.Audio;

namespace SolriTia
{
    /// <summary>
    /// Explicit/lazy prefab audio-mixer binding and metadata-only AudioSource reporting.
    /// It does not synthesize missing clips and never decodes audio data.
    /// </summary>
    internal static class AudioRoutingService
    {
        private static AudioMan _audioManager;
        /// <summary>
        /// Limits prefab binding failures to one warning between Reset calls, however many prefabs
        /// throw.
        /// </summary>
        private static bool _warningLogged;

        internal const string ReportName = "MM_AudioRoutingSummary.txt";

        internal static void Reset()
        {
            _audioManager = null;
            _warningLogged = false;
        }

        internal static void OnAudioManagerReady(AudioMan manager)
        {
            if (manager == null) return;
            _audioManager = manager;
            TryBindAvailable();
        }

        internal static void OnSceneReady()
        {
            // A lazy scene lookup runs only when no manager was handed in earlier, so an
            // explicitly supplied manager is never replaced here.
            if (_audioManager == null)
                _audioManager = UnityEngine.Object.FindAnyObjectByType<AudioMan>();
            TryBindAvailable();
        }

        private static AudioMixerGroup GetFallbackMixer()
        {
            // The master mixer's own output group is the routing target; the result is null when
            // either the manager or its master mixer is absent, and callers treat that as "skip
            // binding".
            return _audioManager != null && _audioManager.m_masterMixer != null
                ? _audioManager.m_masterMixer.outputAudioMixerGroup
                : null;
        }

        private static void ForEachPrefab(Action<GameObject> action)
        {
            ModResourceLoader loader = Launch.modResourceLoader;
            if (loader == null || action == null) return;
            // A prefab placed in more than one list is handled once: the shared set lets only its
            // first appearance through, in the list order below.
            HashSet<GameObject> visited = new HashSet<GameObject>();
            Visit(loader.itemPrefabs, visited, action);
            Visit(loader.buildPrefabs, visited, action);
            Visit(loader.monsterPrefabs, visited, action);
            Visit(loader.vfxPrefabs, visited, action);
            Visit(loader.vegetationPrefabs, visited, action);
            Visit(loader.plantPrefabs, visited, action);
            Visit(loader.clutterPrefabs, visited, action);
            Visit(loader.locationPrefabs, visited, action);
            Visit(loader.roomPrefabs, visited, action);
        }

        private static void Visit(IEnumerable<GameObject> prefabs, HashSet<GameObject> visited, Action<GameObject> action)
        {
            if (prefabs == null) return;
            foreach (GameObject prefab in prefabs)
                if (prefab != null && visited.Add(prefab)) action(prefab);
        }

        private static void TryBindAvailable()
        {
            AudioMixerGroup group = GetFallbackMixer();
            // Without a target group nothing is changed, so binding simply retries on the next
            // manager or scene notification.
            if (group == null) return;
            int bound = 0;
            ForEachPrefab(prefab =>
            {
                try
                {
                    // Passing true includes AudioSources on inactive children, which would
                    // otherwise be skipped.
                    AudioSource[] sources = prefab.GetComponentsInChildren<AudioSource>(true);
                    for (int i = 0; i < sources.Length; i++)
                    {
                        AudioSource source = sources[i];
                        // Sources that already have a group keep it, so repeated passes only touch
                        // still-unassigned sources; e.g. three prefabs with two unassigned sources
                        // each give bound = 6 on the first pass and 0 on the next.
                        if (source == null || source.outputAudioMixerGroup != null) continue;
                        source.outputAudioMixerGroup = group;
                        bound++;
                    }
                }
                catch (Exception ex)
                {
                    // The try wraps one prefab, so a throwing prefab is skipped and the remaining
                    // prefabs are still bound.
                    if (!_warningLogged)
                    {
                        _warningLogged = true;
                        Launch.LogWarning("[Audio Routing] Prefab mixer binding failed (first occurrence): " + ex);
                    }
                }
            });
            if (bound > 0)
                Launch.LogDiagnostic("[Audio Routing] Bound " + bound + " previously unassigned MM AudioSource mixer(s).");
        }

        internal static bool TryWriteDiagnosticReport(string reason, out string summary)
        {
            // This value is what callers receive if an exception occurs before the summary is
            // built; a failure while writing the file leaves the filled-in summary but returns
            // false.
            summary = "audio=not-checked";
            try
            {
                // Every counted source is either mixer-assigned or unassigned, so sources =
                // mixerAssigned + unassigned. missingClips overlaps both.
                int prefabs = 0, sources = 0, mixerAssigned = 0, unassigned = 0, missingClips = 0;
                ForEachPrefab(prefab =>
                {
                    prefabs++;
                    AudioSource[] found = prefab.GetComponentsInChildren<AudioSource>(true);
                    for (int i = 0; i < found.Length; i++)
                    {
                        AudioSource source = found[i];
                        if (source == null) continue;
                        sources++;
                        // Example: sources A (group set, clip set) and B (no group, no clip) give
                        // sources=2, mixerAssigned=1, unassigned=1, sourcesWithoutDirectClip=1.
                        if (source.outputAudioMixerGroup == null) unassigned++; else mixerAssigned++;
                        if (source.clip == null) missingClips++;
                    }
                });

                // "ready" needs the master mixer group, not merely an AudioMan instance, because
                // binding can only happen with that group.
                bool mixerReady = GetFallbackMixer() != null;
                bool bundleLoaded = Launch.modResourceLoader != null && Launch.modResourceLoader.assetBundle != null;
                summary = "audioManager=" + (mixerReady ? "ready" : "not-present") +
                    " bundle=" + (bundleLoaded ? "loaded" : "not-loaded") +
                    " prefabs=" + prefabs + " sources=" + sources +
                    " mixerAssigned=" + mixerAssigned + " unassigned=" + unassigned +
                    " sourcesWithoutDirectClip=" + missingClips;

                // The directory is ensured before writing, since File.WriteAllLines does not
                // create missing folders.
                DiagnosticReportPaths.EnsureDirectory();
                File.WriteAllLines(DiagnosticReportPaths.GetPath(ReportName), new[]
                {
                    "Schema=1",
                    "PluginVersion=" + Launch.PluginVersion,
                    "Reason=" + (reason ?? "mm_diag"),
                    "ReadOnly=True",
                    "DedicatedSafe=True",
                    "StreamingBundleStreamKeptBy=ModResourceLoader",
                    "Summary=" + summary,
                    "Note=Null clip does not imply failure; AudioSource can be assigned at runtime",
                    "Note=An unassigned mixer group is only a warning if AudioMan exists and MM prefab routing was expected"
                });
                return true;
            }
            catch (Exception ex)
            {
                Launch.LogWarning("[Audio Routing] Diagnostic failed: " + ex.GetType().Name + ": " + ex.Message);
                return false;
            }
        }
    }
}
