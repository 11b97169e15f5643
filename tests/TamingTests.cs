/*
 * Shared helpers find the live creature or its ZDO and send several commands at once, joining
 * their output with newlines so one assertion can search it all. Each test starts a new TestHost,
 * and many open one host per case in separate using blocks. Modifier keys set with "keys" stay
 * held across later interact commands until "keys none", so the same command toggles stances,
 * mounts, storage, growth or chest feeding depending on what was held. Time moves only through
 * "pass", and results are read from ZDO values, hover text and message-center output.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Taming, stances, pet hover, mounts and their storage, breeding, juvenile growth and
    /// animal feeding, each from the start through typed player actions and the game clock.</summary>
    public class TamingTests
    {
        /// <summary>
        /// Config section name for the taming overrides used below.
        /// </summary>
        private const string Taming = "30 - Creature Taming";

        private static Character Live(string prefab) => HostCommands.FindLive(prefab);

        /// <summary>
        /// FindTarget also reaches non-creature objects such as chests and the "Lox/Sadle" child,
        /// which Live cannot.
        /// </summary>
        private static ZDO Zdo(string prefab) => TamingCommands.FindTarget(prefab).GetComponent<ZNetView>().GetZDO();

        /// <summary>
        /// Each command runs in order, and the outputs are joined with newlines.
        /// </summary>
        private static string Run(TestHost host, params string[] lines) => string.Join("\n", lines.Select(host.Run));

        /// <summary>
        /// Throws InvalidCastException when the creature's base AI is not a MonsterAI.
        /// </summary>
        private static Character TargetOf(string prefab) => ((MonsterAI)Live(prefab).GetBaseAI()).m_targetCreature;

        /// <summary>A tamed Lox wearing its saddle, the player beside it.</summary>
        private static void SaddledLox(TestHost host) => Run(host, "spawn Lox", "tame", "give SaddleLox", "interact Lox");

        [Fact]
        public void FedCreatureTamesAtTheBaseRateWhileTheSkillAddOnIsAbsent()
        {
            using var host = new TestHost();
            Run(host, "spawn Boar", "drop Raspberry 10", "pass 15");
            // Ten raspberries were dropped and nine remain, so the boar ate one.
            Assert.Contains("$item_raspberries x9", host.Run("hover Raspberry"));
            float before = Zdo("Boar").GetFloat("TameTimeLeft");
            host.Run("pass 30");
            // Over thirty passes the tame timer falls by 27 to 33, about one unit per pass: the
            // base rate.
            Assert.InRange(before - Zdo("Boar").GetFloat("TameTimeLeft"), 27f, 33f);
            string done = host.Run("pass 1800");
            // Assert.Single requires the completion message exactly once in the long run, not
            // repeated.
            Assert.Single(done.Split('\n'), l => l == "[Message Center] $enemy_boar $hud_tamedone");
            Assert.True(Live("Boar").IsTamed());
            // The completion flag is stored under the stable hash of its name.
            Assert.True(Zdo("Boar").GetBool("bmm_taming_completion_reported".GetStableHashCode()));
            // The log never mentions the skill add-on, confirming the base-rate path.
            Assert.DoesNotContain("ExtraSkills", host.Log);
        }

        [Fact]
        public void CreaturesWithoutMonsterAiFinishTamingThroughThePlugin()
        {
            using var host = new TestHost();
            host.Run("spawn Deer");
            // The tame command's output contains the plugin's completion message followed by the
            // count.
            Assert.Contains("[Message Center] $enemy_deer $hud_tamedone\nTamed 1 creature(s)", host.Run("tame"));
            Assert.True(Live("Deer").IsTamed());
        }

        [Fact]
        public void MinibossesCannotBeTamed()
        {
            using var host = new TestHost(TestHost.Diagnostics);
            Run(host, "mm_miniboss_spawn Wolf", "drop RawMeat 5");
            // The miniboss is skipped by the tame command.
            Assert.Contains("Tamed 0 creature(s)", host.Run("tame"));
            host.Run("pass 60");
            Assert.False(Live("Wolf").IsTamed());
            // Sixty passes later its tame timer is still zero: taming never starts.
            Assert.Equal(0f, Zdo("Wolf").GetFloat("TameTimeLeft"));
        }

        [Fact]
        public void AltECyclesTheStancesTheProfileAllows()
        {
            using var host = new TestHost();
            // Alt stays held for every interact below.
            Run(host, "spawn Wolf", "spawn Deer", "tame", "keys Alt");
            // A wolf has a monster AI, so its presses run through all five stances in this order.
            foreach (string stance in new[] { "Stay", "Follow", "Guard", "Protect", "Roam" })
                Assert.Contains("[Message Center] Stance: " + stance, host.Run("interact Wolf"));
            Assert.Contains("[Alt+E] Toggle Stance (Current: Roam)", host.Run("hover Wolf"));
            // A sixth press; the stored stance value is then 1.
            host.Run("interact Wolf");
            Assert.Equal(1, Zdo("Wolf").GetInt("BMM_TamedStance"));
            // An animal without a monster AI never gets the fighting stances.
            foreach (string stance in new[] { "Stay", "Follow", "Roam" })
                Assert.Contains("[Message Center] Stance: " + stance, host.Run("interact Deer"));
        }

        [Fact]
        public void FollowWalksAfterThePlayerWhileStayHoldsItsPlace()
        {
            using var host = new TestHost();
            // The first Alt press sets Stay; the player then walks 15 m away.
            Run(host, "spawn Wolf", "tame", "keys Alt", "interact Wolf", "goto 15 0", "pass 10");
            // The wolf stayed put, 15.13 m from the player.
            Assert.Contains("Hover Wolf (15.13 m)", host.Run("hover Wolf"));
            // Back beside the wolf, a second press sets Follow before the player walks off again.
            Run(host, "goto 0 0", "interact Wolf", "goto 15 0", "pass 10");
            Assert.Contains("(Current: Follow)", host.Run("hover Wolf"));
            // Following, it ends 2 to 3.5 m from the player.
            Assert.InRange(Vector3.Distance(Live("Wolf").transform.position, Player.m_localPlayer.transform.position), 2f, 3.5f);
        }

        [Theory]
        [InlineData(1, "Greydwarf")]
        [InlineData(3, "Skeleton")]
        public void TheStanceChoosesTheTamedCreaturesTarget(int cycles, string expected)
        {
            // The wolf is hit by a Greydwarf while a Skeleton stands closer: Stay only strikes back,
            // Guard takes the nearest enemy.
            using var host = new TestHost();
            Run(host, "spawn Wolf", "tame", "keys Alt");
            // One press gives Stay and three give Guard, in the order checked in
            // AltECyclesTheStancesTheProfileAllows.
            for (int i = 0; i < cycles; i++) host.Run("interact Wolf");
            // The Skeleton is placed 3 m east and the Greydwarf 6 m north, then the wolf is hit by
            // the Greydwarf.
            Run(host, "goto 3 0", "spawn Skeleton", "goto 0 6", "spawn Greydwarf", "goto 0 0", "hit Wolf damage=1 from Greydwarf", "pass 0.5");
            Assert.Equal(expected, Utils.GetPrefabName(TargetOf("Wolf").gameObject));
        }

        [Fact]
        public void TamedAnimalsPickNoEnemyAndStancesNeedTaming()
        {
            using (var host = new TestHost())
            {
                // Tamed, the deer counts a Greydwarf as its enemy, yet does not run from it.
                Run(host, "spawn Deer", "tame", "spawn Greydwarf", "pass 5");
                // The deer is still 2 m away after five passes, so it did not flee.
                Assert.Contains("Hover Deer (2 m)", host.Run("hover Deer"));
            }

            using (var host = new TestHost((Taming, "Enabled", "false")))
            {
                Run(host, "spawn Wolf", "tame", "keys Alt");
                // With taming turned off, Alt+E no longer changes stance.
                Assert.DoesNotContain("Stance:", host.Run("interact Wolf"));
            }
        }

        [Fact]
        public void PetHoverShowsTamenessAndSummonLifetime()
        {
            using var host = new TestHost();
            Run(host, "spawn Boar", "drop Raspberry", "pass 300");
            // Tameness is the share of the 1800 timer used up, floored: with 1500 left, (1 -
            // 1500/1800) * 100 = 16.67, shown as 16%.
            int tameness = Mathf.FloorToInt((1f - Zdo("Boar").GetFloat("TameTimeLeft") / 1800f) * 100f);
            Assert.True(tameness > 10);
            Assert.Contains("Tameness: " + tameness + "%", host.Run("hover Boar"));
            Run(host, "goto 10 0", "spawn Skeleton_Friendly", "pass 1");
            string hover = host.Run("hover Skeleton_Friendly");
            // After one pass the summon's remaining time reads 2:29.
            Assert.Contains("Summon remaining: 2:29", hover);
            Assert.Contains("[Alt+E] Toggle Stance (Current: Roam)", hover);
            // Fed time and pregnancy need the absent taming-skill add-on.
            Assert.DoesNotContain("Fed:", hover);
        }

        [Fact]
        public void SaddlesAreAddedRiddenAndTakenOff()
        {
            using var host = new TestHost();
            Run(host, "spawn Lox", "tame");
            // An unsaddled tamed Lox offers to take the Lox saddle.
            Assert.Contains("[E] Add Saddle ($item_saddle_lox)", host.Run("hover Lox"));
            // Interacting without the saddle names the one it needs.
            Assert.Contains("Required saddle: $item_saddle_lox", host.Run("interact Lox"));
            Assert.Contains("$enemy_lox $hud_saddle_ready", Run(host, "give SaddleLox", "use SaddleLox"));
            Sadle saddle = Live("Lox").GetComponent<Tameable>().m_saddle;
            // The saddle reference on the Tameable is the Sadle component on the Lox's child
            // object.
            Assert.Same(TamingCommands.FindTarget("Lox/Sadle").GetComponent<Sadle>(), saddle);
            // Shift held, interacting with the Lox mounts it.
            Assert.Contains("The player rides Lox", Run(host, "keys Shift", "interact Lox"));
            Assert.True(saddle.HaveValidUser());
            Assert.Contains("[Shift+E] Mount", host.Run("hover Lox/Sadle"));
            // While it is being ridden, using the saddle object does not mount again.
            Assert.DoesNotContain("The player rides", host.Run("interact Lox/Sadle"));
            // With no modifier, interacting with the Lox takes the saddle off, and a SaddleLox
            // item is then found nearby.
            Run(host, "keys none", "interact Lox");
            Assert.False(Live("Lox").GetComponent<Tameable>().HaveSaddle());
            Assert.Contains("$item_saddle_lox", host.Run("hover SaddleLox"));
        }

        [Fact]
        public void MountStorageOpensHoldsBlocksUnsaddlingAndDropsOnDeath()
        {
            using var host = new TestHost();
            SaddledLox(host);
            // Ctrl held opens the saddled Lox's storage, a 3x4 grid.
            Assert.Contains("Opened Mount Storage (3x4): empty", Run(host, "keys Ctrl", "interact Lox"));
            Assert.Contains("Mount Storage: Wood x5", Run(host, "give Wood 5", "store Wood 5"));
            // Unsaddling is refused while the storage holds items, and the saddle stays on.
            Assert.Contains("Empty mount storage before removing the saddle.", Run(host, "keys none", "interact Lox"));
            Assert.True(Live("Lox").GetComponent<Tameable>().HaveSaddle());
            // Damage far above its health kills the Lox; the death output lists the stored wood
            // and the saddle.
            string died = host.Run("hit Lox damage=100000");
            Assert.Contains("Wood x5", died);
            Assert.Contains("SaddleLox x1", died);
        }

        [Fact]
        public void MountStorageNeedsTheSaddleAndFitsTheMount()
        {
            using var host = new TestHost();
            Run(host, "spawn Asksvin", "tame", "keys Ctrl");
            // Storage is refused until the Asksvin is saddled.
            Assert.Contains("A saddle is required to use mount storage.", host.Run("interact Asksvin"));
            // Saddled, the Asksvin opens a smaller 2x2 storage than the Lox.
            Assert.Contains("Opened Mount Storage (2x2)", Run(host, "keys none", "give SaddleAsksvin", "interact Asksvin", "keys Ctrl", "interact Asksvin"));
            // Thirty metres away the interaction is refused as too far.
            Assert.Contains("Too far", Run(host, "goto 30 0", "interact Asksvin"));
        }

        [Fact]
        public void FedTamedWolvesBreedATamedCubThatGrowsIntoAWolf()
        {
            // Four pieces keep the pair fed for about 600 s: time for one pregnancy, so one cub.
            using var host = new TestHost();
            Run(host, "spawn Wolf 2", "tame", "drop RawMeat 4", "pass 800");
            // The cub is born tamed.
            Assert.True(Live("Wolf_cub").IsTamed());
            host.Run("pass 4100");
            // After 4100 more passes no cub is left.
            Assert.Null(Live("Wolf_cub"));
            // Three tamed wolves: the two parents and the grown cub.
            Assert.Equal(3, Character.GetAllCharacters().Count(c => Utils.GetPrefabName(c.gameObject) == "Wolf" && c.IsTamed()));
        }

        [Fact]
        public void CtrlAltEPausesAndResumesJuvenileGrowth()
        {
            using var host = new TestHost();
            // The egg is dropped beside a fire pit and hatches within 1830 passes.
            Run(host, "spawn fire_pit", "drop AsksvinEgg", "pass 1830");
            Assert.True(Live("Asksvin_hatchling").IsTamed());
            // Ctrl and Alt stay held, so the later interact on the hatchling toggles growth again.
            Assert.Contains("Growth change requested.", Run(host, "keys Ctrl Alt", "interact Asksvin_hatchling"));
            Assert.True(Zdo("Asksvin_hatchling").GetBool("BMM_JuvenileGrowthPaused"));
            Assert.Contains("[Ctrl+Alt+E] Growth: Paused (toggle)", host.Run("hover Asksvin_hatchling"));
            // Spawn time in ticks, before the pause.
            long born = Zdo("Asksvin_hatchling").GetLong("spawntime");
            host.Run("pass 3100");
            // Paused for 3100 passes, the hatchling has not grown up.
            Assert.NotNull(Live("Asksvin_hatchling"));
            host.Run("interact Asksvin_hatchling");
            Assert.False(Zdo("Asksvin_hatchling").GetBool("BMM_JuvenileGrowthPaused"));
            // Resuming moves spawn time forward by the paused span: ticks / 1e7 gives seconds,
            // about 3100.
            Assert.InRange((Zdo("Asksvin_hatchling").GetLong("spawntime") - born) / 1e7, 3090, 3110);
            host.Run("pass 3100");
            // Another 3100 passes and it has grown into a tamed Asksvin.
            Assert.True(Live("Asksvin").IsTamed());
        }

        [Fact]
        public void GrowthToggleNeedsThePlayerCloseBy()
        {
            using var host = new TestHost();
            // Five metres away the toggle does nothing.
            Run(host, "spawn fire_pit", "drop AsksvinEgg", "pass 1830", "goto 5 0", "keys Ctrl Alt", "interact Asksvin_hatchling");
            Assert.False(Zdo("Asksvin_hatchling").GetBool("BMM_JuvenileGrowthPaused"));
        }

        [Fact]
        public void HungryAnimalEatsMatchingFoodDroppedNearby()
        {
            using var host = new TestHost();
            Run(host, "spawn Deer", "drop Wood", "drop Raspberry 3", "pass 6");
            // One of three raspberries is eaten; the wood is not matching food and stays.
            Assert.Contains("$item_raspberries x2", host.Run("hover Raspberry"));
            Assert.Contains("$item_wood", host.Run("hover Wood"));
            Assert.NotEqual(0L, Zdo("Deer").GetLong("TameLastFeeding"));
            // Feeding sets the timestamp, and the tame timer is between 1480 and 1495.
            Assert.InRange(Zdo("Deer").GetFloat("TameTimeLeft"), 1480f, 1495f);
            // Fed, it leaves the rest alone.
            host.Run("pass 30");
            Assert.Contains("$item_raspberries x2", host.Run("hover Raspberry"));
        }

        [Fact]
        public void GroundFoodBeyondTenMetresIsIgnored()
        {
            using var host = new TestHost();
            Run(host, "spawn Deer", "goto 0 12", "drop Raspberry 3", "pass 10");
            // Dropped 12 m from the deer, all three raspberries are left.
            Assert.Contains("$item_raspberries x3", host.Run("hover Raspberry"));
        }

        [Fact]
        public void ShiftEMarksAChestForAnimalFeeding()
        {
            using var host = new TestHost();
            host.Run("spawn piece_chest_wood");
            // Shift+E turns chest feeding on and stores the flag in the chest's ZDO.
            Assert.Contains("Animal feeding enabled.", Run(host, "keys Shift", "interact piece_chest_wood"));
            Assert.Contains("[Shift+E] Animal Feeding: On", host.Run("hover piece_chest_wood"));
            Assert.True(Zdo("piece_chest_wood").GetBool("BMM_AnimalFeeding"));
            // With no modifier, interacting opens the chest to store three raspberries; the deer
            // is spawned 8 m away and the player returns to open the chest.
            Run(host, "keys none", "interact piece_chest_wood", "give Raspberry 3", "store Raspberry 3", "goto 8 0", "spawn Deer", "pass 10", "goto 0 0");
            // One raspberry was taken from the chest, and the deer's feeding timestamp is set.
            Assert.Contains("Raspberry x2", host.Run("interact piece_chest_wood"));
            Assert.NotEqual(0L, Zdo("Deer").GetLong("TameLastFeeding"));
        }

        [Fact]
        public void ChestFeedingNeedsItsSettingAndAChestInRange()
        {
            using (var host = new TestHost((Taming, "Enable Animal Container Feeding", "false")))
            {
                host.Run("spawn piece_chest_wood");
                string opened = Run(host, "keys Shift", "interact piece_chest_wood");
                // With the setting off, Shift+E just opens the chest.
                Assert.Contains("Opened $piece_chestwood", opened);
                Assert.DoesNotContain("Animal Feeding", opened);
            }

            using (var host = new TestHost())
            {
                // Feeding is marked and three raspberries stored, but the deer is spawned 13 m
                // from the chest.
                Run(host, "spawn piece_chest_wood", "keys Shift", "interact piece_chest_wood", "keys none", "interact piece_chest_wood",
                    "give Raspberry 3", "store Raspberry 3", "goto 13 0", "spawn Deer", "pass 10", "goto 0 0");
                // All three raspberries remain: the chest was out of range.
                Assert.Contains("Raspberry x3", host.Run("interact piece_chest_wood"));
            }
        }
    }
}
