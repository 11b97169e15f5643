// Stand-in for the game's instance renderer: draws many copies of one mesh (grass, small rocks)
// with one material kept in a field rather than on a Renderer.
using UnityEngine;

public class InstanceRenderer : MonoBehaviour
{
    public Material m_material;
}
