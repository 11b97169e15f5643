/*
 * Console commands of the mod are run through TestHost.Run, which returns the text each command
 * prints. ConsoleCommandTests share one booted world from the BootedWorld class fixture, in which
 * diagnostics are on, so anything a test changes there is seen by the others. The boss attack
 * override is therefore cleared inside the test that sets it. ConfigTests instead start a fresh
 * host with the default config, where diagnostics are off; one of them edits the config file on
 * disk and restarts the host.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class ConsoleCommandTests : IClassFixture<BootedWorld>
    {
        /// <summary>
        /// The host comes from the fixture, not from this class, so xUnit builds the world once for
        /// all tests here.
        /// </summary>
        private readonly TestHost _host;

        public ConsoleCommandTests(BootedWorld world)
        {
            _host = world.Host;
        }

        [Fact]
        public void HelpAndStatusDescribeTheWorld()
        {
            // The status line reports whether the scene and the spawn system are ready and whether
            // creature rules are on; an unknown mm_ command prints an error line.
            Assert.Contains("mm_status, mm_diag, mm_ai", _host.Run("mm_help"));
            string status = _host.Run("mm_status");
            Assert.Contains("ZNetScene=ready | SpawnSystem=ready | Diagnostics=enabled", status);
            Assert.Contains("CreatureRules=True", status);
            Assert.Contains("Unknown command: mm_nope", _host.Run("mm_nope"));
        }

        [Fact]
        public void DiagnosticsWriteReportFiles()
        {
            Assert.Contains("[MM] Diagnostic completed (scene=written, spawn=written", _host.Run("mm_diag"));
            // Reports are written under SolriTia-diagnostics in the host's config directory, and
            // mm_ai adds its own summary there.
            string dir = Path.Combine(_host.ConfigDir, "SolriTia-diagnostics");
            Assert.True(File.Exists(Path.Combine(dir, "MM_Creatures.tsv")));
            Assert.True(File.Exists(Path.Combine(dir, "MM_AudioRoutingSummary.txt")));
            Assert.Contains("[MM] Read-only AI snapshot: total=", _host.Run("mm_ai"));
            Assert.True(File.Exists(Path.Combine(dir, "MM_AiRuntimeSummary.txt")));
        }

        [Fact]
        public void MonsterSpawnEventAndBossQueriesReadTheWorld()
        {
            // Troll reports 900 HP with creature rules on; ConfigTests shows the same prefab at
            // 600 once they are off.
            Assert.Contains("[MM] Troll id=", _host.Run("mm_monster Troll"));
            Assert.Contains("hp=900", _host.Run("mm_monster Troll"));
            // Each query command prints a not-found line for an unknown name and its usage text
            // when given no argument.
            Assert.Contains("Creature/prefab not found: Nope", _host.Run("mm_monster Nope"));
            Assert.Contains("Usage: mm_monster", _host.Run("mm_monster"));

            Assert.Contains("name=MM Meadows - Deer Base prefab=Deer", _host.Run("mm_spawn Deer"));
            Assert.Contains("No SpawnSystem rows found for: Nope", _host.Run("mm_spawn Nope"));
            Assert.Contains("Usage: mm_spawn", _host.Run("mm_spawn"));

            Assert.Contains("[MM] event=foresttrolls", _host.Run("mm_event foresttrolls"));
            Assert.Contains("RandomEvent not found: nope", _host.Run("mm_event nope"));
            Assert.Contains("Usage: mm_event", _host.Run("mm_event"));

            string boss = _host.Run("mm_boss Eikthyr");
            Assert.Contains("boss=True", boss);
            // ThunderOrbs is usable only from 0 to 75 percent health unless a test override widens
            // it.
            Assert.Contains("BMM_Eikthyr_ThunderOrbs_Attack hp=0..0.75", boss);
            Assert.Contains("Usage: mm_boss", _host.Run("mm_boss"));

            Assert.Contains("LightningStrike_bal=REGISTERED", _host.Run("mm_weather"));
            Assert.Contains("[MM] active mutation runtimes=0", _host.Run("mm_mutations"));
        }

        [Fact]
        public void BossTestWidensAndRestoresTheHealthBand()
        {
            // on widens the band to 0..1, status lists the override as synced, and clear restores
            // 0..0.75, which leaves the shared world as the other tests expect it.
            Assert.Contains("Boss attack test ON", _host.Run("mm_boss_test Eikthyr BMM_Eikthyr_ThunderOrbs_Attack on"));
            Assert.Contains("BMM_Eikthyr_ThunderOrbs_Attack hp=0..1", _host.Run("mm_boss Eikthyr"));
            Assert.Contains("overrides (ServerSync): Eikthyr:BMM_Eikthyr_ThunderOrbs_Attack", _host.Run("mm_boss_test status"));
            Assert.Contains("All DEV boss attack test overrides cleared", _host.Run("mm_boss_test clear"));
            Assert.Contains("BMM_Eikthyr_ThunderOrbs_Attack hp=0..0.75", _host.Run("mm_boss Eikthyr"));
            // Eikthyr_antler is rejected as an unknown boss and custom attack pair, and a last
            // argument of x gives the usage text.
            Assert.Contains("Unknown boss + custom attack pair", _host.Run("mm_boss_test Eikthyr Eikthyr_antler on"));
            Assert.Contains("Usage: mm_boss_test <bossPrefabId>", _host.Run("mm_boss_test Eikthyr x"));
        }
    }

    public class ConfigTests
    {
        [Fact]
        public void DiagnosticCommandsSayTheyAreDisabledByDefault()
        {
            using var host = new TestHost();
            // With the default config, the diagnostic commands only explain how to enable them,
            // and no report folder is created.
            Assert.Contains("Diagnostics are disabled", host.Run("mm_diag"));
            Assert.Contains("Enable '90 - Diagnostics / Debug Mode'", host.Run("mm_ai"));
            Assert.Contains("Enable local '90 - Diagnostics / Debug Mode'", host.Run("mm_boss_test Eikthyr BMM_Eikthyr_ThunderOrbs_Attack on"));
            Assert.False(Directory.Exists(Path.Combine(host.ConfigDir, "SolriTia-diagnostics")));
        }

        [Fact]
        public void EditedConfigFileTakesEffectAtTheNextStart()
        {
            using var host = new TestHost();
            // The Troll has 900 HP, since creature rules are on by default.
            Assert.Equal(900f, ZNetScene.instance.GetPrefab("Troll").GetComponent<Character>().m_health);
            string cfg = File.ReadAllText(host.CfgPath);
            Assert.Contains("Enable Monster Stat and Drop Rules = true", cfg);
            // Switching the rules off in the file on disk and restarting brings the Troll back to
            // 600 HP and makes status report them off.
            File.WriteAllText(host.CfgPath, cfg.Replace("Enable Monster Stat and Drop Rules = true", "Enable Monster Stat and Drop Rules = false"));
            host.Restart();
            Assert.Equal(600f, ZNetScene.instance.GetPrefab("Troll").GetComponent<Character>().m_health);
            Assert.Contains("CreatureRules=False", host.Run("mm_status"));
        }
    }
}
