// Stand-in for the game's effect list: the visual and sound prefabs played together for one
// event (a hit, a birth, a pick).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EffectList
{
    public EffectData[] m_effectPrefabs = new EffectData[0];

    [Serializable]
    public class EffectData
    {
        public GameObject m_prefab;
        public bool m_enabled = true;
        public bool m_attach;
        public bool m_follow;
        public bool m_inheritParentScale;
    }

    /// <summary>Puts an instance of every enabled effect prefab at the position and rotation,
    /// and returns the instances.</summary>
    public GameObject[] Create(Vector3 basePos, Quaternion baseRot)
    {
        var created = new List<GameObject>();
        if (m_effectPrefabs == null)
        {
            return created.ToArray();
        }

        foreach (EffectData effect in m_effectPrefabs)
        {
            if (effect == null || !effect.m_enabled || effect.m_prefab == null)
            {
                continue;
            }

            created.Add(UnityEngine.Object.Instantiate(effect.m_prefab, basePos, baseRot));
        }

        return created.ToArray();
    }
}
