// Stand-in for the game's private area (a ward): a protected circle around a placed ward that
// keeps others from using what is inside.
using System.Collections.Generic;
using UnityEngine;

public class PrivateArea : MonoBehaviour
{
    public static List<PrivateArea> m_allAreas = new List<PrivateArea>();

    public float m_radius = 10f;
    public Character.Faction m_ownerFaction = Character.Faction.Players;

    private void Awake()
    {
        m_allAreas.Add(this);
    }

    private void OnDestroy()
    {
        m_allAreas.Remove(this);
    }

    /// <summary>Whether the ward is switched on. The game keeps that switch in the ward's
    /// network object, which the stand-in does not have, so a live, enabled ward component
    /// counts as switched on.</summary>
    public bool IsEnabled()
    {
        return isActiveAndEnabled;
    }

    /// <summary>Whether a circle of the given radius around the point reaches into the ward
    /// (measured flat, ignoring height).</summary>
    public bool IsInside(Vector3 point, float radius)
    {
        Vector3 center = transform.position;
        float dx = point.x - center.x;
        float dz = point.z - center.z;
        return Mathf.Sqrt(dx * dx + dz * dz) < m_radius + radius;
    }

    /// <summary>Whether the point may be used: it may unless it lies within a switched-on
    /// ward. The game also lets a ward's owner and permitted players in; that list lives in the
    /// network object, which the stand-in does not have.</summary>
    public static bool CheckAccess(Vector3 point, float radius, bool flash, bool wardCheck)
    {
        foreach (PrivateArea area in m_allAreas)
        {
            if (area != null && area.IsEnabled() && area.IsInside(point, radius))
            {
                return false;
            }
        }

        return true;
    }
}
