// Stand-in for the game's procreation component: how tamed animals breed. Every update a tamed,
// fed animal with a tamed partner close by (and not too many of its kind around) gains a love
// point; with enough of them it may become pregnant (m_pregnancyChance), and after the pregnancy
// it gives birth to its tamed offspring. Love points and the pregnancy's start (world time) are
// kept on its ZDO.
using System;
using UnityEngine;

public class Procreation : MonoBehaviour
{
    public float m_updateInterval = 10f;
    public float m_totalCheckRange = 10f;
    public int m_maxCreatures = 4;
    public float m_partnerCheckRange = 3f;
    public float m_pregnancyChance = 0.5f;
    public float m_pregnancyDuration = 10f;
    public int m_requiredLovePoints = 4;
    public GameObject m_offspring;
    public int m_minOffspringLevel;
    public float m_spawnOffset = 2f;
    public float m_spawnOffsetMax;
    public bool m_spawnRandomDirection;
    public GameObject m_seperatePartner;
    public GameObject m_noPartnerOffspring;
    public EffectList m_birthEffects = new EffectList();
    public EffectList m_loveEffects = new EffectList();

    private ZNetView m_nview;
    private Character m_character;
    private Tameable m_tameable;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_character = GetComponent<Character>();
        m_tameable = GetComponent<Tameable>();
        float interval = Mathf.Max(0.1f, m_updateInterval);
        InvokeRepeating("Procreate", UnityEngine.Random.Range(interval, interval * 1.5f), interval);
    }

    private void Procreate()
    {
        if (m_nview == null || !m_nview.IsValid() || !m_nview.IsOwner() || m_character == null || !m_character.IsTamed()) return;
        ZDO zdo = m_nview.GetZDO();
        if (IsPregnant())
        {
            if (IsDue())
            {
                zdo.Set(ZDOVars.s_pregnant, 0L);
                GiveBirth();
            }

            return;
        }

        // An alerted animal still gains love points in this stub; the game's Procreation returns
        // early when its AI is alerted.
        if (m_tameable != null && m_tameable.IsHungry()) return;
        string own = Utils.GetPrefabName(gameObject);
        string partnerName = m_seperatePartner != null ? Utils.GetPrefabName(m_seperatePartner) : own;
        string offspringName = m_offspring != null ? Utils.GetPrefabName(m_offspring) : "";
        int kin = 0;
        Character partner = null;
        foreach (Character other in Character.GetAllCharacters())
        {
            if (other == null || other.IsDead()) continue;
            string name = Utils.GetPrefabName(other.gameObject);
            float distance = Vector3.Distance(other.transform.position, transform.position);
            if (distance <= m_totalCheckRange && (name == own || name == partnerName || name == offspringName)) kin++;
            if (other != m_character && name == partnerName && other.IsTamed() && distance <= m_partnerCheckRange) partner = other;
        }

        if (kin >= m_maxCreatures || (partner == null && m_noPartnerOffspring == null)) return;
        m_loveEffects.Create(transform.position, transform.rotation);
        int love = zdo.GetInt(ZDOVars.s_lovePoints) + 1;
        if (love >= m_requiredLovePoints)
        {
            love = 0;
            if (UnityEngine.Random.value <= m_pregnancyChance) MakePregnant();
        }

        zdo.Set(ZDOVars.s_lovePoints, love);
    }

    /// <summary>Starts a pregnancy now (world time).</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MakePregnant()
    {
        if (m_nview != null && m_nview.IsValid()) m_nview.GetZDO().Set(ZDOVars.s_pregnant, ZNet.instance.GetTime().Ticks);
    }

    public bool IsPregnant() => m_nview != null && m_nview.IsValid() && m_nview.GetZDO().GetLong(ZDOVars.s_pregnant, 0L) != 0L;

    public bool IsDue()
    {
        long start = m_nview.GetZDO().GetLong(ZDOVars.s_pregnant, 0L);
        return start != 0L && (ZNet.instance.GetTime() - new DateTime(start)).TotalSeconds > m_pregnancyDuration;
    }

    /// <summary>The offspring (or, with no partner near, the no-partner offspring) appears beside
    /// the mother, tamed like her and at least at her level.</summary>
    private void GiveBirth()
    {
        string partnerName = m_seperatePartner != null ? Utils.GetPrefabName(m_seperatePartner) : Utils.GetPrefabName(gameObject);
        bool partnerNear = Character.GetAllCharacters().Exists(c => c != null && c != m_character && !c.IsDead() &&
            Utils.GetPrefabName(c.gameObject) == partnerName && Vector3.Distance(c.transform.position, transform.position) <= m_partnerCheckRange);
        GameObject prefab = partnerNear || m_noPartnerOffspring == null ? m_offspring : m_noPartnerOffspring;
        if (prefab == null) return;
        Vector3 direction = transform.forward;
        if (m_spawnRandomDirection)
        {
            float angle = UnityEngine.Random.Range(0f, 360f) * Mathf.Deg2Rad;
            direction = new Vector3(Mathf.Sin(angle), 0f, Mathf.Cos(angle));
        }

        float offset = m_spawnOffsetMax > m_spawnOffset ? UnityEngine.Random.Range(m_spawnOffset, m_spawnOffsetMax) : m_spawnOffset;
        Vector3 position = transform.position + direction * offset;
        GameObject born = Instantiate(prefab, position, transform.rotation);
        Character child = born.GetComponent<Character>();
        if (child != null)
        {
            child.SetTamed(m_character.IsTamed());
            child.SetLevel(Mathf.Max(m_minOffspringLevel, m_character.GetLevel()));
        }

        m_birthEffects.Create(position, transform.rotation);
    }
}
