/*
 * Registers the mod's mm_* debug and admin commands with the game's in-game console and routes
 * each to a handler that prints a report or changes dev-only state. RegisterTerminalCommands
 * creates every command once, guarded by a static flag that Reset clears so a later call registers
 * them again. Read-only commands hand their work to report and diagnostics services and print the
 * returned text. The two commands that change the world or synced state, mm_miniboss_spawn and
 * mm_boss_test, first require the local instance to be the server and the diagnostics config to be
 * enabled. All output goes through Print, which falls back to the plugin log when no console
 * context exists.
 */
using System;
using SolriTia.Diagnostics;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Commands
{
    /// <summary>
    /// Debug/admin terminal command surface. mm_* debug commands only.
    /// </summary>
    internal static class MonsterCommandService
    {
        /// <summary>
        /// Set only after every command has been created, so a second call to
        /// RegisterTerminalCommands does nothing until Reset clears it.
        /// </summary>
        private static bool _registered;

        /// <summary>
        /// Creating a Terminal.ConsoleCommand is enough to make it available in the console, so no
        /// reference to the created objects is kept.
        /// </summary>
        internal static void RegisterTerminalCommands()
        {
            if (_registered) return;
            Register("mm_help", "Shows SolriTia debug/admin commands.", ShowHelp);
            Register("mm_status", "Shows MM runtime ownership/configuration status.", ShowStatus);
            Register("mm_diag", "Writes full read-only MM creature/drop/spawn/event reports.", RunDiagnostics);
            Register("mm_ai", "Writes a read-only snapshot of loaded wild/tamed AI and optional low-motion candidates.", RunAiDiagnostics);
            Register("mm_monster", "Shows one creature. Usage: mm_monster <prefabId>.", ShowMonster);
            Register("mm_spawn", "Shows SpawnSystem rows. Usage: mm_spawn <prefabId or spawnName>.", ShowSpawn);
            // Built directly instead of through Register because it needs a different set of
            // constructor flags and supplies GetMinibossSpawnOptions as its tab-completion source.
            new Terminal.ConsoleCommand(
                "mm_miniboss_spawn",
                "DEV host-only: spawn a forced miniboss. Usage: mm_miniboss_spawn <allowlistedPrefabID>.",
                SpawnMiniboss, true, false, false, false, false, false,
                GetMinibossSpawnOptions, true, false, false);
            Register("mm_weather", "Read-only /other weather-hazard prefab readiness; no runtime scanning.", ShowWeather);
            Register("mm_event", "Shows one RandomEvent. Usage: mm_event <eventId>.", ShowEvent);
            Register("mm_boss", "Shows default attack/HP phase data. Usage: mm_boss <bossPrefabId>.", ShowBoss);
            Register("mm_mutations", "Shows active Minor Mutation runtime counts.", ShowMutations);
            Register("mm_boss_test", "Host-only dev test. mm_boss_test <bossId> <attackId> on|off, status, clear.", TestBossAttack);
            _registered = true;
        }

        /// <summary>
        /// Clears only the guard and does not remove any commands. The next
        /// RegisterTerminalCommands call creates all of them again.
        /// </summary>
        internal static void Reset()
        {
            _registered = false;
        }

        private static void ShowHelp(Terminal.ConsoleEventArgs args)
        {
            Print(args.Context, "[MM] Commands: mm_status, mm_diag, mm_ai, mm_monster <prefabId>, mm_spawn <prefabId|spawnName>, mm_weather, mm_event <eventId>, mm_boss <bossPrefabId>, mm_mutations. DEV host-only: mm_boss_test <bossId> <attackId> on|off | status | clear; mm_miniboss_spawn <prefabId> (TAB for allowlisted IDs).");
        }

        private static void ShowStatus(Terminal.ConsoleEventArgs args)
        {
            // Counts as ready only when the scene instance exists and its prefab list has been
            // populated. An instance with no prefab list still reports "not ready".
            string znet = ZNetScene.instance != null && ZNetScene.instance.m_prefabs != null ? "ready" : "not ready";
            string spawn = MonsterDiagnosticsCoordinator.LastSpawnSystem != null ? "ready" : "not ready";
            // A config entry that was never bound is treated the same as one set to false.
            string diag = MonsterMayhemConfig.DiagnosticsEnabled != null && MonsterMayhemConfig.DiagnosticsEnabled.Value ? "enabled" : "disabled";
            Print(args.Context,
                "[MM] version=" + Launch.PluginVersion
                + " | ZNetScene=" + znet
                + " | SpawnSystem=" + spawn
                + " | Diagnostics=" + diag
                + " | Prefabs=" + RuntimePrefabRegistry.Count
                + " | GoldenMaster=" + SpawnDefinitions.GoldenMasterEntryCount
                + " | CreatureRules=" + ConfigValue(MonsterMayhemConfig.EnableCreatureRules)
                + " | Resistance=" + ConfigValue(MonsterMayhemConfig.EnableResistanceOverhaul)
                + " | Spawns=" + ConfigValue(MonsterMayhemConfig.EnableSpawnOverhaul)
                + " | Events=" + ConfigValue(MonsterMayhemConfig.EnableEventOverhaul)
                + " | BossRules=" + ConfigValue(MonsterMayhemConfig.EnableBossAttackRules)
                + " | BossCombat=" + ConfigValue(MonsterMayhemConfig.EnableBossCombatProfiles)
                + " | Mutations=" + ConfigValue(MonsterMayhemConfig.EnableMinorMutations)
                + ".");
        }

        private static void RunDiagnostics(Terminal.ConsoleEventArgs args)
        {
            if (MonsterMayhemConfig.DiagnosticsEnabled == null || !MonsterMayhemConfig.DiagnosticsEnabled.Value)
            {
                Print(args.Context, "[MM] Diagnostics are disabled. Enable '90 - Diagnostics / Debug Mode' first.");
                return;
            }
            // The label is passed through to the coordinator. The summary is read afterwards, so
            // it describes this run, with "no-summary" used when the coordinator left it null.
            bool ok = MonsterDiagnosticsCoordinator.RunManual("mm_diag");
            string summary = MonsterDiagnosticsCoordinator.LastManualSummary ?? "no-summary";
            Print(args.Context, ok
                ? "[MM] Diagnostic completed (" + summary + "). Reports: " + DiagnosticReportPaths.DirectoryPath + "."
                : "[MM] Diagnostic incomplete (" + summary + "). Check readiness and BepInEx log.");
        }

        private static void RunAiDiagnostics(Terminal.ConsoleEventArgs args)
        {
            if (MonsterMayhemConfig.DiagnosticsEnabled == null || !MonsterMayhemConfig.DiagnosticsEnabled.Value)
            {
                Print(args.Context, "[MM] Enable '90 - Diagnostics / Debug Mode' to capture AI runtime state.");
                return;
            }

            // The out message is printed only on success. On failure, details are expected in the
            // plugin log.
            if (AiRuntimeAuditService.TryWriteSnapshot("mm_ai", out string message))
                Print(args.Context, "[MM] Read-only AI snapshot: " + message + ". Reports: " + DiagnosticReportPaths.DirectoryPath + ".");
            else
                Print(args.Context, "[MM] AI snapshot failed. Check BepInEx log.");
        }

        /// <summary>
        /// Shown when TAB is pressed after mm_miniboss_spawn, so completion only offers IDs the
        /// service reports as configured.
        /// </summary>
        private static System.Collections.Generic.List<string> GetMinibossSpawnOptions()
        {
            return ProceduralMinibossService.GetConfiguredPrefabIds();
        }

        /// <summary>
        /// Each check returns early with its own message, in a fixed order: argument present,
        /// exactly one argument and allowlisted, server with a local player, diagnostics enabled,
        /// then a prefab that has Character, MonsterAI and ZNetView. Only after all of these pass
        /// is anything instantiated.
        /// </summary>
        private static void SpawnMiniboss(Terminal.ConsoleEventArgs args)
        {
            string prefabId = GetFirstArgument(args);
            // GetFirstArgument returns null when args itself is null, so this branch also covers a
            // null args object. That is why args is dereferenced freely after it.
            if (string.IsNullOrEmpty(prefabId))
            {
                Print(args != null ? args.Context : null, "[MM] Usage: mm_miniboss_spawn <prefabID>. TAB completes only miniboss allowlist IDs.");
                return;
            }
            // args.Length counts the command name, so 2 means exactly one argument.
            // "mm_miniboss_spawn X extra" is rejected here even when X is allowlisted.
            if (args.Length != 2 || !ProceduralMinibossService.IsConfiguredPrefabId(prefabId))
            {
                Print(args.Context, "[MM] unable to make miniboss: prefab ID is not on the miniboss allowlist.");
                return;
            }
            if (ZNet.instance == null || !ZNet.instance.IsServer() || Player.m_localPlayer == null)
            {
                Print(args.Context, "[MM] mm_miniboss_spawn is available only to a local world host with a player. Remote dedicated-server clients cannot spawn network objects with this command.");
                return;
            }
            if (MonsterMayhemConfig.DiagnosticsEnabled == null || !MonsterMayhemConfig.DiagnosticsEnabled.Value)
            {
                Print(args.Context, "[MM] Enable local '90 - Diagnostics / Debug Mode' on the host first.");
                return;
            }

            ZNetScene scene = ZNetScene.instance;
            GameObject prefab = scene != null ? scene.GetPrefab(prefabId) : null;
            // All three components are required. A prefab missing any one of them is rejected
            // before instantiation.
            if (prefab == null || prefab.GetComponent<Character>() == null || prefab.GetComponent<MonsterAI>() == null || prefab.GetComponent<ZNetView>() == null)
            {
                Print(args.Context, "[MM] unable to make miniboss: the allowlisted creature prefab is not registered/valid in ZNetScene.");
                return;
            }

            Player player = Player.m_localPlayer;
            // The facing is flattened to the horizontal plane. If the player looks almost straight
            // up or down, the flattened length is under 0.1 and world forward is used instead, so
            // Normalize never receives a near-zero vector.
            Vector3 forward = player.transform.forward; forward.y = 0.0f;
            if (forward.sqrMagnitude < 0.01f) forward = Vector3.forward;
            forward.Normalize();
            // The spawn point is 8 units ahead and 1 unit up. For example, a player at (0,0,0)
            // facing (0.6,0,0.8) gives (4.8,1,6.4).
            Vector3 position = player.transform.position + forward * 8.0f + Vector3.up;
            GameObject spawned = null;
            try
            {
                spawned = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
                Character spawnedCharacter = spawned != null ? spawned.GetComponent<Character>() : null;
                // This default is used only when the instance has no Character. When promotion is
                // attempted, its out parameter replaces the value.
                string detail = "unable to make miniboss: spawned instance has no Character component.";
                if (spawnedCharacter == null || !ProceduralMinibossService.TryForcePromoteForDebug(spawnedCharacter, out detail))
                {
                    // A failed promotion removes the unpromoted creature so no plain copy is left
                    // in the world.
                    if (spawned != null)
                    {
                        ZNetView spawnedView = spawned.GetComponent<ZNetView>();
                        // The instance is removed through the scene only when its network view is
                        // valid and owned locally. Otherwise the GameObject is destroyed directly.
                        if (spawnedView != null && spawnedView.IsValid() && spawnedView.IsOwner() && scene != null) scene.Destroy(spawned);
                        else UnityEngine.Object.Destroy(spawned);
                    }
                    // Falls back to a generic message if promotion failed without giving a reason.
                    Print(args.Context, "[MM] " + (string.IsNullOrEmpty(detail) ? "unable to make miniboss." : detail));
                    return;
                }
                // On success, the promotion detail is printed as the confirmation.
                Print(args.Context, "[MM] " + detail);
            }
            catch (Exception ex)
            {
                // `spawned` is declared outside the try block so an exception thrown after
                // instantiation can still clean up the partly set-up creature, using the same
                // removal rule as above.
                if (spawned != null)
                {
                    ZNetView spawnedView = spawned.GetComponent<ZNetView>();
                    if (spawnedView != null && spawnedView.IsValid() && spawnedView.IsOwner() && scene != null) scene.Destroy(spawned);
                    else UnityEngine.Object.Destroy(spawned);
                }
                Launch.LogWarning("mm_miniboss_spawn failed for '" + prefabId + "': " + ex);
                Print(args.Context, "[MM] unable to make miniboss: prefab instantiation failed. See BepInEx log.");
            }
        }

        private static void ShowWeather(Terminal.ConsoleEventArgs args)
        {
            Print(args.Context, WeatherHazardSpawnDefinitions.DescribePrefabReadiness());
        }

        private static void ShowMonster(Terminal.ConsoleEventArgs args)
        {
            Print(args.Context, MonsterRuntimeReportService.DescribeMonster(GetFirstArgument(args)));
        }

        private static void ShowSpawn(Terminal.ConsoleEventArgs args)
        {
            string query = GetFirstArgument(args);
            if (string.IsNullOrEmpty(query)) { Print(args.Context, "[MM] Usage: mm_spawn <prefabId or spawnName>"); return; }
            Print(args.Context, MonsterRuntimeReportService.DescribeSpawn(query, MonsterDiagnosticsCoordinator.LastSpawnSystem));
        }

        private static void ShowEvent(Terminal.ConsoleEventArgs args)
        {
            string query = GetFirstArgument(args);
            // Empty or missing arguments print usage instead of calling the report service.
            Print(args.Context, string.IsNullOrEmpty(query) ? "[MM] Usage: mm_event <eventId>" : MonsterRuntimeReportService.DescribeEvent(query));
        }

        private static void ShowBoss(Terminal.ConsoleEventArgs args)
        {
            string query = GetFirstArgument(args);
            Print(args.Context, string.IsNullOrEmpty(query) ? "[MM] Usage: mm_boss <bossPrefabId>" : MonsterRuntimeReportService.DescribeBossAttacks(query));
        }

        private static void ShowMutations(Terminal.ConsoleEventArgs args)
        {
            Print(args.Context, MinorMutationDiagnosticsService.DescribeActiveSummary());
        }

        /// <summary>
        /// "status" and bare invocations are read-only and answer without the server or diagnostics
        /// checks. Every other form needs both, then is either "clear" or a full on/off override.
        /// </summary>
        private static void TestBossAttack(Terminal.ConsoleEventArgs args)
        {
            // The `args == null` check comes first, so the later checks on Args and Length never
            // run against a null object. Because the comparison is case-insensitive, "STATUS" also
            // matches.
            if (args == null || args.Args == null || args.Length < 2 || string.Equals(args.Args[1], "status", StringComparison.OrdinalIgnoreCase))
            {
                Print(args != null ? args.Context : null,
                    "[MM] Boss test overrides (ServerSync): " + BossAttackPhaseService.GetTestOverrideStatus()
                    + ". Usage: mm_boss_test <bossId> <attackId> on|off | clear");
                return;
            }

            if (ZNet.instance == null || !ZNet.instance.IsServer())
            {
                Print(args.Context, "[MM] mm_boss_test changes must be issued by the host/server. Remote client commands cannot change server-authoritative boss AI.");
                return;
            }

            if (MonsterMayhemConfig.DiagnosticsEnabled == null || !MonsterMayhemConfig.DiagnosticsEnabled.Value)
            {
                Print(args.Context, "[MM] Enable local '90 - Diagnostics / Debug Mode' on the host first.");
                return;
            }

            // "clear" is accepted with any number of extra arguments, since only Args[1] is
            // inspected.
            if (string.Equals(args.Args[1], "clear", StringComparison.OrdinalIgnoreCase))
            {
                BossAttackPhaseService.ClearTestOverrides();
                Print(args.Context, "[MM] All DEV boss attack test overrides cleared (synced). Spawn new bosses to verify normal gates.");
                return;
            }

            // Requires exactly four entries, the command plus three arguments, with the last one
            // on or off in any case. For example, "mm_boss_test A B Off" passes and sets the
            // override to disabled.
            if (args.Length != 4 || (!string.Equals(args.Args[3], "on", StringComparison.OrdinalIgnoreCase) && !string.Equals(args.Args[3], "off", StringComparison.OrdinalIgnoreCase)))
            {
                Print(args.Context, "[MM] Usage: mm_boss_test <bossPrefabId> <attackPrefabId> on|off");
                return;
            }

            // The returned bool is not checked. The service's message is printed in either
            // outcome.
            BossAttackPhaseService.TrySetTestOverride(args.Args[1], args.Args[2], string.Equals(args.Args[3], "on", StringComparison.OrdinalIgnoreCase), out string message);
            Print(args.Context, "[MM] " + message);
        }

        /// <summary>
        /// Args[0] is the command name, so the first user argument is Args[1]. For "mm_spawn
        /// Troll", Length is 2 and "Troll" is returned. With no argument, the result is null.
        /// </summary>
        private static string GetFirstArgument(Terminal.ConsoleEventArgs args)
        {
            return args != null && args.Args != null && args.Length > 1 ? args.Args[1] : null;
        }

        /// <summary>
        /// Prints "&lt;null&gt;" rather than throwing when the config entry was never bound.
        /// </summary>
        private static string ConfigValue(BepInEx.Configuration.ConfigEntry<bool> entry) => entry != null ? entry.Value.ToString() : "<null>";

        private static void Register(string name, string description, Terminal.ConsoleEvent callback)
        {
            // Every command created here shares one flag set and has no tab-completion source.
            new Terminal.ConsoleCommand(name, description, callback, false, false, false, false, false, false, null, false, false, false);
        }

        private static void Print(Terminal context, string message)
        {
            // When no console context is available, for example when args was null, the message
            // goes to the plugin log so it is not lost.
            if (context != null) context.AddString(message); else SolriTia.Launch.LogInfo(message);
        }
    }
}
