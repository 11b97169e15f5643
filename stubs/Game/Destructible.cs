// Stand-in for the game's destructible: a world object (a tree stump, a spawner) that breaks when
// hit enough.
using UnityEngine;

public class Destructible : MonoBehaviour
{
    public EffectList m_hitEffect = new EffectList();
    public EffectList m_destroyedEffect = new EffectList();
}
