// Stand-in for the game's inventory: a named grid of item stacks held as a list of ItemData. New
// items fill up stacks of their kind (to the item's stack size), then the first free grid slots,
// row by row.
using System.Collections.Generic;
using UnityEngine;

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

    /// <summary>Adds a stack: it tops up stacks of the same item first, the rest goes to free
    /// slots; answers false (adding nothing) when it does not fit.</summary>
    public bool AddItem(ItemDrop.ItemData item)
    {
        if (item == null || item.m_stack <= 0 || !CanAddItem(item)) return false;
        int left = item.m_stack;
        foreach (ItemDrop.ItemData stack in m_inventory)
        {
            if (left <= 0) break;
            if (!SameKind(stack, item)) continue;
            int moved = System.Math.Min(left, MaxStack(stack) - stack.m_stack);
            if (moved <= 0) continue;
            stack.m_stack += moved;
            left -= moved;
        }

        while (left > 0)
        {
            ItemDrop.ItemData stack = item.Clone();
            stack.m_stack = System.Math.Min(left, MaxStack(item));
            stack.m_gridPos = FindEmptySlot();
            m_inventory.Add(stack);
            left -= stack.m_stack;
        }

        return true;
    }

    public bool CanAddItem(ItemDrop.ItemData item)
    {
        int room = 0;
        foreach (ItemDrop.ItemData stack in m_inventory)
            if (SameKind(stack, item)) room += System.Math.Max(0, MaxStack(stack) - stack.m_stack);
        return room + (m_width * m_height - m_inventory.Count) * MaxStack(item) >= item.m_stack;
    }

    /// <summary>How many of the item (by its name) the inventory holds.</summary>
    public int CountItems(string name)
    {
        int count = 0;
        foreach (ItemDrop.ItemData stack in m_inventory)
            if (stack.m_shared.m_name == name) count += stack.m_stack;
        return count;
    }

    /// <summary>Takes amount of the item (by its name) out, from as many stacks as it needs.</summary>
    public void RemoveItem(string name, int amount)
    {
        foreach (ItemDrop.ItemData stack in new List<ItemDrop.ItemData>(m_inventory))
        {
            if (amount <= 0) return;
            if (stack.m_shared.m_name != name) continue;
            int taken = System.Math.Min(amount, stack.m_stack);
            RemoveItem(stack, taken);
            amount -= taken;
        }
    }

    public ItemDrop.ItemData GetItem(string name) => m_inventory.Find(i => i.m_shared.m_name == name);

    /// <summary>The first free slot, row by row; the first row is the hotbar.</summary>
    private Vector2Int FindEmptySlot()
    {
        for (int y = 0; y < m_height; y++)
        for (int x = 0; x < m_width; x++)
            if (!m_inventory.Exists(i => i.m_gridPos.x == x && i.m_gridPos.y == y)) return new Vector2Int(x, y);
        return new Vector2Int(0, m_height);
    }

    private static bool SameKind(ItemDrop.ItemData a, ItemDrop.ItemData b) =>
        a.m_shared == b.m_shared || a.m_shared.m_name == b.m_shared.m_name && a.m_quality == b.m_quality;

    private static int MaxStack(ItemDrop.ItemData item) => System.Math.Max(1, item.m_shared.m_maxStackSize);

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
