/*
 * Finds the saddle on tameable creature prefabs and records the chain of child indexes that leads
 * to it. It then attaches that saddle, and a saddle item, to each live creature, so that riding,
 * saddle removal and mount storage all go through one entry point. CapturePrefabs indexes item
 * drops by display name and builds a definition for each prefab. BindBeforeAwake and the query
 * methods resolve a binding for each instance, either reusing the prefab's definition or
 * discovering one on that instance. ReplaceHover and TryInteract build the hover prompt and send
 * the use key, according to the modifier held, to storage, riding, removal or equipping. All
 * tables are static, so Reset must be called to drop cached state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SolriTia.Compatibility;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.Taming;

internal static class MountInteractionService
{
    /// <summary>
    /// Set only while InvokeSaddle runs the saddle's own Interact, then restored, so code reached
    /// from that call can detect it. The flag is ThreadStatic, so each thread keeps its own value.
    /// </summary>
    [ThreadStatic]
    internal static bool NativeSaddleInteraction;

    [ThreadStatic]
    internal static bool OpeningStorage;

    private sealed class Definition
    {
        /// <summary>
        /// Sibling indexes from the tameable root down to the saddle transform, outermost first.
        /// </summary>
        internal int[] Path;
        internal ItemDrop Item;
    }

    private sealed class Binding
    {
        internal Sadle Saddle;
    }

    /// <summary>
    /// Keyed by Utils.GetPrefabName and filled only by CapturePrefabs.
    /// </summary>
    private static readonly Dictionary<string, Definition> Prefabs = new Dictionary<string, Definition>(StringComparer.Ordinal);

    /// <summary>
    /// Keyed by the shared m_name of each item; for a duplicate name, the first one indexed is
    /// kept.
    /// </summary>
    private static readonly Dictionary<string, ItemDrop> Items = new Dictionary<string, ItemDrop>(StringComparer.Ordinal);

    /// <summary>
    /// Bindings are held weakly, so they go away with their Tameable; Reset replaces the whole
    /// table to drop them all.
    /// </summary>
    private static ConditionalWeakTable<Tameable, Binding> Instances = new ConditionalWeakTable<Tameable, Binding>();

    internal static void Reset()
    {
        Prefabs.Clear();
        Items.Clear();
        Instances = new ConditionalWeakTable<Tameable, Binding>();
    }

    internal static void CapturePrefabs(ZNetScene scene)
    {
        if (scene == null || scene.m_prefabs == null) return;
        // ObjectDB items are indexed before scene prefabs, so they win any name clash, because
        // IndexItem keeps the first entry.
        if (ObjectDB.instance != null) foreach (GameObject item in ObjectDB.instance.m_items) IndexItem(item);
        foreach (GameObject item in scene.m_prefabs) IndexItem(item);
        foreach (GameObject prefab in scene.m_prefabs)
        {
            if (prefab == null || prefab.GetComponent<Character>() == null || OdinHorseCompatibility.OwnsCreature(prefab)) continue;
            Tameable tameable = prefab.GetComponent<Tameable>();
            if (tameable == null) continue; Definition definition = Discover(tameable); if (definition == null) continue;
            // Apply also runs on the prefab itself, setting m_saddle and possibly m_saddleItem on
            // it.
            Prefabs[Utils.GetPrefabName(prefab)] = definition; Apply(tameable, definition);
        }
        Launch.LogVerbose("[Mounts] Cached " + Prefabs.Count + " native saddle prefabs.");
    }

    private static void IndexItem(GameObject prefab)
    {
        if (prefab == null) return; ItemDrop drop = prefab.GetComponent<ItemDrop>();
        if (drop == null || drop.m_itemData == null || drop.m_itemData.m_shared == null) return;
        string name = drop.m_itemData.m_shared.m_name; if (!string.IsNullOrEmpty(name) && !Items.ContainsKey(name)) Items.Add(name, drop);
    }

    private static Definition Discover(Tameable tameable)
    {
        // If m_saddle is missing or lies outside this creature, searches its children, including
        // inactive ones; it accepts only exactly one Sadle, and zero or several give null.
        Sadle saddle = tameable.m_saddle; if (saddle == null || !saddle.transform.IsChildOf(tameable.transform))
        { Sadle[] options = tameable.GetComponentsInChildren<Sadle>(true); if (options.Length != 1) return null; saddle = options[0]; }
        if (saddle.m_attachPoint == null) return null;
        // Walks up from the saddle to the root, recording sibling indexes. For example, a saddle
        // that is child 0 of the root's child 2 records [0, 2], which is reversed to [2, 0].
        // Reaching null means the saddle is not under the root.
        List<int> path = new List<int>(); for (Transform current = saddle.transform; current != tameable.transform; current = current.parent)
        { if (current == null) return null; path.Add(current.GetSiblingIndex()); }
        // Falls back to the item whose name equals the saddle's hover text. Item may stay null,
        // and a definition is still returned.
        path.Reverse(); ItemDrop item = tameable.m_saddleItem; if (item == null) Items.TryGetValue(saddle.m_hoverText, out item);
        return new Definition { Path = path.ToArray(), Item = item };
    }

    private static Sadle Apply(Tameable tameable, Definition definition)
    {
        // Any index out of range returns null and leaves the tameable unchanged.
        Transform current = tameable.transform; foreach (int index in definition.Path) { if (index < 0 || index >= current.childCount) return null; current = current.GetChild(index); }
        Sadle saddle = current.GetComponent<Sadle>(); if (saddle == null || saddle.m_attachPoint == null) return null;
        tameable.m_saddle = saddle;
        // A saddle item that is already set is never overwritten.
        if (tameable.m_saddleItem == null && definition.Item != null) tameable.m_saddleItem = definition.Item;
        return saddle;
    }

    internal static void BindBeforeAwake(Tameable tameable)
    {
        if (tameable == null || OdinHorseCompatibility.OwnsCreature(tameable)) return;
        // Drops any earlier binding so that Bind works it out again for this instance.
        Instances.Remove(tameable);
        Bind(tameable);
    }

    private static Binding Bind(Tameable tameable)
    {
        if (Instances.TryGetValue(tameable, out Binding binding)) return binding;
        Definition definition;
        string prefab = Utils.GetPrefabName(tameable.gameObject);
        // An unknown prefab name falls back to discovery on this instance; the result is not added
        // to Prefabs.
        if (!Prefabs.TryGetValue(prefab, out definition)) definition = Discover(tameable);
        // A binding with a null Saddle is cached too, so a failed lookup is not retried until
        // BindBeforeAwake or Reset.
        binding = new Binding { Saddle = definition != null ? Apply(tameable, definition) : null };
        Instances.Add(tameable, binding); return binding;
    }

    internal static bool TryGet(Tameable tameable, out Sadle saddle)
    {
        saddle = null;
        // An unset taming config entry counts as enabled.
        if (tameable == null || !tameable.enabled || OdinHorseCompatibility.OwnsCreature(tameable) ||
            (MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value)) return false;
        Binding binding = Bind(tameable); saddle = binding.Saddle;
        // A saddle item is also required, so a creature with a saddle but no item does not count.
        return saddle != null && saddle.m_attachPoint != null && tameable.m_saddleItem != null;
    }

    internal static bool InRange(Tameable tameable, Humanoid user)
    {
        ZNetView view = tameable != null ? tameable.GetComponent<ZNetView>() : null;
        return user != null && TryGet(tameable, out Sadle saddle) && view != null && view.IsValid() && saddle.InUseDistance(user);
    }

    internal static bool IsBeingRidden(Tameable tameable)
    {
        return TryGet(tameable, out Sadle saddle) && tameable.HaveSaddle() && saddle.HaveValidUser();
    }

    internal static bool HasSaddle(Tameable tameable)
    {
        return TryGet(tameable, out Sadle _) && tameable.HaveSaddle();
    }

    internal static void ReplaceHover(Tameable tameable, ref string text)
    {
        if (string.IsNullOrEmpty(text) || !TamingInteractionService.HasReadyTameable(tameable) || !TryGet(tameable, out Sadle _) || !tameable.IsTamed())
            return;
        // Keeps only the first line of the existing hover text, then appends the prompt lines.
        int newlineIndex = text.IndexOf('\n'); if (newlineIndex >= 0) text = text.Substring(0, newlineIndex);
        bool hasSaddle = HasSaddle(tameable); string use = Localize("$KEY_Use", "E");
        text += Line(use, hasSaddle ? Localize("$hud_saddle_remove", "Remove Saddle") : Localize("$tag_bmm_mount_add_saddle", "Add Saddle") + " (" + MountInventoryService.GetSaddleName(tameable) + ")");
        if (!hasSaddle) return;
        text += Line("Shift+" + use, Localize("$tag_bmm_mount_ride", "Mount"));
        // The storage line appears only when a profile exists, shown as used/capacity, for example
        // "Storage 3/8".
        MountInventoryProfile profile; if (MountInventoryService.TryGetProfile(tameable, out profile))
        { int capacity; int used = MountInventoryService.GetUsedSlots(tameable, out capacity); text += Line("Ctrl+" + use, Localize("$tag_bmm_storage", "Storage") + " " + used + "/" + capacity); }
    }

    /// <summary>
    /// Produces a new line of the form "[key] action", with the key in bold yellow.
    /// </summary>
    private static string Line(string key, string action) { return "\n[<color=yellow><b>" + key + "</b></color>] " + action; }

    private static string Localize(string key, string fallback) { return TamingInteractionService.LocalizeText(key, fallback); }

    internal static bool TryInteract(Tameable tameable, Humanoid user, bool hold, bool alt, out bool result)
    {
        // Returning false passes the interaction back to the caller. Returning true means it was
        // handled, with the outcome in result.
        result = false; if (!TamingInteractionService.HasReadyTameable(tameable) || !TryGet(tameable, out Sadle saddle) || !tameable.IsTamed()) return false;
        if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) return false; Player player = user as Player;
        // A held key returns true without acting, so holding the key never repeats the
        // interaction.
        if (player == null || player != Player.m_localPlayer) return false; if (hold) return true;
        if (!InRange(tameable, user)) { player.Message(MessageHud.MessageType.Center, Localize("$piece_toofar", "Too far")); return true; }
        bool modifierHeld = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
        bool altHeld = alt || Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
        // The modifiers are checked in order: Ctrl opens storage, then Shift or alt rides, then a
        // plain press removes or equips the saddle.
        if (modifierHeld) { MountInventoryService.EnsureInstance(tameable); if (!MountInventoryService.TryHandleOpen(tameable, user, false, out result)) player.Message(MessageHud.MessageType.Center, Localize("$tag_bmm_storage_unavailable", "Mount storage is unavailable.")); return true; }
        if (altHeld) { if (HasSaddle(tameable)) result = InvokeSaddle(saddle, user, false); else player.Message(MessageHud.MessageType.Center, Localize("$tag_bmm_storage_requires_saddle", "A saddle is required.")); return true; }
        if (HasSaddle(tameable)) { if (!MountInventoryService.ShouldBlockSaddleRemoval(tameable)) result = InvokeSaddle(saddle, user, true); return true; }
        // Equips the first matching saddle found in the player's inventory.
        foreach (ItemDrop.ItemData item in player.GetInventory().GetAllItems()) if (MountInventoryService.IsMatchingSaddleItem(tameable, item)) { result = tameable.UseItem(user, item); return true; }
        player.Message(MessageHud.MessageType.Center, Localize("$tag_bmm_mount_missing_saddle", "Required saddle:") + " " + MountInventoryService.GetSaddleName(tameable)); return true;
    }

    /// <summary>
    /// The earlier flag value is restored in finally, even if Interact throws.
    /// </summary>
    private static bool InvokeSaddle(Sadle saddle, Humanoid user, bool remove)
    { bool previous = NativeSaddleInteraction; NativeSaddleInteraction = true; try { return saddle.Interact(user, false, remove); } finally { NativeSaddleInteraction = previous; } }
}
