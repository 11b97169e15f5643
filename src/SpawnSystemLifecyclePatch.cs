/*
 * Runs the spawn-list processing once, after both a SpawnSystem with spawn lists has woken and
 * ZNetScene has reported its prefabs ready, in whichever order those happen. If Awake comes first,
 * the instance is parked and NotifyZNetSceneReady processes it later. If the scene is already
 * ready, Awake processes it at once. _processing blocks re-entry during a pass, and _processed
 * blocks any later pass until Reset.
 */
using HarmonyLib;
using UnityEngine;
using SolriTia.Config;
using SolriTia.Diagnostics;

namespace SolriTia
{
    [HarmonyPatch]
    public static class SpawnSystemLifecyclePatch
    {
        private static bool _processed;
        private static bool _processing;

        internal static bool Processed => _processed;
        internal static bool Processing => _processing;
        internal static bool SceneReady => _znetSceneReady;
        internal static bool HasPendingSpawnSystem => _pendingSpawnSystem != null;

        private static bool _znetSceneReady;
        private static SpawnSystem _pendingSpawnSystem;

        /// <summary>
        /// Clears every flag and the parked instance, so the next Awake/scene-ready pair can
        /// process again.
        /// </summary>
        public static void Reset()
        {
            _processed = false;
            _processing = false;
            _znetSceneReady = false;
            _pendingSpawnSystem = null;
        }

        public static void NotifyZNetSceneReady(ZNetScene scene)
        {
            if (scene == null || scene.m_prefabs == null) return;

            _znetSceneReady = true;
            var pending = _pendingSpawnSystem;
            // The slot is cleared before TryProcess runs, so the same instance is never handed
            // over twice.
            _pendingSpawnSystem = null;

            if (pending != null) TryProcess(pending, scene);
        }

        [HarmonyPostfix]
        [HarmonyPatch(typeof(SpawnSystem), "Awake")]
        private static void SpawnSystemAwakePostfix(SpawnSystem __instance)
        {
            if (_processed || _processing || __instance == null) return;
            // Spawn systems with no lists are ignored and never parked.
            if (__instance.m_spawnLists == null || __instance.m_spawnLists.Count == 0) return;

            var currentScene = ZNetScene.instance;
            if (_znetSceneReady && currentScene != null && currentScene.m_prefabs != null)
            {
                TryProcess(__instance, currentScene);
            }
            else
            {
                // Only the latest instance is kept, so a second Awake before the scene is ready
                // replaces the first.
                _pendingSpawnSystem = __instance;
            }
        }

        private static void TryProcess(SpawnSystem spawnSystem, ZNetScene scene)
        {
            if (_processed || _processing || spawnSystem == null || scene == null) return;
            if (spawnSystem.m_spawnLists == null || spawnSystem.m_spawnLists.Count == 0) return;
            if (scene.m_prefabs == null) return;

            _processing = true;
            try
            {
                // A missing config entry counts as enabled.
                bool overhaulEnabled = MonsterMayhemConfig.EnableSpawnOverhaul == null || MonsterMayhemConfig.EnableSpawnOverhaul.Value;
                if (overhaulEnabled)
                {
                    Launch.spawnerBuilder.ProcessAllSpawnLists(spawnSystem.m_spawnLists, scene.m_prefabs);
                }
                else
                {
                    SpawnEntry.Log("Spawn overhaul disabled by synchronized configuration; native SpawnSystem rows were left untouched.");
                }

                // Set even when the overhaul is disabled, so later Awake calls don't retry.
                _processed = true;
                MonsterDiagnosticsCoordinator.OnSpawnSystemFinalized(spawnSystem, scene, "SpawnSystem final MM pass");

                SpawnEntry.Log((overhaulEnabled ? "Spawn definitions processed once" : "Spawn definitions skipped once") + " from completed ZNetScene. SpawnSystemLists="
                    + spawnSystem.m_spawnLists.Count + ", ZNetPrefabs=" + scene.m_prefabs.Count + ".");
            }
            catch (System.Exception ex)
            {
                // On failure _processed stays false, so a later Awake can try again, though the
                // parked instance has already been cleared.
                Debug.LogWarning("[" + Launch.projectName + "] SpawnSystem processing failed: " + ex);
            }
            finally
            {
                // Cleared in finally so an exception cannot leave later passes blocked.
                _processing = false;
            }
        }
    }
}
