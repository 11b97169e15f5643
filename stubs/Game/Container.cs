// Stand-in for the game's storage container component: a named chest with a grid size and the
// Inventory it holds; using it opens it in the player's inventory window.
using System.Collections.Generic;
using UnityEngine;

public class Container : MonoBehaviour, Interactable, Hoverable
{
    public string m_name = "Container";

    public int m_width = 3;

    public int m_height = 2;

    public bool m_checkGuardStone;

    public ZNetView m_rootObjectOverride;

    public ZNetView m_nview;

    public bool m_inUse;

    public Inventory m_inventory;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Awake()
    {
        m_nview = m_rootObjectOverride != null ? m_rootObjectOverride : GetComponent<ZNetView>();
        m_inventory = new Inventory(m_name, m_width, m_height);
    }

    public Inventory GetInventory()
    {
        return m_inventory;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        string text = m_name + (m_inventory != null && m_inventory.NrOfItems() == 0 ? " ( $piece_container_empty )" : "")
                      + "\n[<color=yellow><b>$KEY_Use</b></color>] $piece_container_open";
        return Localization.instance != null ? Localization.instance.Localize(text) : text;
    }

    public string GetHoverName() => Localization.instance != null ? Localization.instance.Localize(m_name) : m_name;

    /// <summary>A press (not a hold) by a player who may use it opens the container in the
    /// player's inventory window.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool Interact(Humanoid character, bool hold, bool alt)
    {
        if (hold || character == null)
        {
            return false;
        }

        Player player = character as Player;
        if ((m_checkGuardStone && !PrivateArea.CheckAccess(transform.position, 0f, true, false)) || (player != null && !CheckAccess(player.GetPlayerID())))
        {
            character.Message(MessageHud.MessageType.Center, "$msg_cantopen");
            return true;
        }

        if (InventoryGui.instance != null) InventoryGui.instance.Show(this);
        return true;
    }

    /// <summary>Who may open a container is kept in network-synced data that is not modelled
    /// here, so no player is refused.</summary>
    public bool UseItem(Humanoid user, ItemDrop.ItemData item)
    {
        return false;
    }

    public bool CheckAccess(long playerID)
    {
        return true;
    }

    public bool IsInUse()
    {
        return m_inUse;
    }

    /// <summary>Writing the contents to the network object needs the network, which is not
    /// modelled here.</summary>
    public void Save()
    {
    }

    /// <summary>Spills every stack into the world next to the container and empties it.</summary>
    public void DropAllItems()
    {
        if (m_inventory == null)
        {
            return;
        }

        List<ItemDrop.ItemData> items = new List<ItemDrop.ItemData>(m_inventory.GetAllItems());
        foreach (ItemDrop.ItemData item in items)
        {
            if (item == null || item.m_dropPrefab == null)
            {
                continue;
            }

            Vector3 position = transform.position + Vector3.up * 0.5f;
            GameObject dropped = Instantiate(item.m_dropPrefab, position, Quaternion.identity);
            ItemDrop drop = dropped.GetComponent<ItemDrop>();
            if (drop != null)
            {
                drop.m_itemData = item;
            }
        }

        m_inventory.GetAllItems().Clear();
        Save();
    }
}
