// Stand-in for the game's egg growth: an egg that hatches into a creature after a time, given
// warmth and shelter as it requires.
using UnityEngine;

public class EggGrow : MonoBehaviour
{
    public float m_growTime = 60f;
    public GameObject m_grownPrefab;
    public bool m_tamed;
    public bool m_requireNearbyFire = true;
    public bool m_requireUnderRoof = true;
    public EffectList m_hatchEffect = new EffectList();
    public GameObject m_notGrowingObject;
}
