// Stand-in for the game's large mine rock: a big rock split into many mineable areas.
using UnityEngine;

public class MineRock5 : MonoBehaviour
{
    public EffectList m_hitEffect = new EffectList();
    public EffectList m_destroyedEffect = new EffectList();
}
