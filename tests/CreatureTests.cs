/*
 * Creature changes made by the mod are checked through a TestHost: mutations, procedural
 * minibosses, damage modifiers, outgoing damage factors, loot, factions, raids and events. Each
 * test builds its own host; OnlyMutation raises the mutation chance to 100 percent and leaves one
 * mutation type enabled. Results are read from command output such as the took and dropped text,
 * from the live Character and from BMM_ keys on its ZDO. The faction test changes static
 * registries and restores them in a finally block.
 */
using System.IO;
using System.Linq;
using HarmonyLib;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CreatureTests
    {
        private const string Mutations = "40 - Minor Mutations";
        private const string Minibosses = "13 - Procedural Minibosses";
        /// <summary>
        /// The world file sits next to the test binaries; only the loot test loads it.
        /// </summary>
        private static readonly string LootWorld = Path.Combine(System.AppContext.BaseDirectory, "worlds", "loot.json");

        /// <summary>Every spawned eligible creature rolls a mutation, and only the one type kept on.</summary>
        private static TestHost OnlyMutation(string type, params (string, string, string)[] more) =>
            new TestHost(new[]
            {
                (Mutations, "Base Mutation Chance Percent", "100"),
                (Mutations, "Enable Robust", (type == "Robust").ToString().ToLowerInvariant()),
                (Mutations, "Enable Ferocious", (type == "Ferocious").ToString().ToLowerInvariant()),
                (Mutations, "Enable Swift", (type == "Swift").ToString().ToLowerInvariant()),
                (Mutations, "Enable Resistant", (type == "Resistant").ToString().ToLowerInvariant()),
            }.Concat(more).ToArray());

        private static Character Live(string prefab) => HostCommands.FindLive(prefab);

        [Fact]
        public void RobustMutationRollsOnceAndRaisesMaxHealth()
        {
            using var host = OnlyMutation("Robust");
            host.Run("spawn Troll");
            host.Run("pass 1");
            Character troll = Live("Troll");
            ZDO zdo = troll.m_nview.GetZDO();
            Assert.Equal(1, zdo.GetInt("BMM_MutSchema"));
            // Robust multiplies max health by 1.2, so 900 becomes 1080, compared to 2 decimal
            // places.
            Assert.Equal(900f * 1.2f, troll.GetMaxHealth(), 2);
            // The pre-mutation 900 is kept on the ZDO as BMM_MutBaseHP.
            Assert.Equal(900f, zdo.GetFloat("BMM_MutBaseHP"));
            Assert.Contains("BMM_MutType=", host.Run("inspect Troll"));
            // Five more seconds still give 1080, not 1080 × 1.2 = 1296, so the bonus is applied
            // once rather than every frame.
            host.Run("pass 5");
            Assert.Equal(900f * 1.2f, troll.GetMaxHealth(), 2);
            Assert.Contains("Robust=1", host.Run("mm_mutations"));
        }

        [Fact]
        public void SwiftAndResistantChangeSpeedAndOneNormalModifier()
        {
            using (var host = OnlyMutation("Swift"))
            {
                host.Run("spawn Troll");
                host.Run("pass 1");
                // Swift takes the Troll's speed from 4 to 4.2.
                Assert.Equal(4f * 1.05f, Live("Troll").m_speed, 3);
            }

            using (var host = OnlyMutation("Resistant"))
            {
                host.Run("spawn Troll");
                host.Run("pass 1");
                // Slash is the Troll's only Normal modifier.
                Assert.Equal(HitData.DamageModifier.SlightlyResistant, Live("Troll").m_damageModifiers.m_slash);
                // Blunt, already Resistant, keeps that modifier.
                Assert.Equal(HitData.DamageModifier.Resistant, Live("Troll").m_damageModifiers.m_blunt);
            }
        }

        [Fact]
        public void FerociousRaisesTheCreaturesOutgoingHits()
        {
            using var host = OnlyMutation("Ferocious");
            host.Run("spawn Troll");
            host.Run("pass 1");
            // Ferocious turns 10 blunt into 11, a factor of 1.1.
            Assert.Contains("took 11,", host.Run("hit player blunt=10 from Troll"));
        }

        [Fact]
        public void BossesMutateOnlyAfterTheirFirstDefeat()
        {
            using var host = OnlyMutation("Robust");
            host.Run("spawn Eikthyr");
            host.Run("pass 1");
            // While Eikthyr has never been defeated, no mutation is applied, even at a 100 percent
            // chance.
            Assert.Equal(0, Live("Eikthyr").m_nview.GetZDO().GetInt("BMM_MutType"));
            // Killing every creature counts as the first defeat, so the next Eikthyr mutates.
            host.Run("killall");
            host.Run("spawn Eikthyr");
            host.Run("pass 1");
            Assert.NotEqual(0, Live("Eikthyr").m_nview.GetZDO().GetInt("BMM_MutType"));
        }

        [Fact]
        public void MutationGatesAndExclusionListApply()
        {
            // Enabled=false overrides the 100 percent chance: the Troll gets no mutation and keeps
            // its stock 900 HP.
            using (var host = OnlyMutation("Robust", (Mutations, "Enabled", "false")))
            {
                host.Run("spawn Troll");
                host.Run("pass 1");
                Assert.Equal(0, Live("Troll").m_nview.GetZDO().GetInt("BMM_MutType"));
                Assert.Equal(900f, Live("Troll").GetMaxHealth());
            }

            // Only the excluded Troll is skipped; the Greydwarf spawned beside it still mutates.
            using (var host = OnlyMutation("Robust", (Mutations, "Excluded Prefab IDs", "Troll")))
            {
                host.Run("spawn Troll");
                host.Run("spawn Greydwarf");
                host.Run("pass 1");
                Assert.Equal(0, Live("Troll").m_nview.GetZDO().GetInt("BMM_MutType"));
                Assert.NotEqual(0, Live("Greydwarf").m_nview.GetZDO().GetInt("BMM_MutType"));
            }
        }

        [Fact]
        public void MinibossSpawnCommandPromotesAllowlistedCreatures()
        {
            using var host = new TestHost(TestHost.Diagnostics);
            // Tab completion for the command offers the allowlisted prefabs.
            Assert.Contains("Troll", host.Run("tab mm_miniboss_spawn"));
            Assert.Contains("Spawned miniboss", host.Run("mm_miniboss_spawn Troll"));
            Character troll = Live("Troll");
            Assert.True(troll.IsBoss());
            Assert.Equal(1, troll.m_nview.GetZDO().GetInt("BMM_MiniType"));
            // The promoted Troll is a boss, stores miniboss type 1, has its Visual child scaled
            // above 1 and shows a hover name other than the $enemy_troll token.
            Assert.True(troll.transform.Find("Visual").localScale.x > 1f);
            Assert.NotEqual("$enemy_troll", troll.GetHoverName());
            // Boar is refused because it is not on the allowlist.
            Assert.Contains("not on the miniboss allowlist", host.Run("mm_miniboss_spawn Boar"));
            Assert.Contains("Usage: mm_miniboss_spawn", host.Run("mm_miniboss_spawn"));
        }

        [Fact]
        public void MinibossSpawnNeedsDiagnostics()
        {
            using var host = new TestHost();
            // Without diagnostics the command refuses, and no Troll is spawned.
            Assert.Contains("Enable local '90 - Diagnostics / Debug Mode'", host.Run("mm_miniboss_spawn Troll"));
            Assert.Null(Live("Troll"));
        }

        [Fact]
        public void NoPromotionNearTheWorldCenter()
        {
            using var host = new TestHost((Minibosses, "Promotion Chance Percent", "20"));
            // A 20 percent promotion chance alone is not enough here: the Troll, spawned near the
            // world center, is still ordinary after 5 seconds.
            host.Run("spawn Troll 1 6");
            host.Run("pass 5");
            Assert.Equal(0, Live("Troll").m_nview.GetZDO().GetInt("BMM_MiniType"));
        }

        [Fact]
        public void OrdinaryCreaturesArePromotedOnTheirOwnerRoll()
        {
            // The same spawn with the minimum distance from the world center set to 0 is promoted.
            using var host = new TestHost(
                (Minibosses, "Promotion Chance Percent", "20"),
                (Minibosses, "Minimum Distance From World Center", "0"));
            host.Run("spawn Troll 1 6");
            host.Run("pass 5");
            Character troll = Live("Troll");
            Assert.Equal(1, troll.m_nview.GetZDO().GetInt("BMM_MiniType"));
            Assert.True(troll.IsBoss());
        }

        [Fact]
        public void ResistanceProfilesChangeTheDamageTaken()
        {
            using var host = new TestHost((Mutations, "Enabled", "false"));
            host.Run("spawn Troll");
            // With mutations off, the stock modifiers apply: 100 blunt becomes 50 (Resistant,
            // ×0.5), 100 pierce becomes 150 (Weak, ×1.5) and slash stays 100.
            Assert.Contains("took 50,", host.Run("hit Troll blunt=100"));
            Assert.Contains("took 150,", host.Run("hit Troll pierce=100"));
            Assert.Contains("took 100,", host.Run("hit Troll slash=100"));
        }

        [Fact]
        public void BossAndKvasturDamageFactorsScaleTheirHits()
        {
            using var host = new TestHost((Mutations, "Enabled", "false"));
            host.Run("spawn Eikthyr");
            host.Run("pass 1");
            // With one player and no mutation, Eikthyr's factor of 1.2 turns 10 into 12.
            Assert.Contains("took 12,", host.Run("hit player blunt=10 from Eikthyr"));
            host.Run("spawn Kvastur_bal");
            host.Run("spawn Greydwarf");
            // A Kvastur's 100 blunt reaches the Greydwarf as 15.
            Assert.Contains("took 15,", host.Run("hit Greydwarf blunt=100 from Kvastur_bal"));
        }

        [Fact]
        public void KillsDropWithinTheLootBudget()
        {
            // The loot world sets the budget; each count below is the number of drop entries
            // printed, not the number of items.
            using var host = new TestHost(LootWorld);
            host.Run("spawn Greydwarf");
            string standard = host.Run("killall");
            Assert.Equal(3, Dropped(standard).Length);

            host.Run("spawn Bjorn");
            Assert.Equal(4, Dropped(host.Run("killall")).Length);
            host.Run("spawn Troll");
            Assert.Equal(5, Dropped(host.Run("killall")).Length);

            // A level 3 Greydwarf drops six entries, exactly one of them TrophyGreydwarf x1.
            host.Run("spawn Greydwarf 1 3");
            string leveled = host.Run("killall");
            Assert.Single(Dropped(leveled), d => d == "TrophyGreydwarf x1");
            Assert.Equal(6, Dropped(leveled).Length);

            // Eikthyr drops seven entries, and TrophyGreydwarf x1 is among them.
            host.Run("spawn Eikthyr");
            string boss = host.Run("killall");
            Assert.Equal(7, Dropped(boss).Length);
            Assert.Contains("TrophyGreydwarf x1", boss);
        }

        /// <summary>
        /// Skips the 9 characters of "dropped: " and splits the rest at ", " into one entry per
        /// drop.
        /// </summary>
        private static string[] Dropped(string killall) => killall.Substring(killall.IndexOf("dropped: ") + 9).Split(", ");

        [Fact]
        public void FactionHooksRunOnSpawnAndLeaveVanillaHostility()
        {
            using var host = new TestHost();
            // Harmony's patch info for Character.Awake is searched for the faction postfix by its
            // class name.
            var awake = Harmony.GetPatchInfo(AccessTools.Method(typeof(Character), "Awake"));
            Assert.Contains(awake.Postfixes, p => p.PatchMethod.DeclaringType.Name == "Character_Awake_CreatureFactionPatch");
            host.Run("spawn Wolf");
            host.Run("spawn Greyling");
            Character wolf = Live("Wolf"), greyling = Live("Greyling"), player = Live("player");
            // With no rule for these prefabs, vanilla hostility holds: the Wolf treats the player
            // as an enemy but not the Greyling.
            Assert.True(BaseAI.IsEnemy(wolf, player));
            Assert.False(BaseAI.IsEnemy(wolf, greyling));

            // With a rule registered the same hooks change the outcome.
            CreatureFactionRegistry.RegisterCreature(new CreatureFactionRegistry.CreatureFactionRule { PrefabName = "Greyling", Mode = CreatureFactionRegistry.Mode.Static, DefaultFactionName = "Demon" });
            try
            {
                // Demon is made non-hostile to Players, so a Greyling that the rule turns into a
                // Demon should not treat the player as an enemy.
                CustomFactionRegistry.SetRelation("Demon", "Players", false);
                host.Run("spawn Greyling");
                // The Greyling spawned before the rule is still live, so Last is used to pass over
                // it.
                Character demon = Character.GetAllCharacters().Last(c => c.name.StartsWith("Greyling"));
                Assert.Equal(Character.Faction.Demon, demon.m_faction);
                Assert.False(BaseAI.IsEnemy(demon, player));
            }
            finally
            {
                // The registries are static and outlive this host, so the Greyling rule and the
                // Demon-Players hostility are put back even when an assert fails.
                CreatureFactionRegistry.RegisterCreature(new CreatureFactionRegistry.CreatureFactionRule { PrefabName = "Greyling", DefaultFactionName = "ForestMonsters" });
                CustomFactionRegistry.SetRelation("Demon", "Players", true);
            }
        }

        [Fact]
        public void RaidsNeedTheMinimumPlayersOnAMultiplayerServer()
        {
            using var host = new TestHost(TestHost.Diagnostics);
            host.Run("setkey defeated_eikthyr");
            host.Run("setkey defeated_gdking");
            host.Run("setkey defeated_bonemass");
            // With one player online the raid is refused and the minimum of 2 is logged; with a
            // second player, it starts.
            host.Run("players 1");
            Assert.Contains("No random event started", host.Run("randomevent"));
            Assert.Contains("Not enough players online for raid. Min player count: 2, currently online: 1", host.Log);
            host.Run("players 2");
            Assert.Contains("Random event started", host.Run("randomevent"));
        }

        [Fact]
        public void SinglePlayerWorldsStartRaids()
        {
            // Without any players command, the host starts a raid with only the Eikthyr key set.
            using var host = new TestHost();
            host.Run("setkey defeated_eikthyr");
            Assert.Contains("Random event started", host.Run("randomevent"));
        }

        [Fact]
        public void AddedAndEditedEventsSpawnTheirCreatures()
        {
            using var host = new TestHost();
            // Ambush_GreydwarfHunt1 announces an ambush, and 3 seconds later its Greydwarf is live
            // and marked as an event creature.
            string started = host.Run("event Ambush_GreydwarfHunt1");
            Assert.Contains("You are being ambushed!", started);
            host.Run("pass 3");
            Assert.NotNull(Live("Greydwarf"));
            Assert.True(Live("Greydwarf").GetBaseAI().IsEventCreature());

            // foresttrolls spawns a Troll the same way; an unknown name gives a not-found line.
            host.Run("event foresttrolls");
            host.Run("pass 3");
            Assert.NotNull(Live("Troll"));
            Assert.Contains("Random event not found: nope", host.Run("event nope"));

            // A world without the forest trolls event still gets the ambushes and night events.
            string world = Path.Combine(host.ConfigDir, "no-trolls.json");
            // Every line naming foresttrolls is dropped from the default world file, and Restart
            // loads the result.
            File.WriteAllLines(world, File.ReadAllLines(TestHost.DefaultWorld).Where(line => !line.Contains("\"m_name\": \"foresttrolls\"")));
            host.Restart(world);
            Assert.Contains("You are being ambushed!", host.Run("event Ambush_GreydwarfHunt1"));
            // DarkNight is still among the loaded events.
            Assert.Contains(RandEventSystem.instance.m_events, e => e.m_name == "DarkNight");
        }
    }
}
