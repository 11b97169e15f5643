/*
 * Boss behaviour is checked end to end through a TestHost driven by text commands: spawn places
 * creatures, pass advances game time, hit applies damage and prints the damage taken, and players
 * sets how many players are online. Assertions read the live Character and the BMM_ keys the mod
 * writes to its ZDO, such as BMM_BossPhase and BMM_BossScalePlayers. Each test builds and disposes
 * its own host with minor mutations switched off. Most checks follow a pass, so the scaling and
 * phase logic has run at least one frame first.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BossTests
    {
        private const string BossCombat = "20 - Boss Combat";

        private static Character Live(string prefab) => HostCommands.FindLive(prefab);

        private static ZDO Zdo(string prefab) => Live(prefab).m_nview.GetZDO();

        /// <summary>
        /// Config entries are (section, key, value) triples; minor mutations go first, turned off,
        /// so that a random mutation cannot change the health and damage numbers asserted in these
        /// tests.
        /// </summary>
        private static TestHost Host(params (string, string, string)[] config) =>
            new TestHost(new[] { ("40 - Minor Mutations", "Enabled", "false") }.Concat(config).ToArray());

        [Fact]
        public void BossesScaleOnceForNearbyPlayersAndHitHarder()
        {
            using var host = Host();
            host.Run("players 2");
            host.Run("spawn Eikthyr");
            // One frame has to run before the boss's scaling can be read.
            host.Run("pass 1");
            // Configured base 1000 HP, +10 % per extra player, below the 20 % cap.
            Assert.Equal(1100f, Live("Eikthyr").GetMaxHealth());
            // The ZDO records the player count the scaling used, 2 here.
            Assert.Equal(2, Zdo("Eikthyr").GetInt("BMM_BossScalePlayers"));
            // Configured outgoing factor 1.2, +5 % per extra player.
            Assert.Contains("took 12.6,", host.Run("hit player blunt=10 from Eikthyr"));
            // When a player leaves after the scale-up, max health is checked again and stays at
            // 1100, so the scaling is not recomputed downwards.
            host.Run("players 1");
            host.Run("pass 1");
            Assert.Equal(1100f, Live("Eikthyr").GetMaxHealth());
        }

        [Fact]
        public void GroupScalingIsCappedAndDifficultyAndBaseHealthComeFromTheConfig()
        {
            using (var host = Host())
            {
                // Six players would give 1000 × (1 + 0.10 × 5) = 1500, but the 20 percent cap
                // holds it at 1200.
                host.Run("players 6");
                host.Run("spawn Eikthyr");
                host.Run("pass 1");
                Assert.Equal(1200f, Live("Eikthyr").GetMaxHealth());
            }

            // With one player there is no group bonus, so the rise from the configured 2000 to
            // 2200, 10 percent, comes from the Challenge difficulty.
            using (var host = Host((BossCombat, "Boss Difficulty", "Challenge"), ("21 - Boss Base Stats", "Eikthyr Base HP", "2000")))
            {
                host.Run("spawn Eikthyr");
                host.Run("pass 1");
                Assert.Equal(2200f, Live("Eikthyr").GetMaxHealth());
            }
        }

        [Fact]
        public void OutOfCombatBossesRegenerateAfterTheDelay()
        {
            using var host = Host();
            host.Run("spawn Eikthyr");
            host.Run("pass 1");
            // Health falls from 1000 to 900.
            host.Run("hit Eikthyr damage=100");
            // Moving the player to x 300 takes it away from the boss, leaving the boss out of
            // combat.
            host.Run("goto 300 0");
            // After 20 seconds, the regeneration delay still holds health at 900.
            host.Run("pass 20");
            Assert.Equal(900f, Live("Eikthyr").GetHealth());
            // After 60 seconds in all, the delay has run out and health climbs.
            host.Run("pass 40");
            Assert.True(Live("Eikthyr").GetHealth() > 900f);
        }

        [Fact]
        public void HealthPhasesEnrageTheBoss()
        {
            using var host = Host();
            host.Run("spawn Eikthyr");
            host.Run("pass 1");
            // 260 of 1000 leaves 74 percent health, which the next frame turns into phase 2.
            host.Run("hit Eikthyr damage=260");
            host.Run("pass 1");
            Assert.Equal(2, Zdo("Eikthyr").GetInt("BMM_BossPhase"));
            // The burst adds the enrage percent to the boss factor: 10 x 1.2 x 1.1.
            Assert.Contains("took 13.2,", host.Run("hit player blunt=10 from Eikthyr"));
            // 500 more leaves 240, 24 percent: phase 4. Here the enrage becomes permanent, is
            // announced in the message center and is applied as a status effect, which SEMan looks
            // up by the stable hash of its name.
            host.Run("hit Eikthyr damage=500");
            host.Run("pass 1");
            ZDO zdo = Zdo("Eikthyr");
            Assert.Equal(4, zdo.GetInt("BMM_BossPhase"));
            Assert.True(zdo.GetBool("BMM_BossEnragePermanent"));
            Assert.Contains("[Message Center] Boss is now angry", host.Log);
            Assert.True(Live("Eikthyr").GetSEMan().HaveStatusEffect("SE_BMM_BossEnrage".GetStableHashCode()));
        }

        [Fact]
        public void PhasesNeverGoBack()
        {
            using var host = Host();
            host.Run("spawn Eikthyr");
            host.Run("pass 1");
            // 600 damage leaves 40 percent health: phase 3.
            host.Run("hit Eikthyr damage=600");
            host.Run("pass 1");
            Assert.Equal(3, Zdo("Eikthyr").GetInt("BMM_BossPhase"));
            // Healing back to full leaves the stored phase at 3.
            Live("Eikthyr").Heal(1000f);
            host.Run("pass 1");
            Assert.Equal(3, Zdo("Eikthyr").GetInt("BMM_BossPhase"));
        }

        [Fact]
        public void BattleCursesFallOncePerPlayerInRangeFromPhaseThree()
        {
            using var host = Host();
            // Two players are online, so the curse can be checked on each of them.
            host.Run("players 2");
            host.Run("spawn Eikthyr");
            host.Run("pass 1");
            // 300 damage leaves 70 percent health: phase 2, where no curse falls yet.
            host.Run("hit Eikthyr damage=300");
            host.Run("pass 1");
            int curse = "SE_BMM_BattleCurse_Eikthyr".GetStableHashCode();
            Assert.False(Live("player").GetSEMan().HaveStatusEffect(curse));
            // 600 in total leaves 40 percent: phase 3 curses every player and sets
            // BMM_BossBattleCurseCast.
            host.Run("hit Eikthyr damage=300");
            host.Run("pass 1");
            Assert.All(Player.GetAllPlayers(), p => Assert.True(p.GetSEMan().HaveStatusEffect(curse)));
            Assert.True(Zdo("Eikthyr").GetBool("BMM_BossBattleCurseCast"));
            // With the curse removed from one player, phase 4 at 20 percent health does not curse
            // again.
            Live("player").GetSEMan().RemoveStatusEffect(curse);
            host.Run("hit Eikthyr damage=200");
            host.Run("pass 1");
            Assert.False(Live("player").GetSEMan().HaveStatusEffect(curse));
        }

        [Fact]
        public void HealthGatedAttacksAreUsableOnlyInTheirBand()
        {
            // Diagnostics are needed for mm_boss_test; minor mutations are turned off here just as
            // Host does.
            using var host = new TestHost(TestHost.Diagnostics.Concat(new[] { ("40 - Minor Mutations", "Enabled", "false") }).ToArray());
            host.Run("spawn Eikthyr");
            host.Run("pass 1");
            // At full health, ThunderOrbs, whose band mm_boss reports as 0..0.75, is not offered.
            Assert.DoesNotContain("BMM_Eikthyr_ThunderOrbs_Attack", host.Run("attacks Eikthyr"));
            // The test override widens the band to 0..1, so the attack is offered at full health
            // until clear restores the band.
            host.Run("mm_boss_test Eikthyr BMM_Eikthyr_ThunderOrbs_Attack on");
            Assert.Contains("BMM_Eikthyr_ThunderOrbs_Attack", host.Run("attacks Eikthyr"));
            host.Run("mm_boss_test clear");
            Assert.DoesNotContain("BMM_Eikthyr_ThunderOrbs_Attack", host.Run("attacks Eikthyr"));
            // At 70 percent health, ThunderOrbs is within its band while LightningMarks is still
            // outside its own.
            host.Run("hit Eikthyr damage=300");
            string hurt = host.Run("attacks Eikthyr");
            Assert.Contains("BMM_Eikthyr_ThunderOrbs_Attack", hurt);
            Assert.DoesNotContain("BMM_Eikthyr_LightningMarks_Attack", hurt);
        }

        [Fact]
        public void ScreamsAndTauntsSpawnNestsAheadOfTheBoss()
        {
            using var host = Host();
            host.Run("spawn gd_king");
            // The Elder's scream leaves one nest, which records its summoning boss under
            // BMM_SummonOwnerBossPrefab.
            host.Run("attack gd_king gd_king_scream");
            Assert.Contains("BMM_Elder_ScreamNest x1 live", host.Run("inspect BMM_Elder_ScreamNest"));
            Assert.Contains("BMM_SummonOwnerBossPrefab=gd_king", host.Run("inspect BMM_Elder_ScreamNest"));
            host.Run("spawn GoblinKing");
            // Yagluth's taunt does the same with a bone pile.
            host.Run("attack GoblinKing GoblinKing_Taunt");
            Assert.Contains("BMM_Yagluth_TauntBonePile x1 live", host.Run("inspect BMM_Yagluth_TauntBonePile"));
            // After 181 seconds the pile has expired: inspect lists only the prefab and no live
            // copy.
            host.Run("pass 181");
            Assert.Contains("(prefab)", host.Run("inspect BMM_Yagluth_TauntBonePile"));
        }

        [Fact]
        public void NestsKeepTheirCooldownAndLimitAndLeaveWithTheBoss()
        {
            using var host = Host();
            host.Run("spawn gd_king");
            host.Run("attack gd_king gd_king_scream");
            // A second scream right after the first adds no nest.
            host.Run("attack gd_king gd_king_scream");
            Assert.Contains("x1 live", host.Run("inspect BMM_Elder_ScreamNest"));
            // Three more screams, 5 seconds apart, add one more nest, leaving two live.
            for (int i = 0; i < 3; i++)
            {
                host.Run("pass 5");
                host.Run("attack gd_king gd_king_scream");
            }

            Assert.Contains("x2 live", host.Run("inspect BMM_Elder_ScreamNest"));
            // Killing the boss clears its nests within 6 seconds.
            host.Run("killall");
            host.Run("pass 6");
            Assert.Contains("(prefab)", host.Run("inspect BMM_Elder_ScreamNest"));
        }

        [Fact]
        public void KvasturIsBuiltTameNeverHungryAndFightsOnlyBack()
        {
            using var host = Host();
            // Building takes its cost: with no Wood it fails, and with one Wood the local player
            // builds it.
            Assert.Contains("Could not build Kvastur_bal", host.Run("build Kvastur_bal"));
            host.Run("give Wood 1");
            Assert.Contains("Built Kvastur_bal by Tester", host.Run("build Kvastur_bal"));
            Character kvastur = Live("Kvastur_bal");
            // After 100 seconds it is still tame and not hungry, and setting it untamed is undone
            // within one second.
            host.Run("pass 100");
            Assert.True(kvastur.IsTamed());
            Assert.False(kvastur.GetComponent<Tameable>().IsHungry());
            kvastur.SetTamed(false);
            host.Run("pass 1");
            Assert.True(kvastur.IsTamed());

            host.Run("spawn Greydwarf");
            Character greydwarf = Live("Greydwarf");
            // The Greydwarf counts as an enemy, yet FindEnemy returns none until the Greydwarf
            // hits first; after that hit, the Greydwarf becomes the target.
            Assert.True(BaseAI.IsEnemy(kvastur, greydwarf));
            Assert.Null(kvastur.GetBaseAI().FindEnemy());
            host.Run("hit Kvastur_bal blunt=1 from Greydwarf");
            Assert.Same(greydwarf, kvastur.GetBaseAI().FindEnemy());
        }

        [Fact]
        public void OnlyItsBuilderRemovesAKvasturFromNearbyAndGetsTheCostBack()
        {
            using var host = Host();
            host.Run("give Wood 1");
            host.Run("build Kvastur_bal");
            // Ten units away, even the builder cannot remove it; back at the origin, removal
            // succeeds and drops the one Wood it cost.
            host.Run("goto 0 -10");
            Assert.Contains("was not removed", host.Run("remove Kvastur_bal"));
            host.Run("goto 0 0");
            Assert.Contains("Removed Kvastur_bal; dropped: Wood x1", host.Run("remove Kvastur_bal"));

            // A Kvastur built by a second player, Peer1, cannot be removed by the local player and
            // stays live.
            host.Run("players 2");
            host.Run("give Wood 1 to Peer1");
            Assert.Contains("Built Kvastur_bal by Peer1", host.Run("build Kvastur_bal by Peer1"));
            Assert.Contains("was not removed", host.Run("remove Kvastur_bal"));
            Assert.NotNull(Live("Kvastur_bal"));
        }

        [Fact]
        public void FrozenKingPhasesHandOverLevelAndPlayers()
        {
            using var host = Host();
            host.Run("players 2");
            // The level 2 passed here is checked again on the second phase.
            host.Run("spawn FrozenKing 1 2");
            host.Run("pass 1");
            // The second player leaves; the next phase still counts the two it was fought by.
            host.Run("players 1");
            // A million damage ends phase 1 outright, and the next frame brings FrozenKing_p2.
            host.Run("hit FrozenKing damage=1000000");
            host.Run("pass 1");
            Character second = Live("FrozenKing_p2");
            Assert.Equal(2, second.GetLevel());
            ZDO zdo = second.m_nview.GetZDO();
            Assert.Equal(2, zdo.GetInt("BMM_BossPhase"));
            Assert.Equal(2, zdo.GetInt("BMM_BossScalePlayers"));
            // A non-empty parent encounter id links the new phase to the fight it continues.
            Assert.NotEqual("", zdo.GetString("BMM_FrozenKingParentEncounter"));
            // Ending phase 2 the same way brings phase 3, which starts permanently enraged.
            host.Run("hit FrozenKing_p2 damage=1000000");
            host.Run("pass 1");
            Assert.True(Live("FrozenKing_p3").m_nview.GetZDO().GetBool("BMM_BossEnragePermanent"));
        }
    }
}
