/*
 * Checks monster door opening, climbing, ledge descent, path recovery, obstacle targeting, target
 * hysteresis and tamed-creature throttling by typing console commands (place, hit, goto, pass,
 * config) into a TestHost. It then reads live game state: door ZDO state, creature positions and
 * velocities, MonsterAI target fields and the mm_ai summary. Each scene helper builds a fresh host
 * with config overrides, runs any setup lines before placing objects, then hurts the monster so it
 * starts chasing the player. Tests that compare settings open one host per case in separate using
 * blocks, so each case starts from its own world.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MonsterAiTests
    {
        /// <summary>
        /// Resolves the one live creature of this prefab through HostCommands, so later calls see
        /// its current position and AI.
        /// </summary>
        private static Character Live(string prefab) => HostCommands.FindLive(prefab);

        /// <summary>
        /// The cast throws InvalidCastException when the creature's base AI is not a MonsterAI.
        /// </summary>
        private static MonsterAI Ai(string prefab) => (MonsterAI)Live(prefab).GetBaseAI();

        /// <summary>
        /// Single() makes every door scene hold exactly one Door; the tests below read 0 as shut
        /// and -1 as opened.
        /// </summary>
        private static int DoorState() =>
            Object.FindObjectsByType<Door>(FindObjectsSortMode.None).Single().GetComponent<ZNetView>().GetZDO().GetInt(ZDOVars.s_state);

        /// <summary>
        /// Config section name; each override tuple below is (section, key, value).
        /// </summary>
        private const string MonsterAi = "12 - Monster AI";

        /// <summary>Climbing is off where a door or wall is to stand in the way.</summary>
        private static readonly (string, string, string) NoClimbing = (MonsterAi, "Enable Monster Climbing (BMM)", "false");

        /// <summary>A creature north of a door at z=5 is hurt by the player at the origin and runs
        /// south at it.</summary>
        private static TestHost DoorScene(string door = "place wood_door 0 5", string monster = "Greydwarf", params string[] before)
        {
            // Climbing is off so the creature cannot get past the door by going over it.
            var host = new TestHost(NoClimbing);
            // Setup lines such as config changes or extra pieces run before the door and monster
            // exist, so they are in force from the start.
            foreach (string line in before) host.Run(line);
            host.Run(door);
            // Placed at z=9, four metres north of the door at z=5, with the player on the far side
            // at the origin.
            host.Run("place " + monster + " 0 9");
            host.Run("hit " + monster + " damage=1");
            return host;
        }

        [Fact]
        public void AllowedMonsterOpensTheDoorAndWalksThrough()
        {
            using var host = DoorScene();
            // The plugin adds its door sensor component to the placed door.
            Assert.NotNull(Object.FindObjectsByType<Door>(FindObjectsSortMode.None).Single().GetComponent<SolriTia.Features.AI.MonsterDoorSensor>());
            host.Run("pass 3");
            // After three passes the door is open and the creature is below z=4, south of the door
            // at z=5, so it walked through.
            Assert.Equal(-1, DoorState());
            Assert.True(Live("Greydwarf").transform.position.z < 4f);
        }

        [Fact]
        public void KeyedDoorsOtherMonstersAndTheSwitchedOffSettingLeaveTheDoorShut()
        {
            // A door that needs a key item stays shut even for an allowed monster.
            using (var host = DoorScene("place wood_door 0 5 Door.m_keyItem=CryptKey"))
            {
                host.Run("pass 2");
                Assert.Equal(0, DoorState());
            }

            // A Neck is not allowed to open doors.
            using (var host = DoorScene(monster: "Neck"))
            {
                host.Run("pass 2");
                Assert.Equal(0, DoorState());
            }

            // The setting is off from before the door is placed; switching it on at runtime then
            // opens the door within one pass, so the setting is read live.
            using (var host = DoorScene(before: "config Enable Monster Door Interaction = false"))
            {
                host.Run("pass 2");
                Assert.Equal(0, DoorState());
                host.Run("config Enable Monster Door Interaction = true");
                host.Run("pass 1");
                Assert.Equal(-1, DoorState());
            }
        }

        [Fact]
        public void AWardedDoorBecomesTheMonstersTargetInsteadOfOpening()
        {
            // A ward placed at (3,3), beside the door at (0,5).
            using var host = DoorScene(before: "place guard_stone 3 3");
            host.Run("pass 1");
            Assert.Equal(0, DoorState());
            // Within one pass the door stays shut but is already reported as the primary target.
            Assert.Contains("primaryTarget=True", host.Run("inspect wood_door"));
            host.Run("pass 3");
            // Later the Greydwarf's static target is the door itself, not the player.
            Assert.Equal("wood_door", Utils.GetPrefabName(Ai("Greydwarf").m_targetStatic.gameObject));
        }

        /// <summary>The player stands on a 1.5 m rock; the Greydwarf below is hurt and runs at it.</summary>
        private static TestHost RockScene(params (string, string, string)[] config)
        {
            // Rock at z=6, Greydwarf at z=1, and the player moved onto the rock so the creature
            // must rise 1.5 m to reach it.
            var host = new TestHost(config);
            host.Run("place Rock_4 0 6");
            host.Run("place Greydwarf 0 1");
            host.Run("goto 0 6");
            host.Run("hit Greydwarf damage=1");
            return host;
        }

        [Fact]
        public void BlockedMonsterClimbsOntoTheRockOnlyWithClimbingOn()
        {
            using (var host = RockScene())
            {
                // The climb check's first time is staggered by the creature's instance id, so
                // the fastest rise within the first second is what counts.
                float rise = 0f;
                // Ten steps of 0.1 cover one second, keeping the largest vertical speed seen.
                for (int frame = 0; frame < 10; frame++)
                {
                    host.Run("pass 0.1");
                    rise = Mathf.Max(rise, Live("Greydwarf").m_body.linearVelocity.y);
                }

                // An upward speed above 8 means a climb launch, not ordinary walking.
                Assert.True(rise > 8f);
                host.Run("pass 2");
                // Two decimal places: the creature ends on the rock top at 1.5 m.
                Assert.Equal(1.5f, Live("Greydwarf").transform.position.y, 2);
            }

            using (var host = RockScene(NoClimbing))
            {
                host.Run("pass 2");
                // With climbing off it stays on the ground at y=0.
                Assert.Equal(0f, Live("Greydwarf").transform.position.y, 2);
            }
        }

        [Theory]
        [InlineData("true", 0f)]
        [InlineData("false", 1.5f)]
        public void StrandedClimberWalksBackDownToItsTakeoffGround(string descent, float height)
        {
            // Descent on: the stranded creature comes back to y=0. Off: it stays on the rock at
            // 1.5.
            using var host = RockScene((MonsterAi, "Enable Safe Ledge Descent (BMM)", descent));
            host.Run("pass 2");
            // Moving the player 60 m south leaves the creature on the rock with nothing to chase.
            host.Run("goto 0 -60");
            host.Run("pass 8");
            Assert.Equal(height, Live("Greydwarf").transform.position.y, 2);
        }

        /// <summary>A 4 m wall at z=5 stands between the Greydwarf (north) and the player at z.</summary>
        private static TestHost WallScene(float playerZ, params string[] before)
        {
            // Climbing is off so the 4 m wall can only be passed by going around it.
            var host = new TestHost(NoClimbing);
            foreach (string line in before) host.Run(line);
            host.Run("place woodwall 0 5");
            host.Run("place Greydwarf 0 9");
            // playerZ sets the player's distance behind the wall: -5 is ten metres south of it, 1
            // only four.
            host.Run("goto 0 " + playerZ);
            host.Run("hit Greydwarf damage=1");
            return host;
        }

        [Fact]
        public void PathRecoverySideStepsAStuckPursuerAroundTheWallWhenSwitchedOn()
        {
            using (var host = WallScene(-5f))
            {
                host.Run("pass 8");
                // Without path recovery the Greydwarf stays north of the wall at z=5.
                Assert.True(Live("Greydwarf").transform.position.z > 5f);
            }

            using (var host = WallScene(-5f, "config Enable Conservative Path Recovery = true"))
            {
                host.Run("pass 8");
                // With recovery switched on it ends south of z=4, around the wall.
                Assert.True(Live("Greydwarf").transform.position.z < 4f);
            }
        }

        [Fact]
        public void ADestroyedCreatureLeavesNoPursuitBehind()
        {
            // Debug Mode is on, and the test reads its summary from the file written under the
            // host's config folder.
            using var host = WallScene(-5f, "config Enable Conservative Path Recovery = true", "config Debug Mode = true");
            string summary = System.IO.Path.Combine(host.ConfigDir, "SolriTia-diagnostics", "MM_AiRuntimeSummary.txt");
            host.Run("pass 2");
            host.Run("mm_ai");
            // One stalled chase is tracked before the kill and none after it, so destroying the
            // creature removes its pursuit entry.
            Assert.Contains("MonsterPathRecoveryActivePursuits=1", System.IO.File.ReadAllText(summary));
            host.Run("killall");
            host.Run("mm_ai");
            Assert.Contains("MonsterPathRecoveryActivePursuits=0", System.IO.File.ReadAllText(summary));
        }

        [Fact]
        public void StalledPursuerTargetsTheBlockingWallAndReleasesItWhenTheWayIsClear()
        {
            // The player is at z=1, close behind the wall, so the stalled Greydwarf targets the
            // wall.
            using var host = WallScene(1f);
            host.Run("pass 4");
            MonsterAI ai = Ai("Greydwarf");
            Assert.Equal("woodwall", Utils.GetPrefabName(ai.m_targetStatic.gameObject));
            Assert.Null(ai.m_targetCreature);
            // (8,6) is north of the wall line at z=5, on the creature's side, so the way to the
            // player is clear.
            host.Run("goto 8 6");
            host.Run("pass 1");
            // The wall is released and the local player becomes the creature target again.
            Assert.Null(ai.m_targetStatic);
            Assert.Same(Player.m_localPlayer, ai.m_targetCreature);
        }

        [Fact]
        public void ObstacleTargetingSkipsFarPlayersAndNoMapWorlds()
        {
            // With the player at z=-5 the wall is never targeted, unlike at z=1 below.
            using (var host = WallScene(-5f))
            {
                host.Run("pass 4");
                Assert.Null(Ai("Greydwarf").m_targetStatic);
            }

            // The same close scene in a world with the NoMap key also gives no wall target.
            using (var host = WallScene(1f, "setkey NoMap"))
            {
                host.Run("pass 4");
                Assert.Null(Ai("Greydwarf").m_targetStatic);
            }
        }

        /// <summary>Two players (the host's at the origin, Peer1 3 m east); the Greydwarf 30 m north
        /// chases the host's player, which then steps 8 m west so that Peer1 is a little closer.</summary>
        private static string Retarget(params string[] lines)
        {
            // The host is created and disposed inside this helper; only the target's player name
            // leaves it.
            using var host = new TestHost();
            // Worked distances from the Greydwarf's spawn at (0,30): after goto -8 0 the host
            // player is √(64+900) ≈ 31.05 m away and Peer1 at (3,0) is √(9+900) ≈ 30.15 m.
            foreach (string line in new[] { "players 2", "place Greydwarf 0 30", "hit Greydwarf damage=1", "pass 2", "goto -8 0" }.Concat(lines))
                host.Run(line);
            host.Run("pass 1");
            // The cast expects a player target; the name tells which of the two is chased.
            return ((Player)Ai("Greydwarf").m_targetCreature).GetPlayerName();
        }

        [Fact]
        public void HysteresisKeepsTheTargetUnlessSwitchedOffOrJustHurt()
        {
            // By default the Greydwarf keeps chasing the host's player "Tester" although Peer1 is
            // closer.
            Assert.Equal("Tester", Retarget());
            // With hysteresis off it switches to the closer Peer1.
            Assert.Equal("Peer1", Retarget("config Enable Conservative Target Hysteresis = false"));
            // A fresh hit just before the final pass also lets it switch.
            Assert.Equal("Peer1", Retarget("hit Greydwarf damage=1"));
        }

        /// <summary>A fed, tamed Wolf set to Stay (or left to roam).</summary>
        private static TestHost TamedWolf(bool stay, params (string, string, string)[] config)
        {
            // The Diagnostics settings come first; the test's own overrides follow them.
            var host = new TestHost(TestHost.Diagnostics.Concat(config).ToArray());
            // Spawn, tame, drop meat and let 12 passes go by so the wolf can eat.
            foreach (string line in new[] { "spawn Wolf", "tame", "drop RawMeat 5", "pass 12" }) host.Run(line);
            // Alt held while interacting sets the first stance, Stay; keys none releases the
            // modifier for later commands.
            if (stay) host.Run("keys Alt");
            if (stay) host.Run("interact Wolf");
            host.Run("keys none");
            return host;
        }

        /// <summary>The update mode mm_ai counts the one tamed creature in.</summary>
        private static string Mode(TestHost host)
        {
            string summary = host.Run("mm_ai");
            // Exactly one of aiFull=1, aiFar=1 or aiRest=1 must appear; Single throws on none or
            // several, so this relies on one tamed creature.
            return new[] { "Full", "Far", "Rest" }.Single(mode => summary.Contains("ai" + mode + "=1"));
        }

        [Fact]
        public void IdleStayingTameFarFromPlayersRestsUntilHit()
        {
            using var host = TamedWolf(true);
            // Creature Optimization log lines appear when the diagnostics settings are on.
            Assert.Contains("[Creature Optimization] ", host.Log);
            host.Run("goto 30 0");
            host.Run("pass 10");
            // Thirty metres away, staying and idle, the wolf drops to Rest.
            Assert.Equal("Rest", Mode(host));
            host.Run("hit Wolf damage=1");
            // Being hit brings it straight back to Full.
            Assert.Equal("Full", Mode(host));
        }

        [Fact]
        public void RoamingTameBeyondTheFarDistanceIsThrottledUnlessSwitchedOff()
        {
            using (var host = TamedWolf(false))
            {
                host.Run("goto 70 0");
                host.Run("pass 2");
                // A roaming tame 70 m away runs in Far mode.
                Assert.Equal("Far", Mode(host));
            }

            using (var host = TamedWolf(false, ("35 - Creature Performance", "Throttle Far Tamed Creatures", "false")))
            {
                host.Run("goto 70 0");
                host.Run("pass 2");
                // With the throttle setting off the same wolf stays in Full.
                Assert.Equal("Full", Mode(host));
            }
        }
    }
}
