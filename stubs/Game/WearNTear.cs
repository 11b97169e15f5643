// Stand-in for the game's wear-and-tear component: the health and support of a built piece.
using UnityEngine;

public class WearNTear : MonoBehaviour
{
    public EffectList m_hitEffect = new EffectList();
}
