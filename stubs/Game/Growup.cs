// Stand-in for the game's growth component: a young creature that turns into its grown form (or
// one of several, picked by weight) once it has lived long enough.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Growup : MonoBehaviour
{
    public float m_growTime = 60f;
    public bool m_inheritTame = true;
    public GameObject m_grownPrefab;
    public List<GrownEntry> m_altGrownPrefabs = new List<GrownEntry>();

    private float _spawnTime;

    [Serializable]
    public class GrownEntry
    {
        public GameObject m_prefab;
        public float m_weight = 1f;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start()
    {
        _spawnTime = Time.time;
        InvokeRepeating("GrowUpdate", UnityEngine.Random.Range(10f, 15f), 10f);
    }

    /// <summary>Once the grow time has passed, puts the grown form where the young one stands
    /// and removes the young one. Carrying over level and tameness needs the character, which
    /// the stand-in does not reach.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GrowUpdate()
    {
        if (Time.time - _spawnTime < m_growTime)
        {
            return;
        }

        GameObject prefab = GetPrefab();
        if (prefab == null)
        {
            return;
        }

        UnityEngine.Object.Instantiate(prefab, transform.position, transform.rotation);
        UnityEngine.Object.Destroy(gameObject);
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
