// Stand-in for the game's creature base class: health, level, faction and tamed state kept on
// its ZDO; damage goes Damage -> RPC "RPC_Damage" -> RPC_Damage, which applies the damage
// modifiers, lowers health and kills the creature at 0 (its m_onDeath listeners, such as
// CharacterDrop, run before it is removed). The owner walks or runs the creature along its move
// direction and moves it by its body's velocity, stopped by solid colliders, falling onto the
// ground below it (see UpdateMotion).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Character : MonoBehaviour, Hoverable
{
    public enum Faction
    {
        Players,
        AnimalsVeg,
        ForestMonsters,
        Undead,
        Demon,
        MountainMonsters,
        SeaMonsters,
        PlainsMonsters,
        Boss,
        MistlandsMonsters,
        Dverger,
        PlayerSpawned,
        TrainingDummy
    }

    private static readonly List<Character> s_characters = new List<Character>();

    public string m_name = "";
    public Faction m_faction = Faction.AnimalsVeg;
    public bool m_boss;
    public string m_defeatSetGlobalKey = "";
    public float m_health = 10f;
    public HitData.DamageModifiers m_damageModifiers;
    public float m_walkSpeed = 1.5f;
    public float m_speed = 4f;
    public float m_runSpeed = 7f;
    public float m_swimSpeed = 2f;
    public float m_flySlowSpeed = 5f;
    public float m_flyFastSpeed = 12f;
    public bool m_flying;
    public bool m_aiSkipTarget;
    public EffectList m_hitEffects = new EffectList();
    public EffectList m_critHitEffects = new EffectList();
    public EffectList m_backstabHitEffects = new EffectList();
    public EffectList m_deathEffects = new EffectList();
    public EffectList m_waterEffects = new EffectList();
    public EffectList m_tarEffects = new EffectList();
    public EffectList m_slideEffects = new EffectList();
    public EffectList m_jumpEffects = new EffectList();

    public Action m_onDeath;
    public Rigidbody m_body;
    public ZNetView m_nview;
    public ZSyncAnimation m_zanim;
    public BaseAI m_baseAI;
    protected CapsuleCollider m_collider;
    protected SEMan m_seman;
    protected int m_level = 1;
    protected bool m_dead;
    protected bool m_inAttack;
    protected bool m_staggering;
    private Vector3 m_moveDir;
    private float m_groundForceTimeout;
    internal bool m_run;
    private bool m_onGround = true;
    private static readonly int SolidMask = LayerMask.GetMask("Default", "static_solid", "Default_small", "piece", "terrain", "vehicle");

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Awake()
    {
        s_characters.Add(this);
        m_nview = GetComponent<ZNetView>();
        m_body = GetComponent<Rigidbody>();
        m_zanim = GetComponent<ZSyncAnimation>();
        m_baseAI = GetComponent<BaseAI>();
        m_collider = GetComponent<CapsuleCollider>();
        m_seman = new SEMan(this);
        if (m_nview == null || m_nview.GetZDO() == null) return;
        m_level = m_nview.GetZDO().GetInt(ZDOVars.s_level, 1);
        m_nview.Register<HitData>("RPC_Damage", RPC_Damage);
        m_nview.Register<float, bool>("RPC_Heal", RPC_Heal);
        if (!IsPlayer() && m_nview.IsOwner() && m_nview.GetZDO().GetFloat(ZDOVars.s_maxHealth, -1f) < 0f) SetupMaxHealth();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void OnDestroy()
    {
        s_characters.Remove(this);
    }

    protected virtual void Update()
    {
        if (IsOwner() && !IsDead()) UpdateMotion(Time.deltaTime);
        if (m_groundForceTimeout > 0f) m_groundForceTimeout -= Time.deltaTime;
        m_seman?.Update(Time.deltaTime);
    }

    private const float Gravity = 20f;
    private const float StepHeight = 0.35f;
    private const float Skin = 0.05f;

    /// <summary>One step of movement: along the move direction at walk or run speed plus the
    /// body's velocity. Horizontal movement above step height stops at contact with a solid
    /// collider, the body resting at its radius (plus a 5 cm skin) from the face;
    /// the creature then rises or falls by the velocity onto the ground below it (gravity
    /// pulls while it is in the air, and on landing the ground stops it unless
    /// TimeoutGroundForce holds the ground force off).</summary>
    private void UpdateMotion(float dt)
    {
        Vector3 velocity = m_body != null ? m_body.linearVelocity : Vector3.zero;
        Vector3 walk = m_moveDir;
        walk.y = 0f;
        if (walk.sqrMagnitude > 1f) walk.Normalize();
        walk *= m_run ? m_runSpeed : m_walkSpeed;
        Vector3 step = (walk + new Vector3(velocity.x, 0f, velocity.z)) * dt;
        if (dt <= 0f || (m_onGround && step.sqrMagnitude < 1e-8f && velocity.y == 0f)) return;
        Vector3 position = transform.position;
        float distance = step.magnitude;
        if (distance > 1e-4f)
        {
            // The body's own sphere, its bottom at step height, is cast along the step; a body
            // blocked within it moves up to contact, less the skin.
            float radius = m_collider != null ? m_collider.QueryRadius : 0.3f;
            Vector3 direction = step / distance;
            if (Physics.SphereCast(position + Vector3.up * (StepHeight + radius), radius, direction, out RaycastHit block, distance + Skin, SolidMask, QueryTriggerInteraction.Ignore))
                distance = Mathf.Max(0f, block.distance - Skin);
            position += direction * distance;
            if (walk.sqrMagnitude > 1e-4f) transform.rotation = Quaternion.LookRotation(walk);
        }

        position.y += velocity.y * dt;
        if (m_flying)
        {
            transform.position = position;
            return;
        }

        // Looking down from above the higher of the old and new heights catches a fall through a
        // surface within one step.
        Vector3 from = new Vector3(position.x, Mathf.Max(position.y, transform.position.y) + StepHeight, position.z);
        float ground = Physics.Raycast(from, Vector3.down, out RaycastHit hit, 1000f, SolidMask, QueryTriggerInteraction.Ignore)
            ? hit.point.y
            : position.y;
        if (position.y <= ground + 0.01f)
        {
            position.y = ground;
            m_onGround = true;
            if (m_groundForceTimeout <= 0f) velocity = Vector3.zero;
        }
        else
        {
            m_onGround = false;
            velocity.y -= Gravity * dt;
        }

        transform.position = position;
        if (m_body != null) m_body.linearVelocity = velocity;
    }

    public static List<Character> GetAllCharacters() => s_characters;

    public virtual bool IsPlayer() => false;

    public bool IsBoss() => m_boss;

    public bool IsDead() => m_dead;

    public bool IsOwner() => m_nview != null && m_nview.IsOwner();

    public bool IsFlying() => m_flying;

    public bool IsOnGround() => !m_flying && m_onGround;

    public bool InAttack() => m_inAttack;

    public bool IsStaggering() => m_staggering;

    public bool IsTamed() => m_nview != null && m_nview.IsValid() && m_nview.GetZDO().GetBool(ZDOVars.s_tamed);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTamed(bool tamed)
    {
        if (m_nview == null || !m_nview.IsValid() || IsTamed() == tamed) return;
        m_nview.GetZDO().Set(ZDOVars.s_tamed, tamed);
    }

    public int GetLevel() => m_level;

    /// <summary>Each level above 1 multiplies the base health; the level effects follow it.</summary>
    public void SetLevel(int level)
    {
        if (level < 1) return;
        m_level = level;
        if (m_nview != null && m_nview.IsValid()) m_nview.GetZDO().Set(ZDOVars.s_level, level);
        SetupMaxHealth();
        LevelEffects levelEffects = GetComponentInChildren<LevelEffects>(true);
        if (levelEffects != null) levelEffects.SetupLevelVisualization(level);
    }

    protected virtual void SetupMaxHealth()
    {
        SetMaxHealth(m_health * m_level);
    }

    public float GetMaxHealth() =>
        m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().GetFloat(ZDOVars.s_maxHealth, m_health) : m_health;

    /// <summary>Health above the new maximum is cut back to it.</summary>
    public void SetMaxHealth(float health)
    {
        if (m_nview == null || !m_nview.IsValid()) return;
        m_nview.GetZDO().Set(ZDOVars.s_maxHealth, health);
        if (GetHealth() > health) SetHealth(health);
    }

    public float GetHealth() =>
        m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().GetFloat(ZDOVars.s_health, GetMaxHealth()) : m_health;

    public void SetHealth(float health)
    {
        if (m_nview == null || !m_nview.IsValid()) return;
        m_nview.GetZDO().Set(ZDOVars.s_health, Mathf.Clamp(health, 0f, GetMaxHealth()));
    }

    public void Heal(float hp, bool showText = true)
    {
        if (hp > 0f && m_nview != null && m_nview.IsValid()) m_nview.InvokeRPC("RPC_Heal", hp, showText);
    }

    private void RPC_Heal(long sender, float hp, bool showText)
    {
        if (!IsOwner() || IsDead()) return;
        SetHealth(Mathf.Min(GetHealth() + hp, GetMaxHealth()));
    }

    public void Damage(HitData hit)
    {
        if (m_nview != null && m_nview.IsValid()) m_nview.InvokeRPC("RPC_Damage", hit);
    }

    /// <summary>The owner applies the hit: each damage type is scaled by this creature's
    /// modifier for it, the total comes off health, and at 0 the creature dies.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RPC_Damage(long sender, HitData hit)
    {
        if (hit == null || !IsOwner() || IsDead()) return;
        float total = DamageTaken(hit.m_damage, m_damageModifiers, IsPlayer());
        m_lastHitDamage = total;
        if (m_baseAI != null) m_baseAI.OnDamaged(total, hit.GetAttacker());
        if (total <= 0f) return;
        m_hitEffects.Create(transform.position, Quaternion.identity);
        SetHealth(GetHealth() - total);
        if (GetHealth() <= 0f) OnDeath();
    }

    /// <summary>Damage the last hit did after modifiers.</summary>
    public float m_lastHitDamage;

    public static float ModifierFactor(HitData.DamageModifier modifier)
    {
        switch (modifier)
        {
            case HitData.DamageModifier.Resistant: return 0.5f;
            case HitData.DamageModifier.VeryResistant: return 0.25f;
            case HitData.DamageModifier.SlightlyResistant: return 0.75f;
            case HitData.DamageModifier.Weak: return 1.5f;
            case HitData.DamageModifier.VeryWeak: return 2f;
            case HitData.DamageModifier.SlightlyWeak: return 1.25f;
            case HitData.DamageModifier.Immune:
            case HitData.DamageModifier.Ignore: return 0f;
            default: return 1f;
        }
    }

    public static float DamageTaken(HitData.DamageTypes d, HitData.DamageModifiers m, bool isPlayer)
    {
        float total = d.m_damage
                      + d.m_blunt * ModifierFactor(m.m_blunt)
                      + d.m_slash * ModifierFactor(m.m_slash)
                      + d.m_pierce * ModifierFactor(m.m_pierce)
                      + d.m_chop * ModifierFactor(m.m_chop)
                      + d.m_pickaxe * ModifierFactor(m.m_pickaxe)
                      + d.m_fire * ModifierFactor(m.m_fire)
                      + d.m_frost * ModifierFactor(m.m_frost)
                      + d.m_lightning * ModifierFactor(m.m_lightning)
                      + d.m_poison * ModifierFactor(m.m_poison)
                      + d.m_spirit * ModifierFactor(m.m_spirit);
        if (!isPlayer) total += d.m_nonPlayer;
        return Mathf.Max(0f, total);
    }

    protected virtual void OnDeath()
    {
        if (m_dead) return;
        m_dead = true;
        m_deathEffects.Create(transform.position, transform.rotation);
        m_onDeath?.Invoke();
        if (!string.IsNullOrEmpty(m_defeatSetGlobalKey) && ZoneSystem.instance != null) ZoneSystem.instance.SetGlobalKey(m_defeatSetGlobalKey);
        if (ZNetScene.instance != null) ZNetScene.instance.Destroy(gameObject);
        else Destroy(gameObject);
    }

    public SEMan GetSEMan() => m_seman;

    public BaseAI GetBaseAI() => m_baseAI;

    public CapsuleCollider GetCollider() => m_collider;

    public Vector3 GetCenterPoint() =>
        m_collider != null ? m_collider.WorldCenter : transform.position + Vector3.up;

    public Vector3 GetMoveDir() => m_moveDir;

    public void SetMoveDir(Vector3 dir) => m_moveDir = dir;

    public void TimeoutGroundForce(float time) => m_groundForceTimeout = time;

    public ZDOID GetZDOID() => m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().m_uid : ZDOID.None;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual string GetHoverName() => Localization.instance != null ? Localization.instance.Localize(m_name) : m_name;

    public virtual string GetHoverText() => GetHoverName();

    public virtual void Message(MessageHud.MessageType type, string msg, int amount = 0, Sprite icon = null)
    {
    }
}

public class ZSyncAnimation : MonoBehaviour
{
    public readonly List<string> m_triggers = new List<string>();

    public void SetTrigger(string name) => m_triggers.Add(name);
}

public class CharacterAnimEvent : MonoBehaviour
{
}

public interface Hoverable
{
    string GetHoverText();
    string GetHoverName();
}

public interface Interactable
{
    bool Interact(Humanoid user, bool hold, bool alt);
    bool UseItem(Humanoid user, ItemDrop.ItemData item);
}

public interface TextReceiver
{
}
