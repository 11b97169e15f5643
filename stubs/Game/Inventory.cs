// Stand-in for the game's inventory: a named grid of item stacks held as a list of ItemData.
using System.Collections.Generic;

public class Inventory
{
    public string m_name = "";

    public int m_width = 4;

    public int m_height = 4;

    public List<ItemDrop.ItemData> m_inventory = new List<ItemDrop.ItemData>();

    public Inventory(string name, int width, int height)
    {
        m_name = name ?? "";
        m_width = width;
        m_height = height;
    }

    /// <summary>The live list of stacks held; changes to it change the inventory.</summary>
    public List<ItemDrop.ItemData> GetAllItems()
    {
        return m_inventory;
    }

    public int NrOfItems()
    {
        return m_inventory.Count;
    }

    public bool ContainsItem(ItemDrop.ItemData item)
    {
        return item != null && m_inventory.Contains(item);
    }

    /// <summary>Lowers the stack by amount; a stack that reaches zero leaves the inventory.</summary>
    public bool RemoveItem(ItemDrop.ItemData item, int amount)
    {
        if (item == null || amount <= 0 || !m_inventory.Contains(item))
        {
            return false;
        }

        item.m_stack -= amount;
        if (item.m_stack <= 0)
        {
            item.m_stack = 0;
            m_inventory.Remove(item);
        }

        return true;
    }

    public bool RemoveOneItem(ItemDrop.ItemData item)
    {
        return RemoveItem(item, 1);
    }
}
