// Stand-in for the game's growth component: a young creature that turns into its grown form (or
// one of several, picked by weight) once it has lived long enough. Its birth (world time) is kept
// on its ZDO; the grown form keeps its level and, with m_inheritTame, its tamed state.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Growup : MonoBehaviour
{
    public float m_growTime = 60f;
    public bool m_inheritTame = true;
    public GameObject m_grownPrefab;
    public List<GrownEntry> m_altGrownPrefabs = new List<GrownEntry>();

    private ZNetView m_nview;

    [Serializable]
    public class GrownEntry
    {
        public GameObject m_prefab;
        public float m_weight = 1f;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start()
    {
        m_nview = GetComponent<ZNetView>();
        if (m_nview != null && m_nview.IsOwner() && m_nview.GetZDO().GetLong(ZDOVars.s_spawnTime, 0L) == 0L)
        {
            m_nview.GetZDO().Set(ZDOVars.s_spawnTime, ZNet.instance.GetTime().Ticks);
        }

        InvokeRepeating("GrowUpdate", UnityEngine.Random.Range(10f, 15f), 10f);
    }

    /// <summary>Once the grow time has passed since its birth, the owner puts the grown form
    /// where the young one stands, with its level and (m_inheritTame) tamed state, and removes
    /// the young one.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GrowUpdate()
    {
        if (m_nview == null || !m_nview.IsValid() || !m_nview.IsOwner())
        {
            return;
        }

        long born = m_nview.GetZDO().GetLong(ZDOVars.s_spawnTime, 0L);
        if (born == 0L || (ZNet.instance.GetTime() - new DateTime(born)).TotalSeconds < m_growTime)
        {
            return;
        }

        GameObject prefab = GetPrefab();
        if (prefab == null)
        {
            return;
        }

        GameObject grown = UnityEngine.Object.Instantiate(prefab, transform.position, transform.rotation);
        Character young = GetComponent<Character>();
        Character adult = grown.GetComponent<Character>();
        if (young != null && adult != null)
        {
            if (m_inheritTame) adult.SetTamed(young.IsTamed());
            adult.SetLevel(young.GetLevel());
        }

        m_nview.Destroy();
    }

    private GameObject GetPrefab()
    {
        if (m_altGrownPrefabs == null || m_altGrownPrefabs.Count == 0)
        {
            return m_grownPrefab;
        }

        float total = 0f;
        foreach (GrownEntry entry in m_altGrownPrefabs)
        {
            if (entry != null && entry.m_prefab != null)
            {
                total += Mathf.Max(0f, entry.m_weight);
            }
        }

        float roll = UnityEngine.Random.Range(0f, total);
        GrownEntry last = null;
        foreach (GrownEntry entry in m_altGrownPrefabs)
        {
            if (entry == null || entry.m_prefab == null)
            {
                continue;
            }

            last = entry;
            roll -= Mathf.Max(0f, entry.m_weight);
            if (roll <= 0f)
            {
                return entry.m_prefab;
            }
        }

        return last != null ? last.m_prefab : m_grownPrefab;
    }
}
