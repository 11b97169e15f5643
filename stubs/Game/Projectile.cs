// Stand-in for the game's projectile: an arrow or spell in flight, and the effects of its hit.
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public EffectList m_hitEffects = new EffectList();
    public EffectList m_hitWaterEffects = new EffectList();
    public EffectList m_spawnOnHitEffects = new EffectList();
}
