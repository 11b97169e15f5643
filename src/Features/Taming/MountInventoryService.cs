/*
 * Gives a fixed set of tamed creature prefabs a grid storage container and ties its use to the
 * saddle. PrepareScene adds a marker, a Container and the MountInventoryRuntime poller to each
 * profiled prefab found in the registry. EnsureInstance does the same for a live creature and also
 * sizes its inventory so stored items keep their grid positions. TryHandleOpen opens storage on
 * Ctrl plus use only while a saddle is present, ShouldBlockSaddleRemoval refuses unsaddling while
 * items remain, and DropAllOwned empties the container onto the ground when the creature dies or
 * loses its saddle. The saddle and slot helpers also supply the storage lines that
 * TamingHoverService adds to the hover text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SolriTia.Compatibility;
using SolriTia.Config;
using HarmonyLib;
using UnityEngine;

namespace SolriTia.Features.Taming;

internal static class MountInventoryService
{
    /// <summary>
    /// Per-mount behaviour that empties storage in two cases: when the character's m_onDeath fires,
    /// and, checked at most every SafetyPollSeconds, when items remain but the saddle is gone. Only
    /// the owner of the network view drops anything.
    /// </summary>
    internal sealed class MountInventoryRuntime : MonoBehaviour
    {
        private Tameable _tameable;
        private Character _character;
        /// <summary>
        /// Time.time of the next LateUpdate check; it starts at 0, so the first frame checks.
        /// </summary>
        private float _nextPoll;

        private void Awake()
        {
            _tameable = GetComponent<Tameable>();
            _character = GetComponent<Character>();
            // OnDestroy removes this same handler, so the subscription and the removal must stay
            // paired.
            if (_character != null)
                _character.m_onDeath += OnDeath;
        }

        private void OnDestroy()
        {
            if (_character != null)
                _character.m_onDeath -= OnDeath;
        }

        private void OnDeath()
        {
            // DropAllOwned repeats the container, item and ownership checks itself, so this needs
            // only the Tameable.
            if (_tameable != null)
                DropAllOwned(_tameable);
        }

        private void LateUpdate()
        {
            // Throttle: with SafetyPollSeconds at 0.5, each mount checks at most twice per second.
            // The timer advances before the other checks, so non-owners are throttled too.
            if (Time.time < _nextPoll)
                return;
            _nextPoll = Time.time + SafetyPollSeconds;
            if (_tameable == null)
                return;
            ZNetView view = _tameable.GetComponent<ZNetView>();
            // Only the client that owns the network view drops the items, which keeps the drop to
            // one peer.
            if (view == null || !view.IsValid() || !view.IsOwner())
                return;
            Container container = GetContainer(_tameable);
            Inventory inventory = container != null ? container.GetInventory() : null;
            if (inventory == null || inventory.NrOfItems() <= 0)
                return;
            // Items with no saddle are dropped because TryHandleOpen refuses to open storage
            // without a saddle, so they would otherwise be unreachable.
            if (!HasSaddle(_tameable))
                DropAllOwned(_tameable);
        }
    }

    /// <summary>
    /// Localization token used as the container's display name.
    /// </summary>
    private const string StorageName = "$tag_bmm_mount_storage_name";

    private const float SafetyPollSeconds = 0.5f;

    /// <summary>
    /// Looked up once by reflection; when it is null, HasSaddle falls back to the ZDO saddle flag.
    /// </summary>
    private static readonly MethodInfo HaveSaddleMethod =
        AccessTools.Method(typeof(Tameable), "HaveSaddle", Type.EmptyTypes);

    /// <summary>
    /// Looked up once by reflection; when it is null, DropAllOwned does nothing.
    /// </summary>
    private static readonly MethodInfo DropAllItemsMethod =
        AccessTools.Method(typeof(Container), "DropAllItems", Type.EmptyTypes);

    /// <summary>
    /// Keyed by exact prefab name (ordinal, case-sensitive). Width times Height gives the capacity
    /// that GetUsedSlots reports, e.g. Lox 3 and 4 give 12 slots and Moose 1 and 2 give 2.
    /// </summary>
    private static readonly Dictionary<string, MountInventoryProfile> Profiles =
        new Dictionary<string, MountInventoryProfile>(StringComparer.Ordinal)
        {
            { "Lox", new MountInventoryProfile("Lox", 3, 4) },
            { "PolarBear_bal", new MountInventoryProfile("PolarBear_bal", 2, 4) },
            { "Asksvin", new MountInventoryProfile("Asksvin", 2, 2) },
            { "Moose", new MountInventoryProfile("Moose", 1, 2) }
        };

    /// <summary>
    /// Profile ids already warned about, so DiagnoseSaddleMismatch logs each profile at most once
    /// until Reset clears the set.
    /// </summary>
    private static readonly HashSet<string> ReportedSaddleMismatches = new HashSet<string>(StringComparer.Ordinal);

    internal static void Reset()
    {
        ReportedSaddleMismatches.Clear();
    }

    /// <summary>
    /// Idempotent: each component is added only when absent. Profiled names with no prefab in
    /// RuntimePrefabRegistry are skipped.
    /// </summary>
    internal static void PrepareScene(ZNetScene scene)
    {
        if (scene == null)
            return;
        foreach (KeyValuePair<string, MountInventoryProfile> profile in Profiles)
        {
            GameObject prefab = RuntimePrefabRegistry.FindExact(profile.Key);
            if (prefab == null)
                continue;
            EnsurePrefab(prefab, profile.Value);
        }
    }

    /// <summary>
    /// Unlike EnsureInstance this leaves the inventory alone and only sets the Container fields
    /// that instances spawned from the prefab start with.
    /// </summary>
    private static void EnsurePrefab(GameObject prefab, MountInventoryProfile profile)
    {
        if (prefab == null || profile == null)
            return;
        Tameable tameable = prefab.GetComponent<Tameable>();
        // Non-tameable prefabs are left untouched, even when the name is in Profiles.
        if (tameable == null)
            return;
        MountInventoryMarker marker = prefab.GetComponent<MountInventoryMarker>();
        if (marker == null)
            marker = prefab.AddComponent<MountInventoryMarker>();
        // Reassigned on every call so the marker follows the current Profiles entry.
        marker.Profile = profile;
        Container container = prefab.GetComponent<Container>();
        if (container == null)
            container = prefab.AddComponent<Container>();
        ConfigureContainer(container, profile);
        if (prefab.GetComponent<MountInventoryRuntime>() == null)
            prefab.AddComponent<MountInventoryRuntime>();
    }

    /// <summary>
    /// Same setup as EnsurePrefab for a live creature; prefabs without a profile are ignored.
    /// </summary>
    internal static void EnsureInstance(Tameable tameable)
    {
        if (tameable == null)
            return;
        MountInventoryProfile profile;
        if (!TryGetProfile(tameable, out profile))
            return;
        MountInventoryMarker marker = tameable.GetComponent<MountInventoryMarker>();
        if (marker == null)
            marker = tameable.gameObject.AddComponent<MountInventoryMarker>();
        marker.Profile = profile;
        Container container = tameable.GetComponent<Container>();
        if (container == null)
            container = tameable.gameObject.AddComponent<Container>();
        ConfigureContainer(container, profile);
        // Runs after ConfigureContainer, so the live grid is at least the profile size plus room
        // for any item already stored.
        EnsureInventorySize(container, profile);
        if (tameable.GetComponent<MountInventoryRuntime>() == null)
            tameable.gameObject.AddComponent<MountInventoryRuntime>();
    }

    /// <summary>
    /// m_checkGuardStone is cleared so access to mount storage is not subject to the guard stone
    /// check.
    /// </summary>
    private static void ConfigureContainer(Container container, MountInventoryProfile profile)
    {
        if (container == null || profile == null)
            return;
        container.m_name = StorageName;
        container.m_width = profile.Width;
        container.m_height = profile.Height;
        container.m_checkGuardStone = false;
    }

    /// <summary>
    /// Sets the grid to the profile size, widened just enough for every stored item's position.
    /// Example: a 2 by 2 profile holding an item at (3,0) gives width 4 and height 2. A grid larger
    /// than both values is reduced back to them.
    /// </summary>
    private static void EnsureInventorySize(Container container, MountInventoryProfile profile)
    {
        if (container == null || profile == null)
            return;
        Inventory inventory = null;
        // An exception from GetInventory is swallowed and treated as having no inventory.
        try { inventory = container.GetInventory(); } catch { }
        if (inventory == null)
            return;
        int width = profile.Width;
        int height = profile.Height;
        List<ItemDrop.ItemData> items = inventory.GetAllItems();
        if (items != null)
            for (int i = 0; i < items.Count; i++)
            {
                ItemDrop.ItemData item = items[i];
                if (item == null)
                    continue;
                width = Mathf.Max(width, item.m_gridPos.x + 1);
                height = Mathf.Max(height, item.m_gridPos.y + 1);
            }
        inventory.m_width = width;
        inventory.m_height = height;
    }

    internal static bool TryGetProfile(Tameable tameable, out MountInventoryProfile profile)
    {
        profile = null;
        if (tameable == null)
            return false;
        // The lookup uses the name from Utils.GetPrefabName, not the live object name.
        return Profiles.TryGetValue(Utils.GetPrefabName(tameable.gameObject), out profile);
    }

    internal static bool IsMountContainer(Container container)
    {
        // Mount containers are recognised by the marker component, not by the container name.
        return container != null &&
               container.GetComponent<MountInventoryMarker>() != null;
    }

    internal static Container GetContainer(Tameable tameable)
    {
        return tameable != null ? tameable.GetComponent<Container>() : null;
    }

    /// <summary>
    /// True only when MountInteractionService has an entry for this tameable; the Sadle it returns
    /// is discarded.
    /// </summary>
    private static bool CanAssistSaddle(Tameable tameable)
    {
        Sadle _;
        return MountInteractionService.TryGet(tameable, out _);
    }

    internal static bool HasConfiguredSaddle(Tameable tameable)
    {
        // Also needs the native m_saddle and m_saddleItem, because GetSaddleName and
        // IsMatchingSaddleItem dereference them.
        return CanAssistSaddle(tameable) && tameable.m_saddle != null && tameable.m_saddleItem != null;
    }

    internal static string GetSaddleName(Tameable tameable)
    {
        // Returns an empty string when no saddle is configured, and the raw token when no
        // Localization instance exists.
        if (!HasConfiguredSaddle(tameable))
            return string.Empty;
        string name = tameable.m_saddleItem.m_itemData.m_shared.m_name;
        return Localization.instance != null ? Localization.instance.Localize(name) : name;
    }

    internal static void DiagnoseSaddleMismatch(Tameable tameable, ItemDrop.ItemData item)
    {
        MountInventoryProfile profile;
        // Logs at most one warning per profile, and only when a prefab whose name contains
        // "saddle" or "sadle" (any case) is offered to a ready, tamed, profiled mount that
        // OdinHorseCompatibility does not own. It does not compare the item itself.
        if (tameable == null || item == null || item.m_dropPrefab == null) return;
        if (!TryGetProfile(tameable, out profile) || !TamingInteractionService.HasReadyTameable(tameable) ||
            !tameable.IsTamed() || OdinHorseCompatibility.OwnsCreature(tameable)) return;
        string itemPrefab = Utils.GetPrefabName(item.m_dropPrefab);
        if (string.IsNullOrEmpty(itemPrefab) || (itemPrefab.IndexOf("saddle", StringComparison.OrdinalIgnoreCase) < 0 && itemPrefab.IndexOf("sadle", StringComparison.OrdinalIgnoreCase) < 0)) return;
        // m_saddleItem is read by reflection only for the log text; a failed read is reported as
        // "null".
        FieldInfo field = AccessTools.Field(typeof(Tameable), "m_saddleItem");
        object actual = null;
        try { if (field != null) actual = field.GetValue(tameable); } catch { }
        // Add returns false for an id already in the set, so the id is recorded before logging and
        // repeats stop here.
        if (!ReportedSaddleMismatches.Add(profile.PrefabId)) return;
        Launch.LogWarning("[Mount saddle] " + profile.PrefabId + " did not match hotbar saddle " + itemPrefab + "; nativeSadle=" +
            (tameable.m_saddle != null ? "present" : "missing") + "; m_saddleItem=" + (actual != null ? actual.ToString() : "null") +
            ". Verify the live prefab/AssetBundle saddle binding.");
    }

    internal static bool IsMatchingSaddleItem(Tameable tameable, ItemDrop.ItemData item)
    {
        // Requires an enabled, ready, tamed mount that has the native m_saddle and an entry in
        // MountInteractionService.
        if (!CanAssistSaddle(tameable) || !tameable.enabled || !TamingInteractionService.HasReadyTameable(tameable) || !tameable.IsTamed() || tameable.m_saddle == null || item == null)
            return false;
        ItemDrop saddleItem = tameable.m_saddleItem;
        // Items match by ordinal equality of their shared m_name, so any item sharing that name
        // counts as the saddle.
        return saddleItem != null && item.m_shared != null && string.Equals(saddleItem.m_itemData.m_shared.m_name,
            item.m_shared.m_name, StringComparison.Ordinal);
    }

    internal static bool HasSaddle(Tameable tameable)
    {
        // A mount without the native m_saddle object always reads as having no saddle.
        if (tameable == null || tameable.m_saddle == null)
            return false;
        if (HaveSaddleMethod != null)
        {
            try
            {
                // The reflected HaveSaddle result is preferred; if that call throws, the ZDO flag
                // is read instead.
                return Convert.ToBoolean(HaveSaddleMethod.Invoke(tameable, null));
            }
            catch
            {
            }
        }
        ZNetView view = tameable.GetComponent<ZNetView>();
        ZDO zdo = view != null && view.IsValid() ? view.GetZDO() : null;
        // False when the view or ZDO is not available.
        return zdo != null && zdo.GetBool(ZDOVars.s_haveSaddleHash);
    }

    /// <summary>
    /// Returns the stored item count. Capacity comes from the profile rather than the live grid,
    /// and both are 0 for unprofiled creatures.
    /// </summary>
    internal static int GetUsedSlots(Tameable tameable, out int capacity)
    {
        capacity = 0;
        MountInventoryProfile profile;
        if (!TryGetProfile(tameable, out profile))
            return 0;
        capacity = profile.Width * profile.Height;
        Container container = GetContainer(tameable);
        Inventory inventory = container != null ? container.GetInventory() : null;
        return inventory != null ? inventory.NrOfItems() : 0;
    }

    /// <summary>
    /// Returning true means the interaction was consumed, and result then holds the outcome.
    /// Returning false lets other handlers run, which happens on hold, with no profile, on an
    /// untamed or unready creature, without Ctrl held, or for a user that is not a Player.
    /// </summary>
    internal static bool TryHandleOpen(Tameable tameable, Humanoid user, bool hold, out bool result)
    {
        result = false;
        MountInventoryProfile profile;
        if (hold || !TryGetProfile(tameable, out profile) || !TamingInteractionService.HasReadyTameable(tameable) || !tameable.IsTamed())
            return false;
        bool modifierHeld = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
        if (!modifierHeld) return false;
        Player player = user as Player;
        if (player == null) return false;
        // Without a saddle the press is still consumed, with result true, so the message is all
        // the player sees.
        if (!HasSaddle(tameable))
        {
            player.Message(MessageHud.MessageType.Center,
                TamingInteractionService.LocalizeText("$tag_bmm_storage_requires_saddle", "A saddle is required to use mount storage."),
                0, null);
            result = true;
            return true;
        }
        Container container = GetContainer(tameable);
        if (container == null)
        {
            player.Message(MessageHud.MessageType.Center,
                TamingInteractionService.LocalizeText("$tag_bmm_storage_unavailable", "Mount storage is unavailable."),
                0, null);
            result = true;
            return true;
        }
        // Resized just before opening so items placed outside the profile grid are still in range.
        EnsureInventorySize(container, profile);
        // OpeningStorage is raised only for the Interact call, and the finally block restores the
        // earlier value even if Interact throws.
        bool previous = MountInteractionService.OpeningStorage;
        MountInteractionService.OpeningStorage = true;
        try
        {
            result = container.Interact(user, false, false);
        }
        finally
        {
            MountInteractionService.OpeningStorage = previous;
        }
        return true;
    }

    /// <summary>
    /// Returns true to block unsaddling while storage holds items. For a dead creature it drops the
    /// items and allows removal instead.
    /// </summary>
    internal static bool ShouldBlockSaddleRemoval(Tameable tameable)
    {
        if (tameable == null)
            return false;
        MountInventoryProfile profile;
        if (!TryGetProfile(tameable, out profile))
            return false;
        Container container = GetContainer(tameable);
        Inventory inventory = container != null ? container.GetInventory() : null;
        if (inventory == null || inventory.NrOfItems() <= 0)
            return false;
        Character character = tameable.GetComponent<Character>();
        if (character != null && character.IsDead())
        {
            DropAllOwned(tameable);
            return false;
        }
        // The warning goes to the local player, whoever is doing the unsaddling.
        if (Player.m_localPlayer != null)
            Player.m_localPlayer.Message(MessageHud.MessageType.Center,
                TamingInteractionService.LocalizeText("$tag_bmm_storage_empty_to_unsaddle", "Empty mount storage before removing the saddle."),
                0, null);
        return true;
    }

    /// <summary>
    /// No-op without a container, without the reflected DropAllItems, with an empty inventory, or
    /// on a non-owner. A failed drop is logged instead of thrown.
    /// </summary>
    internal static void DropAllOwned(Tameable tameable)
    {
        Container container = GetContainer(tameable);
        if (container == null || DropAllItemsMethod == null)
            return;
        Inventory inventory = container.GetInventory();
        if (inventory == null || inventory.NrOfItems() <= 0)
            return;
        ZNetView view = tameable.GetComponent<ZNetView>();
        if (view == null || !view.IsValid() || !view.IsOwner())
            return;
        try
        {
            DropAllItemsMethod.Invoke(container, null);
        }
        catch (Exception ex)
        {
            Launch.LogWarning("Mount storage drop failed for " +
                              Utils.GetPrefabName(tameable.gameObject) + ": " + ex.Message);
        }
    }
}
