// Stand-in for the game's stat-changing status effect: regeneration, movement, damage and damage-type modifiers.
using System.Collections.Generic;

public class SE_Stats : StatusEffect
{
    public float m_healthRegenMultiplier = 1f;

    public float m_staminaRegenMultiplier = 1f;

    public float m_eitrRegenMultiplier = 1f;

    public float m_runStaminaDrainModifier;

    public float m_jumpStaminaUseModifier;

    public float m_speedModifier;

    public float m_damageModifier;

    public float m_adrenalineModifier;

    public List<HitData.DamageModPair> m_mods = new List<HitData.DamageModPair>();
}
