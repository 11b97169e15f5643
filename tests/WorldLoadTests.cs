/*
 * Checks, after one boot of the default world with debug mode and verbose diagnostic logging on,
 * that the world-load hooks left the expected edits on prefabs, ObjectDB, spawn lists and random
 * events, and wrote the expected audit lines to the log. BootedWorld is an xUnit class fixture, so
 * xUnit builds one TestHost for the whole WorldLoadTests class and disposes it after the last
 * test; every test reads that same session. Most tests fetch prefabs through ZNetScene.instance
 * and compare fields, while others search the collected log text. The one test that runs a console
 * command appends its output to the shared log, and the log checks only use Contains, so that
 * extra text does not disturb them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>One boot of the default world, with diagnostics on; the tests read what the
    /// world-load hooks left on the prefabs.</summary>
    public sealed class BootedWorld : IDisposable
    {
        /// <summary>
        /// Diagnostics writes both "90 - Diagnostics" switches into the temporary .cfg before the
        /// session starts, which the log assertions below depend on.
        /// </summary>
        internal readonly TestHost Host = new TestHost(TestHost.Diagnostics);

        /// <summary>
        /// Disposing the host stops the session and deletes its temporary config folder.
        /// </summary>
        public void Dispose() => Host.Dispose();
    }

    public class WorldLoadTests : IClassFixture<BootedWorld>
    {
        private readonly TestHost _host;

        public WorldLoadTests(BootedWorld world)
        {
            _host = world.Host;
        }

        /// <summary>
        /// Throws rather than returning null, so a missing prefab fails with its name instead of a
        /// later null dereference.
        /// </summary>
        private static GameObject Prefab(string name) => ZNetScene.instance.GetPrefab(name) ?? throw new Exception("no prefab " + name);

        /// <summary>
        /// Matches on the short runtime type name, so the test needs no compile-time reference to
        /// the component's type.
        /// </summary>
        private static bool Has(GameObject go, string componentType) => go.GetComponents<Component>().Any(c => c.GetType().Name == componentType);

        [Fact]
        public void StartLogsInitialized()
        {
            // Log joins every line printed since the fixture's boot with "\n".
            Assert.Contains("SolriTia 1.2.8 initialized.", _host.Log);
            Assert.DoesNotContain("Fatal initialization error", _host.Log);
        }

        [Fact]
        public void VariantClonesAreRegistered()
        {
            // The clone must be a separate registered prefab whose faction differs from the one it
            // was copied from.
            GameObject clone = Prefab("Draugr_Floodplains_bal");
            Assert.Contains(clone, ZNetScene.instance.m_prefabs);
            Assert.Equal(Character.Faction.PlainsMonsters, clone.GetComponent<Character>().m_faction);
            Assert.NotSame(Prefab("Draugr"), clone);
        }

        [Fact]
        public void DisplayNameTokensAreSetAndTranslated()
        {
            Assert.Equal("$tag_crabforest_bal", Prefab("CrabForest_bal").GetComponent<Character>().m_name);
            // Run returns only the lines printed by this command, because it skips the lines that
            // were already in the log before the call.
            Assert.Contains("name=\"Forest Crab\"", _host.Run("inspect CrabForest_bal"));
        }

        [Fact]
        public void CreatureSpawnersAreGenerated()
        {
            Assert.Same(Prefab("Bjorn"), Prefab("Spawner_Bjorn").GetComponent<CreatureSpawner>().m_creaturePrefab);
        }

        [Fact]
        public void CreaturesGetSixLevelSetupsOnTheirVisual()
        {
            var effects = Prefab("Boar").transform.Find("Visual").GetComponent<LevelEffects>();
            // Six level setups are expected on the Visual child, not on the prefab's root object.
            Assert.Equal(6, effects.m_levelSetups.Count);
        }

        [Fact]
        public void CreatureStatAndLootRulesApply()
        {
            Assert.Equal(900f, Prefab("Troll").GetComponent<Character>().m_health);
            Assert.Equal(555f, Prefab("Bjorn").GetComponent<Character>().m_health);
            var trollDrops = Prefab("Troll").GetComponent<CharacterDrop>().m_drops;
            // A zero chance means the Coins row is kept in the table but never drops.
            Assert.Equal(0f, trollDrops.Single(d => d.m_prefab.name == "Coins").m_chance);
            var hide = trollDrops.Single(d => d.m_prefab.name == "TrollHide");
            // Comparing a tuple checks both amount bounds in one assertion, here 3 and 5.
            Assert.Equal((3, 5), (hide.m_amountMin, hide.m_amountMax));
        }

        [Fact]
        public void DropTablesAndDeepNorthBaselineAreAudited()
        {
            Assert.Contains("MonsterDropAuthority final audit: tables=", _host.Log);
            Assert.Contains("native-rows-lost=0", _host.Log);
            // The 26/26 count means every expected Deep North creature was found when the baseline
            // was captured.
            Assert.Contains("DeepNorthCreatureService captured runtime-native baseline: found=26/26", _host.Log);
        }

        [Fact]
        public void BossAttackRulesEditAttackItems()
        {
            var call = Prefab("SeekerQueen_Call").GetComponent<ItemDrop>().m_itemData.m_shared;
            Assert.Equal(0.75f, call.m_aiMaxHealthPercentage);
            var stomp = Prefab("gd_king_stomp").GetComponent<ItemDrop>().m_itemData.m_shared;
            Assert.Same(Prefab("troll_groundslam_aoe"), stomp.m_spawnOnHit);
        }

        [Fact]
        public void BossRuntimesAreAttached()
        {
            // The boss name is the failure message, so a failure says which boss lacks the
            // runtime.
            foreach (string boss in new[] { "Eikthyr", "gd_king", "Bonemass", "Dragon", "GoblinKing", "SeekerQueen", "Fader" })
                Assert.True(Has(Prefab(boss), "BossCombatRuntime"), boss);
            Assert.True(Has(Prefab("FrozenKing"), "FrozenKingPhaseRuntime"));
            // FrozenKing_p3 is checked separately from FrozenKing, which gets the phase runtime.
            Assert.Equal(35000f, Prefab("FrozenKing_p3").GetComponent<Character>().m_health);
        }

        [Fact]
        public void EggsHatchAndYoungGrowUp()
        {
            EggGrow egg = Prefab("DragonEgg").GetComponent<EggGrow>();
            Assert.Same(Prefab("Hatchling"), egg.m_grownPrefab);
            Growup cub = Prefab("Wolf_cub").GetComponent<Growup>();
            Assert.Equal(4000f, cub.m_growTime);
            Assert.True(cub.m_inheritTame);
            Assert.Same(Prefab("Wolf"), cub.m_grownPrefab);
            Growup brood = Prefab("SeekerBrood").GetComponent<Growup>();
            // With no single grown prefab, the brood relies on its list of alternative grown
            // prefabs.
            Assert.Null(brood.m_grownPrefab);
            // Assert.Equal on the two sequences also checks their order, Seeker before
            // SeekerBrute.
            Assert.Equal(new[] { "Seeker", "SeekerBrute" }, brood.m_altGrownPrefabs.Select(g => g.m_prefab.name));
        }

        [Fact]
        public void TamingBreedingAndDietsAreSetUp()
        {
            Tameable deer = Prefab("Deer").GetComponent<Tameable>();
            Assert.Equal(1500f, deer.m_tamingTime);
            Assert.Equal(600f, deer.m_fedDuration);
            Assert.Equal(6, Prefab("Deer").GetComponent<Procreation>().m_maxCreatures);
            // The Greydwarf check covers diets, passing when Wood is among the items it may
            // consume.
            Assert.Contains(Prefab("Greydwarf").GetComponent<MonsterAI>().m_consumeItems, i => i.name == "Wood");
            Tameable seal = Prefab("Seal").GetComponent<Tameable>();
            Assert.NotNull(seal);
            Assert.Same(Prefab("Seal_Pup"), Prefab("Seal").GetComponent<Procreation>().m_offspring);
            Assert.Same(Prefab("Seal"), Prefab("Seal_Pup").GetComponent<Growup>().m_grownPrefab);
        }

        [Fact]
        public void MountsGetSaddlesAndStorage()
        {
            Assert.Contains("[Mounts] Cached 2 native saddle prefabs.", _host.Log);
            Assert.True(Has(Prefab("Lox"), "MountInventoryMarker"));
        }

        [Fact]
        public void ObjectDBGetsStatusesAndBearAttackEdits()
        {
            Assert.NotNull(ObjectDB.instance.GetStatusEffect("SE_BMM_BossEnrage".GetStableHashCode()));
            Assert.Contains(ObjectDB.instance.m_StatusEffects, s => s.name == "SE_BMM_BattleCurse_Moder");
            var bite = Prefab("bjorn_bite").GetComponent<ItemDrop>().m_itemData.m_shared.m_damages;
            // Bite damage is expected to be 66 pierce, with slash and blunt both at 0.
            Assert.Equal((66f, 0f, 0f), (bite.m_pierce, bite.m_slash, bite.m_blunt));
        }

        [Fact]
        public void SpawnOverhaulEditsDisablesAndAddsRows()
        {
            // Spawn rows are gathered from every SpawnSystemList in the scene, unsorted, so the
            // checks below only test membership.
            var rows = UnityEngine.Object.FindObjectsByType<SpawnSystemList>(FindObjectsSortMode.None).SelectMany(l => l.m_spawners).ToList();
            Assert.Contains(rows, r => r.m_name == "MM Meadows - Deer Base" && r.m_prefab.name == "Deer");
            // The odin row must still be present, only disabled.
            Assert.Contains(rows, r => r.m_prefab.name == "odin" && !r.m_enabled);
            Assert.Contains(rows, r => r.m_prefab.name == "LightningStrike_bal");
            Assert.Contains("Spawn topology audit passed", _host.Log);
        }

        [Fact]
        public void EventOverhaulEditsAndAddsEvents()
        {
            var events = RandEventSystem.instance.m_events;
            RandomEvent trolls = events.Single(e => e.m_name == "foresttrolls");
            // The foresttrolls event is an existing one that is edited, and it must now require
            // the defeated_bonemass global key.
            Assert.Contains("defeated_bonemass", trolls.m_requiredGlobalKeys);
            foreach (string added in new[] { "DarkNight", "BloodMoon", "NewForestTrolls", "DvergerRevange", "SeekerHunt", "DeathBreedingSeason" })
                Assert.Contains(events, e => e.m_name == added);
        }
    }
}
