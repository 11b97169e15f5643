// Stand-in for the game's status effect asset: a named, timed effect on a character, identified by its name hash.
using System;
using UnityEngine;

public class StatusEffect : ScriptableObject
{
    public string m_name = "";

    public int m_nameHash;

    public string m_tooltip = "";

    public Sprite m_icon;

    public float m_ttl;

    public StatusAttribute m_attributes;

    public EffectList m_startEffects = new EffectList();

    /// <summary>Seconds this copy has been on its character.</summary>
    public float m_time;

    [Flags]
    public enum StatusAttribute
    {
        None = 0,
        TamingBoost = 8,
    }
}
