// Stand-in for the game's per-character status effect manager: the copies of status effects on one character.
using System.Collections.Generic;
using UnityEngine;

public class SEMan
{
    public Character m_character;

    public List<StatusEffect> m_statusEffects = new List<StatusEffect>();

    public SEMan(Character character)
    {
        m_character = character;
    }

    /// <summary>Puts a copy of the object database's effect with this name hash on the character;
    /// an effect already present is kept and returned.</summary>
    public StatusEffect AddStatusEffect(int nameHash)
    {
        StatusEffect existing = GetStatusEffect(nameHash);
        if (existing != null)
        {
            return existing;
        }

        StatusEffect template = ObjectDB.instance != null ? ObjectDB.instance.GetStatusEffect(nameHash) : null;
        if (template == null)
        {
            return null;
        }

        StatusEffect copy = Object.Instantiate(template);
        m_statusEffects.Add(copy);
        return copy;
    }

    private StatusEffect GetStatusEffect(int nameHash)
    {
        foreach (StatusEffect effect in m_statusEffects)
        {
            if (effect != null && effect.m_nameHash == nameHash)
            {
                return effect;
            }
        }

        return null;
    }

    public bool HaveStatusEffect(int nameHash)
    {
        return GetStatusEffect(nameHash) != null;
    }

    public bool RemoveStatusEffect(int nameHash)
    {
        StatusEffect effect = GetStatusEffect(nameHash);
        if (effect == null)
        {
            return false;
        }

        m_statusEffects.Remove(effect);
        Object.Destroy(effect);
        return true;
    }

    /// <summary>Ages the effects; one with a time to live is removed when it runs out.</summary>
    public void Update(float dt)
    {
        foreach (StatusEffect effect in m_statusEffects.ToArray())
        {
            if (effect == null)
            {
                continue;
            }

            effect.m_time += dt;
            if (effect.m_ttl > 0f && effect.m_time >= effect.m_ttl)
            {
                m_statusEffects.Remove(effect);
                Object.Destroy(effect);
            }
        }
    }

    public bool HaveStatusAttribute(StatusEffect.StatusAttribute value)
    {
        foreach (StatusEffect effect in m_statusEffects)
        {
            if (effect != null && (effect.m_attributes & value) != 0)
            {
                return true;
            }
        }

        return false;
    }
}
