// The host's player actions and console commands for taming, feeding, mounts and chests: the
// game's "tame" command, the player's inventory (give, use), dropping items, the modifier keys
// held, looking at and using objects (hover, interact), moving items in and out of an open
// container (store, take) and moving somewhere (goto). Each goes through the game stand-in's own
// flow (Tameable, Interactable.Interact, Humanoid.UseItem, ItemDrop, Inventory).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using static Host.HostCommands;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Player-side actions on what the local player sees and carries. Targets are found by prefab
    /// name near the player, and LookAt sets the player's hovered object before the game's Interact
    /// runs. Items are made from ObjectDB prefabs and moved between the player's inventory and an
    /// open container.
    /// </summary>
    public static class TamingCommands
    {
        /// <summary>The game's "tame" console command tames creatures this close to the player.</summary>
        private const float TameRadius = 20f;

        /// <summary>
        /// Modifier keys by word, matched without regard to case. Only the left-hand keys are used,
        /// and the keys reply names held keys in this table's order.
        /// </summary>
        private static readonly Dictionary<string, KeyCode> KeyNames = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
        {
            { "Shift", KeyCode.LeftShift }, { "Alt", KeyCode.LeftAlt }, { "Ctrl", KeyCode.LeftControl },
        };

        public static void Register(HostSession session)
        {
            // A new session starts with no keys held and no window open.
            Input.Held.Clear();
            // interact, store, take and goto all go through InventoryGui.instance, so this object
            // must exist before any of them runs.
            new GameObject("_InventoryGui").AddComponent<InventoryGui>();
            Add("tame", "tame: tames every tameable creature near the player.", Tame);
            Add("give", "give <item> [count] [to <player>]: puts items into the player's (or that player's) inventory (hotbar first).", Give);
            Add("drop", "drop <item> [count]: drops one stack of the item on the ground in front of the player.", Drop);
            Add("keys", "keys <Shift|Alt|Ctrl ...|none>: the modifier keys the player holds.", Keys);
            Add("hover", "hover <target>: looks at the nearest target (prefab or prefab/child) and prints its hover text.", Hover);
            Add("interact", "interact <target> [hold] [alt]: looks at the nearest target and uses it (E).", Interact);
            Add("use", "use <item>: uses an inventory item on what the player looks at.", Use);
            Add("store", "store <item> [count]: moves items from the player's inventory into the open container.", args => Move(args, true));
            Add("take", "take <item> [count]: moves items from the open container into the player's inventory.", args => Move(args, false));
            Add("goto", "goto <x> <z>: moves the player to that point (getting off any mount).", Goto);
        }

        /// <summary>
        /// Same rule as spawn's count: the word at index, if it is an integer, is clamped to at
        /// least 1, and a missing or bad word gives 1.
        /// </summary>
        private static int Count(Terminal.ConsoleEventArgs args, int index) =>
            args.Length > index && int.TryParse(args.Args[index], out int n) ? Math.Max(1, n) : 1;

        /// <summary>The nearest live networked object made from the prefab, or its child at the
        /// path ("Lox/Sadle").</summary>
        public static GameObject FindTarget(string target)
        {
            // The split makes at most two parts, so "Lox/Sadle/x" gives the root Lox and the child
            // path "Sadle/x", which Transform.Find follows level by level.
            string[] parts = target.Split(new[] { '/' }, 2);
            Vector3 from = LocalPlayer.transform.position;
            // Only objects with a ZNetView count, and the local player is excluded. Dead
            // characters are skipped, while objects without a Character always qualify.
            GameObject root = Object.FindObjectsByType<ZNetView>(FindObjectsSortMode.None)
                .Select(v => v.gameObject)
                .Where(g => g != LocalPlayer.gameObject && Utils.GetPrefabName(g) == parts[0] && (g.GetComponent<Character>() == null || !g.GetComponent<Character>().IsDead()))
                .OrderBy(g => Vector3.Distance(g.transform.position, from))
                .FirstOrDefault();
            if (root == null || parts.Length == 1) return root;
            // A child path that does not exist gives null even though the root was found.
            Transform child = root.transform.Find(parts[1]);
            return child != null ? child.gameObject : null;
        }

        /// <summary>The item prefab of that name in ObjectDB.</summary>
        private static ItemDrop ItemPrefab(string name)
        {
            // Null when ObjectDB has no instance or no item of that name.
            GameObject prefab = ObjectDB.instance != null ? ObjectDB.instance.GetItemPrefab(name) : null;
            return prefab != null ? prefab.GetComponent<ItemDrop>() : null;
        }

        /// <summary>A new stack of the item, as the game makes one from its prefab.</summary>
        private static ItemDrop.ItemData NewItem(ItemDrop prefab, int count)
        {
            ItemDrop.ItemData item = prefab.m_itemData.Clone();
            item.m_stack = count;
            // The drop prefab is set so that Contents and the container replies can name the stack
            // by prefab.
            item.m_dropPrefab = prefab.gameObject;
            return item;
        }

        /// <summary>
        /// Items are named by drop prefab name, or by the shared name key when no prefab is set.
        /// </summary>
        private static string Contents(Inventory inventory) =>
            inventory.NrOfItems() == 0
                ? "empty"
                : string.Join(", ", inventory.GetAllItems().Select(i => (i.m_dropPrefab != null ? i.m_dropPrefab.name : i.m_shared.m_name) + " x" + i.m_stack));

        /// <summary>The hover text the player sees: the object's interactable part answers it when
        /// it can (a creature shows its taming text), else its first hoverable part. Rich-text tags
        /// are rendered away.</summary>
        public static string HoverText(GameObject target)
        {
            // An Interactable on the target or a parent is used only if it is also a Hoverable.
            // Otherwise the nearest Hoverable up the parents is used, and with neither the
            // object's name is shown.
            Hoverable hoverable = target.GetComponentInParent<Interactable>() as Hoverable ?? target.GetComponentInParent<Hoverable>();
            string text = hoverable != null ? hoverable.GetHoverText() : target.name;
            // Anything between angle brackets is removed, so "a <b>b</b>" becomes "a b". Null text
            // gives an empty string.
            return Regex.Replace(text ?? "", "<[^>]+>", "");
        }

        /// <summary>
        /// Continuation lines of multi-line text line up under the reply's two-space indent.
        /// </summary>
        private static string Indent(string text) => text.Replace("\n", "\n  ");

        private static GameObject LookAt(Terminal.ConsoleEventArgs args)
        {
            GameObject target = FindTarget(args.Args[1]);
            if (target == null)
            {
                args.Context.AddString("Nothing named " + args.Args[1] + " nearby");
                return null;
            }

            // The hovered object is set directly on the player rather than by aiming the camera,
            // unlike the remove command.
            LocalPlayer.m_hovering = target;
            return target;
        }

        private static string Distance(GameObject target) => F(Vector3.Distance(target.transform.position, LocalPlayer.transform.position)) + " m";

        private static void Tame(Terminal.ConsoleEventArgs args)
        {
            int tamed = Tameable.TameAllInArea(LocalPlayer.transform.position, TameRadius);
            args.Context.AddString("Tamed " + tamed + " creature(s)");
        }

        private static void Give(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "give <item> [count] [to <player>]")) return;
            ItemDrop prefab = ItemPrefab(args.Args[1]);
            // to <player> is read only when both a count and a name are given, as in give Wood 5
            // to Peer1. give Wood to Peer1 takes "to" as the count, which falls back to 1, and
            // gives to the local player.
            Player receiver = args.Length > 4 && args.Args[3] == "to" ? Player.GetAllPlayers().Find(p => p.GetPlayerName() == args.Args[4]) : LocalPlayer;
            if (prefab == null || receiver == null)
            {
                args.Context.AddString(prefab == null ? "No item named " + args.Args[1] : "No player " + args.Args[4]);
                return;
            }

            Inventory inventory = receiver.GetInventory();
            int count = Count(args, 2);
            // When AddItem returns false, only "Inventory full" is printed.
            if (!inventory.AddItem(NewItem(prefab, count)))
            {
                args.Context.AddString("Inventory full");
                return;
            }

            args.Context.AddString("Gave " + count + " x " + prefab.name + "; inventory: " + Contents(inventory));
        }

        private static void Drop(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "drop <item> [count]")) return;
            ItemDrop prefab = ItemPrefab(args.Args[1]);
            if (prefab == null)
            {
                args.Context.AddString("No item named " + args.Args[1]);
                return;
            }

            Transform player = LocalPlayer.transform;
            int count = Count(args, 2);
            // The stack is dropped 1 unit ahead of the player, and the reply reads the stack size
            // from the dropped object.
            ItemDrop drop = ItemDrop.DropItem(NewItem(prefab, count), count, player.position + player.forward, Quaternion.identity);
            args.Context.AddString("Dropped " + prefab.name + " x" + drop.m_itemData.m_stack + " in front of the player");
        }

        private static void Keys(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "keys <Shift|Alt|Ctrl ...|none>")) return;
            var held = new List<KeyCode>();
            // Every word is checked before Input.Held changes, so one unknown word leaves the held
            // keys as they were. none words are skipped, so "keys none" empties the set and "keys
            // Shift none" holds Shift.
            foreach (string name in args.Args.Skip(1))
            {
                if (name.Equals("none", StringComparison.OrdinalIgnoreCase)) continue;
                if (!KeyNames.TryGetValue(name, out KeyCode key))
                {
                    args.Context.AddString("Unknown key '" + name + "'; keys: Shift, Alt, Ctrl, none");
                    return;
                }

                held.Add(key);
            }

            Input.Held.Clear();
            foreach (KeyCode key in held) Input.Held.Add(key);
            args.Context.AddString("Keys held: " + (held.Count == 0 ? "none" : string.Join(", ", KeyNames.Where(p => held.Contains(p.Value)).Select(p => p.Key))));
        }

        private static void Hover(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "hover <target>")) return;
            GameObject target = LookAt(args);
            if (target == null) return;
            args.Context.AddString("Hover " + args.Args[1] + " (" + Distance(target) + "): " + Indent(HoverText(target)));
        }

        private static void Interact(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "interact <target> [hold] [alt]")) return;
            GameObject target = LookAt(args);
            if (target == null) return;
            Interactable interactable = target.GetComponentInParent<Interactable>();
            if (interactable == null)
            {
                args.Context.AddString("Nothing to use on " + args.Args[1]);
                return;
            }

            // hold and alt may come in any order after the target, and other words there are
            // ignored.
            bool hold = args.Args.Skip(2).Contains("hold");
            bool alt = args.Args.Skip(2).Contains("alt");
            // Using something else closes the open window, as walking away from a chest does.
            InventoryGui.instance.Hide();
            // The printed bool is exactly what the game's Interact returned.
            bool result = interactable.Interact(LocalPlayer, hold, alt);
            string line = "Interact " + args.Args[1] + ": " + result;
            // A container the interaction opened is shown with its localized name, its width x
            // height and its contents.
            Container open = InventoryGui.instance.GetOpenContainer();
            if (open != null)
                line += "\n  Opened " + Localization.instance.Localize(open.m_name) + " (" + open.GetInventory().m_width + "x" + open.GetInventory().m_height + "): " + Contents(open.GetInventory());
            // Unity's == makes the target null if the interaction destroyed it, and then no hover
            // text follows.
            if (target != null) line += "\n  " + Indent(HoverText(target));
            // When the player is attached, the mount is named by the root object of the attach
            // point.
            if (LocalPlayer.IsAttached()) line += "\n  The player rides " + Utils.GetPrefabName(LocalPlayer.m_attachPoint.root.gameObject);
            args.Context.AddString(line);
        }

        private static void Use(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 2, "use <item>")) return;
            ItemDrop prefab = ItemPrefab(args.Args[1]);
            // The item is found in the inventory by its shared name, so any stack of that item
            // type is used.
            ItemDrop.ItemData item = prefab != null ? LocalPlayer.GetInventory().GetItem(prefab.m_itemData.m_shared.m_name) : null;
            if (item == null)
            {
                args.Context.AddString("No " + args.Args[1] + " in the inventory");
                return;
            }

            // The hover object is read before UseItem, so the reply names what was looked at when
            // the item was used.
            GameObject target = LocalPlayer.GetHoverObject();
            LocalPlayer.UseItem(null, item, false);
            args.Context.AddString("Used " + args.Args[1] + " on " + (target != null ? Utils.GetPrefabName(target.transform.root.gameObject) : "nothing")
                                   + "; inventory: " + Contents(LocalPlayer.GetInventory()));
        }

        private static void Move(Terminal.ConsoleEventArgs args, bool store)
        {
            if (Usage(args, 2, (store ? "store" : "take") + " <item> [count]")) return;
            Container open = InventoryGui.instance.GetOpenContainer();
            if (open == null)
            {
                args.Context.AddString("No container is open");
                return;
            }

            ItemDrop prefab = ItemPrefab(args.Args[1]);
            Inventory from = store ? LocalPlayer.GetInventory() : open.GetInventory();
            Inventory to = store ? open.GetInventory() : LocalPlayer.GetInventory();
            // The amount moved is capped at what the source holds: take Wood 10 with 4 in the
            // chest moves 4. An unknown item, or none held, gives 0 and stops.
            int count = prefab != null ? Math.Min(Count(args, 2), from.CountItems(prefab.m_itemData.m_shared.m_name)) : 0;
            if (count == 0)
            {
                args.Context.AddString("No " + args.Args[1] + " to move");
                return;
            }

            // The items are added to the destination before they are removed from the source, so
            // when the destination has no room the source is not touched.
            if (!to.AddItem(NewItem(prefab, count)))
            {
                args.Context.AddString("No room for " + count + " x " + args.Args[1]);
                return;
            }

            from.RemoveItem(prefab.m_itemData.m_shared.m_name, count);
            open.Save();
            args.Context.AddString((store ? "Stored " : "Took ") + count + " x " + prefab.name + "; " + Localization.instance.Localize(open.m_name) + ": " + Contents(open.GetInventory()));
        }

        private static void Goto(Terminal.ConsoleEventArgs args)
        {
            if (Usage(args, 3, "goto <x> <z>")) return;
            if (!float.TryParse(args.Args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) ||
                !float.TryParse(args.Args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float z))
            {
                args.Context.AddString("Usage: goto <x> <z>");
                return;
            }

            // AttachStop and Hide run before the move, so the player leaves any mount and open
            // container first.
            LocalPlayer.AttachStop();
            InventoryGui.instance.Hide();
            // The height comes from WorldCommands.GroundAt for that x and z.
            LocalPlayer.transform.position = new Vector3(x, WorldCommands.GroundAt(x, z), z);
            args.Context.AddString("Player at (" + F(x) + ", " + F(z) + ")");
        }
    }
}
