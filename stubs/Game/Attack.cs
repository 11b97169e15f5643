// Stand-in for the game's attack: an item's attack (animation, kind, projectile), started by a
// humanoid with that item. At its trigger point it hits the attacker's target, or the nearest
// enemy, within the item's attack range with the item's damages, and spawns the item's
// on-hit object where it hits.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class Attack
{
    public AttackType m_attackType = AttackType.Horizontal;
    public string m_attackAnimation = "";
    public GameObject m_attackProjectile;

    [NonSerialized]
    public Humanoid m_character;

    [NonSerialized]
    public ItemDrop.ItemData m_weapon;

    public Attack Clone() => (Attack)MemberwiseClone();

    public void Start(Humanoid character, ItemDrop.ItemData weapon)
    {
        m_character = character;
        m_weapon = weapon;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnAttackTrigger()
    {
        if (m_character == null || m_weapon == null) return;
        float range = Mathf.Max(m_weapon.m_shared.m_aiAttackRange, 1f) + 1f;
        Character target = m_character.GetBaseAI() != null ? m_character.GetBaseAI().GetTargetCreature() : null;
        if (target == null || Vector3.Distance(target.transform.position, m_character.transform.position) > range)
            target = Character.GetAllCharacters()
                .Where(c => c != null && !c.IsDead() && BaseAI.IsEnemy(m_character, c) && Vector3.Distance(c.transform.position, m_character.transform.position) <= range)
                .OrderBy(c => Vector3.Distance(c.transform.position, m_character.transform.position))
                .FirstOrDefault();
        if (target == null) return;
        var hit = new HitData { m_damage = m_weapon.m_shared.m_damages };
        hit.SetAttacker(m_character);
        target.Damage(hit);
        if (m_weapon.m_shared.m_spawnOnHit != null) UnityEngine.Object.Instantiate(m_weapon.m_shared.m_spawnOnHit, target.transform.position, Quaternion.identity);
    }

    public enum AttackType
    {
        Horizontal,
        Projectile,
        None,
        Area,
    }
}
