// Stand-in for the game's mine rock: a rock that is mined away piece by piece.
using UnityEngine;

public class MineRock : MonoBehaviour
{
    public EffectList m_hitEffect = new EffectList();
    public EffectList m_destroyedEffect = new EffectList();
}
