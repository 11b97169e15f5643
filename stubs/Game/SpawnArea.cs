// Stand-in for the game's spawn area (a nest or totem that keeps spawning creatures picked by
// weight from its list): here it only holds its list and spawns nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpawnArea : MonoBehaviour
{
    public List<SpawnData> m_prefabs = new List<SpawnData>();
    public EffectList m_spawnEffects = new EffectList();

    [Serializable]
    public class SpawnData
    {
        public GameObject m_prefab;
        public float m_weight = 1f;
        public int m_minLevel = 1;
        public int m_maxLevel = 1;
    }
}
