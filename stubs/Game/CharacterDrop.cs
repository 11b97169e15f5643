// Stand-in for the game's character drop component: the loot rows a creature drops when it dies.
using System;
using System.Collections.Generic;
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

    /// <summary>Rolls every row: a row drops when a random value falls within its chance, with
    /// an amount between its minimum and maximum. Rows that roll nothing are left out.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public List<KeyValuePair<GameObject, int>> GenerateDropList()
    {
        var result = new List<KeyValuePair<GameObject, int>>();
        if (m_drops == null)
        {
            return result;
        }

        // The creature's level (for m_levelMultiplier) and the player count (for
        // m_onePerPlayer) belong to the character and the network, which the stand-in does
        // not reach, so rows roll as for a level 1 creature and one player.
        foreach (Drop drop in m_drops)
        {
            if (drop == null || drop.m_prefab == null)
            {
                continue;
            }

            if (UnityEngine.Random.value >= drop.m_chance)
            {
                continue;
            }

            int amount = drop.m_onePerPlayer
                ? 1
                : UnityEngine.Random.Range(drop.m_amountMin, Mathf.Max(drop.m_amountMin, drop.m_amountMax) + 1);
            if (amount > 0)
            {
                result.Add(new KeyValuePair<GameObject, int>(drop.m_prefab, amount));
            }
        }

        return result;
    }
}
