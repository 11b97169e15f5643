using System;
using System.IO;
using System.Linq;
using BepInEx;
using HarmonyLib;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class StartupTests
    {
        [Fact]
        public void LoaderCreatesPluginWhichBindsConfigAndAppliesPatches()
        {
            string configDir = Path.Combine(Path.GetTempPath(), "solritia-test-" + Guid.NewGuid().ToString("N"));
            Paths.ConfigPath = configDir;
            var plugin = Loader.LoadPlugins(typeof(SolriTia.Launch).Assembly).Single();
            try
            {
                string cfg = File.ReadAllText(Path.Combine(configDir, "brivovel.beldevio.SolriTia.cfg"));
                Assert.Contains("[10 - Creature Systems]", cfg);
                Assert.Contains("Enable Monster Stat and Drop Rules = true", cfg);
                var patched = Harmony.GetAllPatchedMethods().ToList();
                Assert.Contains(patched, m => m.DeclaringType == typeof(ZNetScene) && m.Name == "Awake");
                Assert.Contains(patched, m => m.DeclaringType == typeof(Character) && m.Name == "RPC_Damage");
            }
            finally
            {
                Loader.Unload(plugin);
                Directory.Delete(configDir, true);
            }

            Assert.False(Harmony.HasAnyPatches("brivovel.beldevio.SolriTia"));
        }
    }
}
