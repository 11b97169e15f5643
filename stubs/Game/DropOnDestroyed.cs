// Stand-in for the game's drop-on-destroyed component: what an object drops when it is destroyed,
// and how high above it the drops appear.
using UnityEngine;

public class DropOnDestroyed : MonoBehaviour
{
    public DropTable m_dropWhenDestroyed = new DropTable();
    public float m_spawnYOffset = 0.5f;
    public float m_spawnYStep = 0.3f;
}
