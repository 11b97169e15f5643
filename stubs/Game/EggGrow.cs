// Stand-in for the game's egg growth: a lone egg lying in the world grows while it has what it
// needs (a heat source around it if m_requireNearbyFire, a roof above it if m_requireUnderRoof)
// and hatches into its creature (tamed if m_tamed) after m_growTime. The growth start (world
// time) is kept on its ZDO and cleared whenever the egg stops growing.
using System;
using UnityEngine;

public class EggGrow : MonoBehaviour
{
    public float m_growTime = 60f;
    public GameObject m_grownPrefab;
    public bool m_tamed;
    public bool m_requireNearbyFire = true;
    public bool m_requireUnderRoof = true;
    public float m_updateInterval = 5f;
    public EffectList m_hatchEffect = new EffectList();
    public GameObject m_notGrowingObject;

    private static readonly int s_growStart = ZDO.Hash("GrowStart");
    private ZNetView m_nview;
    private ItemDrop m_item;

    private void Start()
    {
        m_nview = GetComponent<ZNetView>();
        m_item = GetComponent<ItemDrop>();
        InvokeRepeating("GrowUpdate", UnityEngine.Random.Range(m_updateInterval, m_updateInterval * 2f), m_updateInterval);
    }

    private void GrowUpdate()
    {
        if (m_nview == null || !m_nview.IsValid() || !m_nview.IsOwner()) return;
        bool growing = CanGrow();
        if (m_notGrowingObject != null) m_notGrowingObject.SetActive(!growing);
        ZDO zdo = m_nview.GetZDO();
        if (!growing)
        {
            zdo.Set(s_growStart, 0L);
            return;
        }

        long start = zdo.GetLong(s_growStart, 0L);
        if (start == 0L)
        {
            zdo.Set(s_growStart, ZNet.instance.GetTime().Ticks);
            return;
        }

        if ((ZNet.instance.GetTime() - new DateTime(start)).TotalSeconds >= m_growTime) Hatch();
    }

    /// <summary>A stack of eggs does not grow; a lone egg needs heat and shelter as it says.</summary>
    public bool CanGrow()
    {
        if (m_item != null && m_item.m_itemData != null && m_item.m_itemData.m_stack > 1) return false;
        if (m_requireNearbyFire && !EffectArea.IsPointInsideArea(transform.position, EffectArea.Type.Heat, 0.5f)) return false;
        return !m_requireUnderRoof || Physics.Raycast(transform.position + Vector3.up * 0.2f, Vector3.up, 30f, LayerMask.GetMask("piece", "static_solid"));
    }

    private void Hatch()
    {
        if (m_grownPrefab == null) return;
        GameObject hatched = Instantiate(m_grownPrefab, transform.position, transform.rotation);
        Character character = hatched.GetComponent<Character>();
        if (character != null)
        {
            if (m_tamed) character.SetTamed(true);
            if (m_item != null && m_item.m_itemData != null) character.SetLevel(Mathf.Max(1, m_item.m_itemData.m_quality));
        }

        m_hatchEffect.Create(transform.position, transform.rotation);
        m_nview.Destroy();
    }
}
