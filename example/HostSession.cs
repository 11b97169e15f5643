// The host session: loads the plugin as the mod loader does, boots a world from its data file
// in the game's start-up order, and hands typed lines to the game's console. Everything the
// plugin and the game print goes to one output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using BepInEx;
using UnityEngine;
using UnityEngine.Audio;
using Object = UnityEngine.Object;

namespace Host
{
    public sealed class HostSession : IDisposable
    {
        public readonly WorldData World;
        public readonly BaseUnityPlugin Plugin;
        public Terminal Console { get; private set; }
        public Player Player { get; private set; }
        private readonly Action<string> _output;

        private HostSession(string worldPath, Action<string> output)
        {
            _output = output;
            World = new WorldData(worldPath);
            Plugin = Loader.LoadPlugins(typeof(SolriTia.Launch).Assembly).FirstOrDefault();
        }

        /// <summary>Starts the plugin and boots the world. <paramref name="configPath"/> is the
        /// loader's config folder; output gets every line printed.</summary>
        public static HostSession Start(string worldPath, string configPath, Action<string> output)
        {
            Paths.ConfigPath = configPath;
            Debug.Sink = output;
            BepInEx.Logging.Logger.Sink = output;
            MessageHud.Sink = output;
            Terminal.Sink = output;
            UnityEngine.Random.InitState(12345);
            var session = new HostSession(worldPath, output);
            session.Boot();
            return session;
        }

        private GameObject Inactive(string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            foreach (Type type in components) go.AddComponent(type);
            return go;
        }

        private void Boot()
        {
            new ZDOMan(1L);
            World.BuildPrefabs();
            JsonObject net = World["network"] as JsonObject;
            ZNet.IsSinglePlayer = true;

            // Game.Awake, with the session objects beside it.
            GameObject main = Inactive("_GameMain", typeof(Game), typeof(ZNet), typeof(ZoneSystem), typeof(EnvMan), typeof(MessageHud), typeof(RandEventSystem));
            if (net != null) World.SetObjectFields(main.GetComponent<ZNet>(), net, "players");
            if (World["globalKeys"] is JsonArray keys)
                foreach (JsonNode key in keys) main.GetComponent<ZoneSystem>().m_globalKeys.Add((string)key);
            if (World["events"] is JsonArray events)
                main.GetComponent<RandEventSystem>().m_events = (List<RandomEvent>)World.Convert(events, typeof(List<RandomEvent>), null);
            main.SetActive(true);

            GameObject objectDb = Inactive("ObjectDB", typeof(ObjectDB));
            objectDb.GetComponent<ObjectDB>().m_items = new List<GameObject>(World.Items);
            objectDb.GetComponent<ObjectDB>().m_recipes = new List<Recipe>(World.Recipes);
            objectDb.SetActive(true);

            GameObject scene = Inactive("_NetScene", typeof(ZNetScene));
            scene.GetComponent<ZNetScene>().m_prefabs = new List<GameObject>(World.PrefabOrder);
            scene.SetActive(true);

            foreach (JsonNode node in World.Array("scene")) World.CreateSceneObject(node.AsObject());

            GameObject spawnSystem = Inactive("_SpawnSystem", typeof(SpawnSystem));
            foreach (JsonNode node in World.Array("spawnLists"))
            {
                GameObject listObject = Inactive((string)node["name"] ?? "SpawnList", typeof(SpawnSystemList));
                World.SetObjectFields(listObject.GetComponent<SpawnSystemList>(), node.AsObject(), "name");
                listObject.SetActive(true);
                spawnSystem.GetComponent<SpawnSystem>().m_spawnLists.Add(listObject.GetComponent<SpawnSystemList>());
            }

            spawnSystem.SetActive(true);

            GameObject audio = Inactive("_AudioMan", typeof(AudioMan));
            var mixer = new AudioMixer { name = "Master" };
            mixer.outputAudioMixerGroup = new AudioMixerGroup { name = "Master", audioMixer = mixer };
            audio.GetComponent<AudioMan>().m_masterMixer = mixer;
            audio.SetActive(true);

            Localization.instance.SetupLanguage((string)World["language"] ?? "English");
            new GameObject("_FejdStartup").AddComponent<FejdStartup>().SetupGui();

            Console = Inactive("_Console", typeof(Terminal)).GetComponent<Terminal>();
            Console.gameObject.SetActive(true);
            HostCommands.Register(this);
            TamingCommands.Register(this);
            WorldCommands.Register(this);

            new GameObject("_GameCamera").AddComponent<GameCamera>();
            Player = SpawnPlayer();
            // A world that says how many players are online is a multiplayer one.
            if (net != null && net["players"] is JsonValue count) SetOnlinePlayers((int)count);
            PlayerLoop.Frame(0f);
        }

        private readonly List<Player> _remotePlayers = new List<Player>();

        /// <summary>Makes the world a multiplayer server with this many players online: the
        /// host's own player, and a peer for each other player, whose character stands beside
        /// the host's player.</summary>
        public void SetOnlinePlayers(int players)
        {
            ZNet.IsSinglePlayer = false;
            ZNet.instance.m_peers.Clear();
            foreach (Player remote in _remotePlayers) Object.Destroy(remote.gameObject);
            _remotePlayers.Clear();
            GameObject prefab = World.Prefabs.TryGetValue("Player", out GameObject p) ? p : null;
            for (int i = 1; i < players; i++)
            {
                var peer = new ZNetPeer { m_uid = 1000 + i, m_playerName = "Peer" + i };
                if (prefab != null && Player != null)
                {
                    GameObject go = Object.Instantiate(prefab, Player.transform.position + Vector3.right * (3f * i), Quaternion.identity);
                    Player remote = go.GetComponent<Player>();
                    remote.m_playerName = peer.m_playerName;
                    remote.m_nview.GetZDO().Set(ZDOVars.s_playerID, 1000L + i);
                    remote.m_nview.GetZDO().Set(ZDOVars.s_playerName, peer.m_playerName);
                    peer.m_characterID = remote.GetZDOID();
                    _remotePlayers.Add(remote);
                }

                ZNet.instance.m_peers.Add(peer);
            }
        }

        private Player SpawnPlayer()
        {
            if (!World.Prefabs.TryGetValue("Player", out GameObject prefab)) return null;
            JsonObject spawn = World["player"] as JsonObject;
            Vector3 position = spawn != null && spawn["position"] != null ? (Vector3)World.Convert(spawn["position"], typeof(Vector3), null) : Vector3.zero;
            GameObject go = Object.Instantiate(prefab, position, Quaternion.identity);
            Player player = go.GetComponent<Player>();
            Player.m_localPlayer = player;
            return player;
        }

        /// <summary>Hands one typed line to the game's console.</summary>
        public void Run(string line)
        {
            if (string.IsNullOrWhiteSpace(line)) return;
            Console.TryRunCommand(line.Trim());
            // A frame passes with each typed line, as it does in the game.
            PlayerLoop.Frame(0f);
        }

        /// <summary>Unloads the plugin (its OnDestroy unpatches and cleans up) and removes every
        /// object of the world, so the next session starts from nothing.</summary>
        public void Dispose()
        {
            Loader.Unload(Plugin);
            foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.transform.parent == null))
                Object.DestroyImmediate(go);
            foreach (Object o in Resources.FindObjectsOfTypeAll<Object>()) Object.DestroyImmediate(o);
            PlayerLoop.Reset();
            Localization.Reset();
            Terminal.commands.Clear();
        }
    }
}
