// Stand-in for the game's hit description: damage by type, the damage modifier tables, and who dealt the hit.
using System;

public class HitData
{
    public DamageTypes m_damage;

    private Character m_attackerCharacter;

    public void SetAttacker(Character attacker)
    {
        m_attackerCharacter = attacker;
    }

    public bool HaveAttacker()
    {
        return m_attackerCharacter != null;
    }

    public Character GetAttacker()
    {
        return m_attackerCharacter;
    }

    [Flags]
    public enum DamageType
    {
        Damage = 1,
        Blunt = 2,
        Slash = 4,
        Pierce = 8,
        Chop = 16,
        /// <summary>
        /// The game's DamageType also has Pickaxe as 32, which this stub leaves out, so m_pickaxe
        /// has no matching flag here.
        /// </summary>
        Fire = 64,
        Frost = 128,
        Lightning = 256,
        Poison = 512,
        Spirit = 1024,
    }

    public enum DamageModifier
    {
        Normal,
        Resistant,
        Weak,
        Immune,
        Ignore,
        VeryResistant,
        VeryWeak,
        SlightlyResistant,
        SlightlyWeak,
    }

    [Serializable]
    public struct DamageModPair
    {
        public DamageType m_type;

        public DamageModifier m_modifier;
    }

    [Serializable]
    public struct DamageTypes
    {
        public float m_damage;

        public float m_blunt;

        public float m_slash;

        public float m_pierce;

        public float m_chop;

        public float m_pickaxe;

        public float m_fire;

        public float m_frost;

        public float m_lightning;

        public float m_poison;

        public float m_spirit;

        public float m_nonPlayer;
    }

    [Serializable]
    public struct DamageModifiers
    {
        public DamageModifier m_blunt;

        public DamageModifier m_slash;

        public DamageModifier m_pierce;

        public DamageModifier m_chop;

        public DamageModifier m_pickaxe;

        public DamageModifier m_fire;

        public DamageModifier m_frost;

        public DamageModifier m_lightning;

        public DamageModifier m_poison;

        public DamageModifier m_spirit;
    }
}
