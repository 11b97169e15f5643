// Stand-in for the game's procreation component: how tamed animals breed (partners nearby, love
// points, a pregnancy, then offspring).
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

    /// <summary>The game stores the pregnancy's start in the creature's network object, which
    /// the stand-in does not have. It exists so it can be patched.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MakePregnant()
    {
    }
}
