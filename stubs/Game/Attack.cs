// Stand-in for the game's attack description: animation, attack kind and projectile of an item's attack, and who is attacking.
using System;
using UnityEngine;

[Serializable]
public class Attack
{
    public AttackType m_attackType = AttackType.Horizontal;

    public string m_attackAnimation = "";

    public GameObject m_attackProjectile;

    [NonSerialized]
    public Humanoid m_character;

    /// <summary>The moment of an attack's animation where it hits or fires. Dealing the hit needs
    /// the characters' combat machinery, which is not modelled here.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnAttackTrigger()
    {
    }

    public enum AttackType
    {
        Horizontal,
        Vertical,
        Projectile,
        None,
        Area,
        TriggerProjectile,
    }
}
