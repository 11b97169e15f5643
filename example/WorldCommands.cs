// The host's commands for setting up a scene and watching creatures move: placing any prefab at
// a point (doors, walls, wards, rocks, creatures), changing a plugin setting while the game runs
// (as the in-game configuration manager does) and printing what a creature's AI is doing.
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using BepInEx.Configuration;
using UnityEngine;
using static Host.HostCommands;
using Object = UnityEngine.Object;

namespace Host
{
    public static class WorldCommands
    {
        private static HostSession s_session;

        public static void Register(HostSession session)
        {
            s_session = session;
            HostCommands.Add("place", "place <prefab> <x> <z> [turn degrees] [Component.field=value ...]: places the prefab on the ground at that point.", Place);
            HostCommands.Add("config", "config <setting name> = <value>: changes one of the plugin's settings now.", Config);
            HostCommands.Add("ai", "ai <creature>: what the AI of the nearest such creature is doing.", Ai);
        }

        private static string V(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";

        /// <summary>The height of the highest ground or rock at that point, 0 where there is none.</summary>
        public static float GroundAt(float x, float z) =>
            Physics.Raycast(new Vector3(x, 1000f, z), Vector3.down, out RaycastHit hit, 2000f, LayerMask.GetMask("terrain", "static_solid"))
                ? hit.point.y
                : 0f;

        private static void Place(Terminal.ConsoleEventArgs args)
        {
            if (HostCommands.Usage(args, 4, "place <prefab> <x> <z> [turn degrees] [Component.field=value ...]")) return;
            GameObject prefab = ZNetScene.instance.GetPrefab(args.Args[1]);
            if (prefab == null || !float.TryParse(args.Args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) ||
                !float.TryParse(args.Args[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float z))
            {
                args.Context.AddString(prefab == null ? "Missing object " + args.Args[1] : "Usage: place <prefab> <x> <z> [turn degrees] [Component.field=value ...]");
                return;
            }

            int next = 4;
            if (args.Length > 4 && float.TryParse(args.Args[4], NumberStyles.Float, CultureInfo.InvariantCulture, out float turn)) next = 5;
            else turn = 0f;
            GameObject go = Object.Instantiate(prefab, new Vector3(x, GroundAt(x, z), z), Quaternion.Euler(0f, turn, 0f));
            for (int i = next; i < args.Length; i++)
            {
                string[] pair = args.Args[i].Split('=', 2);
                string[] path = pair[0].Split('.', 2);
                Component component = path.Length == 2 && pair.Length == 2 ? go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == path[0]) : null;
                if (component == null)
                {
                    args.Context.AddString("No component field " + args.Args[i]);
                    continue;
                }

                JsonNode value;
                try
                {
                    value = JsonNode.Parse(pair[1]);
                }
                catch (JsonException)
                {
                    value = JsonValue.Create(pair[1]);
                }

                s_session.World.SetObjectFields(component, new JsonObject { [path[1]] = value });
            }

            args.Context.AddString("Placed " + prefab.name + " at " + V(go.transform.position));
        }

        private static void Config(Terminal.ConsoleEventArgs args)
        {
            string line = string.Join(" ", args.Args.Skip(1));
            int eq = line.LastIndexOf('=');
            if (eq < 0)
            {
                args.Context.AddString("Usage: config <setting name> = <value>");
                return;
            }

            string key = line.Substring(0, eq).Trim();
            ConfigFile file = s_session.Plugin.Config;
            ConfigDefinition definition = file.Keys.FirstOrDefault(k => k.Key == key);
            if (definition == null)
            {
                args.Context.AddString("No setting named " + key);
                return;
            }

            ConfigEntryBase entry = file[definition];
            entry.SetSerializedValue(line.Substring(eq + 1).Trim());
            args.Context.AddString("[" + definition.Section + "] " + key + " = " + entry.GetSerializedValue());
        }

        private static void Ai(Terminal.ConsoleEventArgs args)
        {
            if (HostCommands.Usage(args, 2, "ai <creature>")) return;
            Character creature = HostCommands.FindLive(args.Args[1]);
            BaseAI ai = creature != null ? creature.GetBaseAI() : null;
            if (ai == null)
            {
                args.Context.AddString("No live creature with AI named " + args.Args[1]);
                return;
            }

            MonsterAI monster = ai as MonsterAI;
            string Name(Component c) => c is Player player ? "Player " + player.GetPlayerName() : c != null ? Utils.GetPrefabName(c.gameObject) : "none";
            args.Context.AddString(Utils.GetPrefabName(creature.gameObject) + " at " + V(creature.transform.position) + ": alerted=" + ai.IsAlerted() +
                                   " target=" + Name(ai.GetTargetCreature()) + " targetStatic=" + Name(monster != null ? monster.m_targetStatic : null) +
                                   " moveDir=" + V(creature.GetMoveDir()) + " velocity=" + V(creature.m_body != null ? creature.m_body.linearVelocity : Vector3.zero) +
                                   " onGround=" + creature.IsOnGround() + " foundPath=" + ai.FoundPath());
        }
    }
}
