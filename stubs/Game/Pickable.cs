// Stand-in for the game's pickable: a plant or item in the world that a player picks up.
using UnityEngine;

public class Pickable : MonoBehaviour
{
    public EffectList m_pickEffector = new EffectList();
}
