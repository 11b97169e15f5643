// Stand-in for the game's saddle component: the seat on a tamed creature, with the point a rider is attached to.
using UnityEngine;

public class Sadle : MonoBehaviour, Interactable
{
    public string m_hoverText = "";

    public Transform m_attachPoint;

    public float m_maxUseRange = 10f;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        return Localization.instance != null ? Localization.instance.Localize(m_hoverText) : m_hoverText;
    }

    /// <summary>Mounting and dismounting need the characters' riding machinery, which is not
    /// modelled here; no interaction takes effect.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool Interact(Humanoid character, bool hold, bool alt)
    {
        return false;
    }

    /// <summary>The rider is kept in network-synced data that is not modelled here, so there is
    /// never a rider.</summary>
    public bool HaveValidUser()
    {
        return false;
    }

    public bool UseItem(Humanoid user, ItemDrop.ItemData item)
    {
        return false;
    }

    public bool InUseDistance(Humanoid human)
    {
        if (human == null)
        {
            return false;
        }

        Vector3 seat = m_attachPoint != null ? m_attachPoint.position : transform.position;
        return Vector3.Distance(human.transform.position, seat) < m_maxUseRange;
    }
}
