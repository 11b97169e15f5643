// The host's own console commands: the game console commands and player actions the plugin's
// jobs need to be reached, registered beside the plugin's mm_* commands. Each goes through the
// game stand-in's own flow (Instantiate and Awake, Character.Damage, the event system, the clock).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Console commands that act on the game objects directly. Each handler checks its words with
    /// Usage and finds its target by prefab name near the local player. It acts through the game's
    /// own calls, and where an effect has to settle it runs one PlayerLoop frame before printing
    /// the outcome to the console that ran it.
    /// </summary>
    public static class HostCommands
    {
        /// <summary>
        /// These are the names accepted on the left of type=amount in hit. Each is read back as the
        /// field m_&lt;name&gt; of HitData.DamageTypes, so "damage" sets m_damage and "blunt" sets
        /// m_blunt.
        /// </summary>
        private static readonly string[] DamageTypes = { "damage", "blunt", "slash", "pierce", "chop", "pickaxe", "fire", "frost", "lightning", "poison", "spirit" };

        /// <summary>
        /// Register sets this, and the players command reaches SetOnlinePlayers through it, so
        /// Register must run before any command is typed.
        /// </summary>
        private static HostSession s_session;

        public static void Register(HostSession session)
        {
            // Add keeps nothing it creates, so constructing a ConsoleCommand alone must make it
            // reachable by name, as the tab command's lookup in Terminal.commands relies on.
            s_session = session;
            Add("spawn", "spawn <prefab> [count] [level]: spawns creatures or items in front of the player.", Spawn);
            Add("killall", "killall: kills every creature near the player (not players, not tamed ones).", KillAll);
            Add("event", "event <name>: starts that random event at the player.", StartEvent);
            Add("randomevent", "randomevent: asks the event system to start a random event.", RandomEvent);
            Add("setkey", "setkey <key>: sets a world global key.", args =>
            {
                if (Usage(args, 2, "setkey <key>")) return;
                // The key is passed on exactly as typed, with no change of case.
                ZoneSystem.instance.SetGlobalKey(args.Args[1]);
                args.Context.AddString("Global key set: " + args.Args[1]);
            });
            Add("pass", "pass <seconds>: lets time pass.", Pass);
            Add("hit", "hit <target|player> <type>=<amount>... [from <attacker>]: one hit, e.g. hit Troll blunt=20.", Hit);
            Add("players", "players <n>: makes the world a multiplayer server with n players online.", Players);
            Add("attack", "attack <creature> <attack item>: the creature uses that attack now.", Attack);
            Add("attacks", "attacks <creature>: the attack items its AI may choose at its health now.", Attacks);
            Add("build", "build <piece> [by <player>]: builds a piece from the Hammer in front of the player.", Build);
            Add("remove", "remove <piece>: the player looks at that piece and removes it.", Remove);
            Add("inspect", "inspect <prefab>: the live creature of that prefab nearest the player, else the prefab.", Inspect);
            Add("tab", "tab <command>: the TAB options of a console command.", Tab);
        }

        /// <summary>
        /// Every host command is made with the same fixed flag values, and the created object is
        /// discarded.
        /// </summary>
        internal static void Add(string name, string description, Terminal.ConsoleEvent action) =>
            new Terminal.ConsoleCommand(name, description, action, false, false, false, false, false, false, null, false, false, false);

        /// <summary>
        /// Formats with at most two decimals in the invariant culture and drops trailing zeros:
        /// 3.14159 prints 3.14, 12.50 prints 12.5 and 20 prints 20.
        /// </summary>
        internal static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

        internal static bool Usage(Terminal.ConsoleEventArgs args, int min, string usage)
        {
            // args.Length counts the command word too, so min 2 means one argument. Callers return
            // at once when this prints the usage line and returns true.
            if (args.Length >= min) return false;
            args.Context.AddString("Usage: " + usage);
            return true;
        }

        internal static Player LocalPlayer => Player.m_localPlayer;

        /// <summary>The live creature made from the prefab that is nearest the player.</summary>
        public static Character FindLive(string prefab)
        {
            // The word player picks the local player itself, whatever its prefab name.
            if (prefab == "player") return LocalPlayer;
            // With no local player, distances are measured from the world origin.
            Vector3 from = LocalPlayer != null ? LocalPlayer.transform.position : Vector3.zero;
            // Dead characters are skipped, and OrderBy is stable, so equal distances keep the
            // order of GetAllCharacters. The result is null when nothing matches.
            return Character.GetAllCharacters()
                .Where(c => c != null && !c.IsDead() && Utils.GetPrefabName(c.gameObject) == prefab)
                .OrderBy(c => Vector3.Distance(c.transform.position, from))
                .FirstOrDefault();
        }

        private static void Spawn(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "spawn <prefab> [count] [level]")) return;
            GameObject prefab = ZNetScene.instance.GetPrefab(args.Args[1]);
            if (prefab == null)
            {
                args.Context.AddString("Missing object " + args.Args[1]);
                return;
            }

            // A count or level below 1 becomes 1, and a word that is not an integer falls back to
            // 1: spawn Troll 0 abc spawns one Troll at level 1.
            int count = args.Length > 2 && int.TryParse(args.Args[2], out int c) ? Math.Max(1, c) : 1;
            int level = args.Length > 3 && int.TryParse(args.Args[3], out int l) ? Math.Max(1, l) : 1;
            Transform player = LocalPlayer.transform;
            for (int i = 0; i < count; i++)
            {
                // Each copy stands 2 units ahead of the player and another 1.5 units along world
                // +x per index, so three copies sit at x offsets 0, 1.5 and 3.
                Vector3 pos = player.position + player.forward * 2f + Vector3.right * (i * 1.5f);
                GameObject go = Object.Instantiate(prefab, pos, Quaternion.identity);
                Character character = go.GetComponent<Character>();
                // Level 1 leaves the prefab's own level alone, and objects without a Character,
                // such as items, ignore the level.
                if (character != null && level > 1) character.SetLevel(level);
            }

            args.Context.AddString("Spawned " + count + " x " + prefab.name + (level > 1 ? " level " + level : ""));
        }

        private static void Pass(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "pass <seconds>")) return;
            float seconds = float.Parse(args.Args[1], CultureInfo.InvariantCulture);
            PlayerLoop.Advance(seconds);
            // The reply shows Time.time as read after PlayerLoop.Advance returns.
            args.Context.AddString("Time passed: " + F(seconds) + "s (time " + F(Time.time) + ")");
        }

        private static void Hit(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 3, "hit <target|player> <type>=<amount>... [from <attacker>]")) return;
            // Because FindLive is used, the target word player hits the local player.
            Character target = FindLive(args.Args[1]);
            if (target == null)
            {
                args.Context.AddString("No live " + args.Args[1]);
                return;
            }

            var hit = new HitData();
            // The attacker is the local player unless a from word names another live creature.
            Character attacker = LocalPlayer;
            for (int i = 2; i < args.Length; i++)
            {
                // The word from consumes the next word as the attacker. A trailing from with no
                // name after it falls through to the pair check and is rejected as unknown damage.
                if (args.Args[i] == "from" && i + 1 < args.Length)
                {
                    attacker = FindLive(args.Args[++i]);
                    if (attacker == null)
                    {
                        args.Context.AddString("No live " + args.Args[i]);
                        return;
                    }

                    continue;
                }

                string[] pair = args.Args[i].Split('=');
                // Each remaining word must be exactly one type=amount pair with a listed type and
                // an invariant-culture float. blunt=20 is accepted, while blunt=2,5 or fire:3
                // stops the command before any damage is done.
                if (pair.Length != 2 || !DamageTypes.Contains(pair[0]) || !float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float amount))
                {
                    args.Context.AddString("Unknown damage '" + args.Args[i] + "'; types: " + string.Join(", ", DamageTypes));
                    return;
                }

                // The damages are read out as an object so that the reflected SetValue changes
                // that boxed copy, which is then written back into hit. A repeated type overwrites
                // the earlier one: blunt=5 blunt=7 leaves 7.
                object damages = hit.m_damage;
                typeof(HitData.DamageTypes).GetField("m_" + pair[0]).SetValue(damages, amount);
                hit.m_damage = (HitData.DamageTypes)damages;
            }

            hit.SetAttacker(attacker);
            string name = Utils.GetPrefabName(target.gameObject);
            // Health and the set of live item drops are taken before the hit, so the reply can
            // show the damage taken and Dropped can tell which items appeared afterwards.
            float before = target.GetHealth();
            HashSet<ItemDrop> itemsBefore = LiveItems();
            target.Damage(hit);
            // One frame runs before the result is read, so whatever the hit leaves to the frame
            // loop has already happened.
            PlayerLoop.Frame(0f);
            // Unity's == reports a destroyed target as null, so a creature removed on death counts
            // as died. Its damage is then given as its whole health before the hit.
            if (target == null || target.IsDead())
                args.Context.AddString("Hit " + name + ": took " + F(before) + ", died; dropped: " + Dropped(itemsBefore));
            else
                args.Context.AddString("Hit " + name + ": took " + F(before - target.GetHealth()) + ", health " + F(target.GetHealth()) + "/" + F(target.GetMaxHealth()));
        }

        /// <summary>
        /// This is an unsorted snapshot of the scene's ItemDrops, used as the before set for
        /// Dropped.
        /// </summary>
        private static HashSet<ItemDrop> LiveItems() => new HashSet<ItemDrop>(Object.FindObjectsByType<ItemDrop>(FindObjectsSortMode.None));

        private static string Dropped(HashSet<ItemDrop> before)
        {
            // Items present now but absent from the snapshot are named by prefab with their stack,
            // as in "Wood x2, Stone x1". An item that was already there is never listed, even if
            // its stack grew.
            var dropped = Object.FindObjectsByType<ItemDrop>(FindObjectsSortMode.None).Where(i => !before.Contains(i))
                .Select(i => Utils.GetPrefabName(i.gameObject) + " x" + i.m_itemData.m_stack).ToList();
            return dropped.Count == 0 ? "nothing" : string.Join(", ", dropped);
        }

        private static void KillAll(Terminal.ConsoleEventArgs args)
        {
            Vector3 from = LocalPlayer.transform.position;
            // Only non-player, untamed, living characters within 50 units of the local player are
            // taken. The list is built before the loop, so the hits run over a fixed set and Count
            // reports how many were hit.
            var victims = Character.GetAllCharacters().Where(c => c != null && !c.IsPlayer() && !c.IsTamed() && !c.IsDead() && Vector3.Distance(c.transform.position, from) < 50f).ToList();
            HashSet<ItemDrop> itemsBefore = LiveItems();
            foreach (Character victim in victims)
            {
                var hit = new HitData();
                // A fresh HitData with no attacker, carrying plain damage only.
                hit.m_damage.m_damage = 1e10f;
                victim.Damage(hit);
            }

            // The frame runs before Dropped, so drops made by the deaths are counted.
            PlayerLoop.Frame(0f);
            args.Context.AddString("Killed " + victims.Count + " monsters; dropped: " + Dropped(itemsBefore));
        }

        private static void StartEvent(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "event <name>")) return;
            // The bool tells whether an event of that name was found. The event is placed at the
            // player's position.
            if (!RandEventSystem.instance.SetRandomEventByName(args.Args[1], LocalPlayer.transform.position))
                args.Context.AddString("Random event not found: " + args.Args[1]);
            else
                args.Context.AddString("Event started: " + args.Args[1]);
        }

        private static void RandomEvent(Terminal.ConsoleEventArgs args)
        {
            // StartRandomEvent returns nothing, so the active event is compared before and after.
            // If an event was already running and is still the active one, the reply says none
            // started.
            RandomEvent before = RandEventSystem.instance.GetActiveEvent();
            RandEventSystem.instance.StartRandomEvent();
            RandomEvent now = RandEventSystem.instance.GetActiveEvent();
            args.Context.AddString(now != null && now != before ? "Random event started: " + now.m_name : "No random event started");
        }

        private static void Players(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "players <n>")) return;
            // Values below 1 become 1, which SetOnlinePlayers turns into no peers, so only the
            // host's player is online.
            int players = Math.Max(1, int.Parse(args.Args[1], CultureInfo.InvariantCulture));
            s_session.SetOnlinePlayers(players);
            // The count is read back from ZNet rather than echoed from the input.
            args.Context.AddString("Multiplayer server with " + ZNet.instance.GetNrOfPlayers() + " player(s) online");
        }

        private static bool FindAttacker(Terminal.ConsoleEventArgs args, out Humanoid creature, out MonsterAI ai)
        {
            // The check succeeds only for a live Humanoid that has a MonsterAI. On failure the
            // reason is printed and ai is null.
            creature = FindLive(args.Args[1]) as Humanoid;
            ai = creature != null ? creature.GetComponent<MonsterAI>() : null;
            if (ai != null) return true;
            args.Context.AddString("No live attacking creature " + args.Args[1]);
            return false;
        }

        private static void Attack(Terminal.ConsoleEventArgs args)
        {
            // The || operator short-circuits, so FindAttacker reads Args[1] only after Usage has
            // confirmed there are enough words.
            if (Usage(args, 3, "attack <creature> <attack item>") || !FindAttacker(args, out Humanoid creature, out MonsterAI ai)) return;
            // The attack is chosen by the exact prefab name of each attack item's drop prefab.
            ItemDrop.ItemData item = MonsterAI.GetAttackItems(creature).FirstOrDefault(i => Utils.GetPrefabName(i.m_dropPrefab) == args.Args[2]);
            if (item == null)
            {
                args.Context.AddString(args.Args[1] + " has no attack " + args.Args[2]);
                return;
            }

            // Comparing health across the attack and one frame shows damage to the local player
            // only, never to other characters.
            float before = LocalPlayer.GetHealth();
            ai.DoAttack(creature, item);
            PlayerLoop.Frame(0f);
            args.Context.AddString(args.Args[1] + " used " + args.Args[2] + (LocalPlayer.GetHealth() < before ? "; player took " + F(before - LocalPlayer.GetHealth()) : ""));
        }

        private static void Attacks(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "attacks <creature>") || !FindAttacker(args, out Humanoid creature, out MonsterAI ai)) return;
            // CanUseAttack is asked with a null second argument for each attack item. When no item
            // passes, nothing follows "may use:".
            var usable = MonsterAI.GetAttackItems(creature).Where(i => ai.CanUseAttack(i, null)).Select(i => Utils.GetPrefabName(i.m_dropPrefab));
            // Health is given as a percentage: 150 of 300 prints 50.
            args.Context.AddString(args.Args[1] + " at " + F(100f * creature.GetHealth() / creature.GetMaxHealth()) + "% health may use: " + string.Join(", ", usable));
        }

        private static void Build(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "build <piece> [by <player>]")) return;
            // by <player> needs both words and is matched exactly against player names. Otherwise
            // the local player builds, and a third word alone is ignored.
            Player builder = args.Length > 3 && args.Args[2] == "by"
                ? Player.GetAllPlayers().FirstOrDefault(p => p.GetPlayerName() == args.Args[3])
                : LocalPlayer;
            ItemDrop hammer = ZNetScene.instance.GetPrefab("Hammer")?.GetComponent<ItemDrop>();
            // The piece must be one of the Hammer's build pieces, matched by GameObject name. A
            // missing Hammer prefab, ItemDrop or piece table leaves piece null through the ?.
            // chain.
            GameObject piece = hammer?.m_itemData.m_shared.m_buildPieces?.m_pieces.FirstOrDefault(p => p != null && p.name == args.Args[1]);
            if (builder == null || piece == null)
            {
                args.Context.AddString(builder == null ? "No player " + args.Args[3] : "The Hammer cannot build " + args.Args[1]);
                return;
            }

            // The piece is placed 3 units ahead of the builder with no rotation, through the
            // builder's own PlacePiece. A null return is reported as not built.
            Piece placed = builder.PlacePiece(piece.GetComponent<Piece>(), builder.transform.position + builder.transform.forward * 3f, Quaternion.identity);
            args.Context.AddString(placed != null ? "Built " + args.Args[1] + " by " + builder.GetPlayerName() : "Could not build " + args.Args[1]);
        }

        private static void Remove(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "remove <piece>")) return;
            // Takes the nearest Piece of that prefab name to the local player, at any distance.
            Piece piece = Object.FindObjectsByType<Piece>(FindObjectsSortMode.None).Where(p => Utils.GetPrefabName(p.gameObject) == args.Args[1])
                .OrderBy(p => Vector3.Distance(p.transform.position, LocalPlayer.transform.position)).FirstOrDefault();
            if (piece == null)
            {
                args.Context.AddString("No " + args.Args[1] + " to remove");
                return;
            }

            // The player looks at the piece from eye height, and presses remove.
            Transform camera = GameCamera.instance.transform;
            camera.position = LocalPlayer.transform.position + Vector3.up * 1.5f;
            camera.rotation = Quaternion.LookRotation(piece.transform.position + Vector3.up - camera.position);
            HashSet<ItemDrop> itemsBefore = LiveItems();
            // RemovePiece is non-public, so it is found by reflection and invoked on the local
            // player with no arguments.
            typeof(Player).GetMethod("RemovePiece", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(LocalPlayer, null);
            PlayerLoop.Frame(0f);
            // Success means the piece object was destroyed by the end of the frame, which Unity's
            // == reports as null.
            args.Context.AddString(piece == null ? "Removed " + args.Args[1] + "; dropped: " + Dropped(itemsBefore) : args.Args[1] + " was not removed");
        }

        private static void Tab(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "tab <command>")) return;
            // The typed name is lowercased before the lookup, so tab SPAWN finds spawn.
            if (!Terminal.commands.TryGetValue(args.Args[1].ToLowerInvariant(), out Terminal.ConsoleCommand command))
            {
                args.Context.AddString("Unknown command: " + args.Args[1]);
                return;
            }

            // A command with no fetcher, or whose fetcher returns null, shows none.
            List<string> options = command.TabOptionsFetcher?.Invoke() ?? new List<string>();
            args.Context.AddString("TAB options for " + command.Command + ": " + (options.Count == 0 ? "none" : string.Join(", ", options)));
        }

        private static void Inspect(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "inspect <prefab>")) return;
            string name = args.Args[1];
            // A live creature wins over every other view, and the word player describes the local
            // player.
            Character live = FindLive(name);
            if (live != null)
            {
                args.Context.AddString(Describe(live));
                return;
            }

            // Without a ZNetScene there is no prefab to fall back to.
            GameObject prefab = ZNetScene.instance != null ? ZNetScene.instance.GetPrefab(name) : null;
            if (prefab == null)
            {
                args.Context.AddString("No prefab named " + name);
                return;
            }

            // Live objects of the prefab that are no creature: how many, and the nearest one's ZDO.
            ZNetView[] objects = Object.FindObjectsByType<ZNetView>(FindObjectsSortMode.None).Where(v => Utils.GetPrefabName(v.gameObject) == name && v.IsValid())
                .OrderBy(v => Vector3.Distance(v.transform.position, LocalPlayer.transform.position)).ToArray();
            // The views were ordered by distance, so the first one is the nearest. primaryTarget
            // and randomTarget are appended only when it is a piece.
            if (objects.Length > 0)
            {
                Piece piece = objects[0].GetComponent<Piece>();
                args.Context.AddString(name + " x" + objects.Length + " live; nearest #" + objects[0].GetZDO().m_uid.ID + " at " + objects[0].transform.position + " zdo={" +
                                       string.Join(", ", objects[0].GetZDO().Values().Select(p => p.Key + "=" + Format(p.Value))) + "}" +
                                       (piece != null ? " primaryTarget=" + piece.m_primaryTarget + " randomTarget=" + piece.m_randomTarget : ""));
                return;
            }

            // With nothing live, the prefab itself is described: creature stats from its Character
            // if it has one, then the type names of its components other than Transform.
            var sb = new StringBuilder(name + " (prefab):");
            Character character = prefab.GetComponent<Character>();
            if (character != null)
                sb.Append(" name=\"" + Localization.instance.Localize(character.m_name) + "\" health=" + F(character.m_health) + " faction=" + character.m_faction + " boss=" + character.m_boss);
            sb.Append(" components=[" + string.Join(",", prefab.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name)) + "]");
            args.Context.AddString(sb.ToString());
        }

        /// <summary>One live creature's state: its name, health, level, faction, boss flag, scale,
        /// speed and damage modifiers, and the values on its ZDO.</summary>
        public static string Describe(Character c)
        {
            // The line starts with the prefab name and the character's ZDOID number.
            var sb = new StringBuilder(Utils.GetPrefabName(c.gameObject) + " #" + c.GetZDOID().ID + ":");
            sb.Append(" name=\"" + c.GetHoverName() + "\"");
            sb.Append(" health=" + F(c.GetHealth()) + "/" + F(c.GetMaxHealth()));
            sb.Append(" level=" + c.GetLevel() + " faction=" + c.m_faction + " boss=" + c.IsBoss() + " tamed=" + c.IsTamed());
            Transform visual = c.transform.Find("Visual");
            // visualScale appears only when there is a child named Visual. Both scales report only
            // the x axis.
            sb.Append(" scale=" + F(c.transform.localScale.x) + (visual != null ? " visualScale=" + F(visual.localScale.x) : "") + " speed=" + F(c.m_speed) + "/" + F(c.m_runSpeed));
            HitData.DamageModifiers m = c.m_damageModifiers;
            sb.Append(" modifiers=blunt:" + m.m_blunt + ",slash:" + m.m_slash + ",pierce:" + m.m_pierce + ",fire:" + m.m_fire + ",frost:" + m.m_frost
                      + ",lightning:" + m.m_lightning + ",poison:" + m.m_poison + ",spirit:" + m.m_spirit);
            // Status effects are listed by object name, and only when any are active.
            if (c.GetSEMan().m_statusEffects.Count > 0) sb.Append(" effects=[" + string.Join(",", c.GetSEMan().m_statusEffects.Select(s => s.name)) + "]");
            // ZDO values are printed only when the character has a network view with a ZDO.
            ZDO zdo = c.m_nview != null ? c.m_nview.GetZDO() : null;
            if (zdo != null) sb.Append(" zdo={" + string.Join(", ", zdo.Values().Select(p => p.Key + "=" + Format(p.Value))) + "}");
            return sb.ToString();
        }

        /// <summary>
        /// Floats use the two-decimal F format. Any other value goes through Convert.ToString with
        /// the invariant culture, which turns null into an empty string.
        /// </summary>
        private static string Format(object value) => value is float f ? F(f) : Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
