/*
 * Loads the SolriTia plugin and checks what it leaves behind: the config file it writes, the
 * Harmony patches it applies and removes, the log lines for missing bundle assets, and user
 * translation files. The assembly attribute below turns off parallel test runs, because these
 * tests set static state such as Paths.ConfigPath and the game's local player.
 */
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
            // A unique temp folder per run keeps this config file apart from any other.
            string configDir = Path.Combine(Path.GetTempPath(), "solritia-test-" + Guid.NewGuid().ToString("N"));
            // Set before loading so the plugin binds its config file in the temp folder.
            Paths.ConfigPath = configDir;
            // Exactly one plugin type is expected in the plugin assembly.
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
                // In finally, the plugin is unloaded and the folder deleted even when an assertion
                // above fails.
                Loader.Unload(plugin);
                Directory.Delete(configDir, true);
            }

            // After unloading, no patch remains under the plugin's Harmony id.
            Assert.False(Harmony.HasAnyPatches("brivovel.beldevio.SolriTia"));
        }

        [Fact]
        public void BlankBundleLoadsAndEachMissingAssetIsLogged()
        {
            using var host = new TestHost();
            // Missing prefabs and status effects are each logged, yet startup does not abort.
            Assert.Contains("could not find monster prefab: Fox_bal", host.Log);
            Assert.Contains("Custom monster StatusEffect asset missing or invalid: 'SE_Elder_heal_bal'", host.Log);
            Assert.DoesNotContain("Initialization aborted", host.Log);
        }

        [Fact]
        public void UserTranslationFilesMergeOverTheBundledOnes()
        {
            using var host = new TestHost();
            Assert.Contains("name=\"Forest Crab\"", host.Run("inspect CrabForest_bal"));
            string folder = Path.Combine(host.ConfigDir, "SolriTia-translation");
            // The user file renames the forest crab and gives the seeker drone an empty name.
            File.WriteAllText(Path.Combine(folder, "English.json"), "{\"tag_crabforest_bal\": \"Mossy Crab\", \"tag_seekerdrone_bal\": \"\"}");
            // Restart reloads the plugin so the new file is read.
            host.Restart();
            Assert.Contains("name=\"Mossy Crab\"", host.Run("inspect CrabForest_bal"));
            // The empty user entry does not replace the bundled name, which still shows.
            Assert.Contains("name=\"Seeker Drone\"", host.Run("inspect SeekerDrone_bal"));
        }
    }
}
