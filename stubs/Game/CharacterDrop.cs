// Stand-in for the game's character drop component: the loot rows a creature drops when it
// dies. It listens to its creature's death, rolls its rows (GenerateDropList) and drops the
// items beside the body.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class CharacterDrop : MonoBehaviour
{
    public List<Drop> m_drops = new List<Drop>();
    public Character m_character;

    [Serializable]
    public class Drop
    {
        public GameObject m_prefab;
        public int m_amountMin = 1;
        public int m_amountMax = 1;
        public float m_chance = 1f;
        public bool m_onePerPlayer;
        public bool m_levelMultiplier = true;
        public bool m_dontScale;
    }

    private void Start()
    {
        m_character = GetComponent<Character>();
        if (m_character != null) m_character.m_onDeath += OnDeath;
    }

    private void OnDeath()
    {
        DropItems(GenerateDropList(), m_character.GetCenterPoint(), 0.5f);
    }

    /// <summary>Rolls every row: a row drops when a random value falls within its chance, with an
    /// amount between its minimum and maximum, times the creature's level where the row says so;
    /// a one-per-player row drops one for each player online.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<KeyValuePair<GameObject, int>> GenerateDropList()
    {
        var result = new List<KeyValuePair<GameObject, int>>();
        int level = m_character != null ? Mathf.Max(1, m_character.GetLevel()) : 1;
        foreach (Drop drop in m_drops)
        {
            if (drop == null || drop.m_prefab == null || UnityEngine.Random.value >= drop.m_chance) continue;
            int amount;
            if (drop.m_onePerPlayer) amount = ZNet.instance != null ? ZNet.instance.GetNrOfPlayers() : 1;
            else
            {
                amount = UnityEngine.Random.Range(drop.m_amountMin, Mathf.Max(drop.m_amountMin, drop.m_amountMax) + 1);
                if (drop.m_levelMultiplier) amount *= level;
            }

            if (amount > 0) result.Add(new KeyValuePair<GameObject, int>(drop.m_prefab, amount));
        }

        return result;
    }

    /// <summary>Drops each item as one stack spread around the point.</summary>
    public static void DropItems(List<KeyValuePair<GameObject, int>> drops, Vector3 centerPos, float dropArea)
    {
        foreach (KeyValuePair<GameObject, int> drop in drops)
        {
            Vector2 offset = UnityEngine.Random.insideUnitCircle * dropArea;
            GameObject item = Instantiate(drop.Key, centerPos + new Vector3(offset.x, 0f, offset.y), Quaternion.identity);
            ItemDrop itemDrop = item.GetComponent<ItemDrop>();
            if (itemDrop != null) itemDrop.m_itemData.m_stack = drop.Value;
        }
    }
}
