// Stand-in for the game's drop table: weighted item rows, and how many rows are rolled.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DropTable
{
    public List<DropData> m_drops = new List<DropData>();
    public int m_dropMin = 1;
    public int m_dropMax = 1;

    [Serializable]
    public struct DropData
    {
        public GameObject m_item;
        public int m_stackMin;
        public int m_stackMax;
        public float m_weight;
    }
}
