// Stand-in for the game's object database: registered item prefabs, recipes and status effects, with lookups.
using System.Collections.Generic;
using UnityEngine;

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance;

    public List<GameObject> m_items = new List<GameObject>();

    public List<Recipe> m_recipes = new List<Recipe>();

    public List<StatusEffect> m_StatusEffects = new List<StatusEffect>();

    public Dictionary<int, GameObject> m_itemByHash = new Dictionary<int, GameObject>();

    public Dictionary<ItemDrop.ItemData.SharedData, GameObject> m_itemByData = new Dictionary<ItemDrop.ItemData.SharedData, GameObject>();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Awake()
    {
        instance = this;
        UpdateRegisters();
    }

    public void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>Takes over another database's items, recipes and status effects.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CopyOtherDB(ObjectDB other)
    {
        if (other == null)
        {
            return;
        }

        m_items = new List<GameObject>(other.m_items);
        m_recipes = new List<Recipe>(other.m_recipes);
        m_StatusEffects = new List<StatusEffect>(other.m_StatusEffects);
        UpdateRegisters();
    }

    private void UpdateRegisters()
    {
        m_itemByHash.Clear();
        m_itemByData.Clear();
        foreach (GameObject item in m_items)
        {
            if (item == null)
            {
                continue;
            }

            m_itemByHash[item.name.GetStableHashCode()] = item;
            ItemDrop drop = item.GetComponent<ItemDrop>();
            if (drop != null && drop.m_itemData != null)
            {
                drop.m_itemData.m_dropPrefab = item;
            }

            if (drop != null && drop.m_itemData != null && drop.m_itemData.m_shared != null)
            {
                m_itemByData[drop.m_itemData.m_shared] = item;
            }
        }
    }

    /// <summary>The registered item prefab with this prefab name, or null.</summary>
    public GameObject GetItemPrefab(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        if (m_itemByHash.TryGetValue(name.GetStableHashCode(), out GameObject byHash) && byHash != null && Utils.GetPrefabName(byHash) == name)
        {
            return byHash;
        }

        // When the hash lookup misses, or finds a prefab with a different name, this stub searches
        // every registered item by name. The game's own lookup goes by the name hash alone and
        // gives null on a miss.
        foreach (GameObject item in m_items)
        {
            if (item != null && Utils.GetPrefabName(item) == name)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>The registered status effect with this name hash, or null.</summary>
    public StatusEffect GetStatusEffect(int nameHash)
    {
        foreach (StatusEffect effect in m_StatusEffects)
        {
            if (effect != null && effect.m_nameHash == nameHash)
            {
                return effect;
            }
        }

        return null;
    }
}
