// Stand-in for the game's effect areas: a trigger collider that marks its space as warm, burning,
// a player base and so on (a campfire's heat, for instance).
using System;
using System.Collections.Generic;
using UnityEngine;

public class EffectArea : MonoBehaviour
{
    [Flags]
    public enum Type
    {
        None = 0,
        Heat = 1,
        Fire = 2,
        Burning = 8,
    }

    public Type m_type = Type.None;

    private static readonly List<EffectArea> s_allAreas = new List<EffectArea>();
    private Collider m_collider;

    private void Awake()
    {
        m_collider = GetComponent<Collider>();
        s_allAreas.Add(this);
    }

    private void OnDestroy()
    {
        s_allAreas.Remove(this);
    }

    /// <summary>Whether a sphere of the radius around the point touches a live area of the type.</summary>
    public static bool IsPointInsideArea(Vector3 point, Type type, float radius = 0f)
    {
        foreach (EffectArea area in s_allAreas)
        {
            if (area == null || !area.isActiveAndEnabled || (area.m_type & type) == 0 || area.m_collider == null) continue;
            if (Vector3.Distance(area.m_collider.ClosestPoint(point), point) <= radius) return true;
        }

        return false;
    }
}
