// Stand-in for the game's creature AI: BaseAI (senses, faction hostility, heading toward a point
// in a straight line, with a path found when nothing solid stands on that line), MonsterAI (once
// alerted, targets the nearest enemy, looking again each second, chases it and attacks it with
// the attack items whose health band, interval and range allow; walks to a static target it is
// given; follows a follow target; eats matching items on the ground when its Tameable is hungry)
// and AnimalAI (runs from danger). The owner runs UpdateAI each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class BaseAI : MonoBehaviour
{
    public static List<BaseAI> m_instances = new List<BaseAI>();

    public float m_viewRange = 50f;
    public float m_hearRange = 9999f;
    public bool m_huntPlayer;
    public float m_randomMoveInterval = 5f;
    public float m_randomMoveRange = 4f;
    public bool m_avoidFire;
    public bool m_afraidOfFire;
    public float m_lastFindPathTime;
    public float m_timeSinceHurt = 99999f;
    public Tameable m_tamable;
    public Character m_character;
    public ZNetView m_nview;
    public ZSyncAnimation m_animator;
    public bool m_eventCreature;
    protected bool m_alerted;
    protected bool m_sleeping;
    protected bool m_lastFoundPath = true;
    protected Character m_lastAttacker;

    protected virtual void Awake()
    {
        m_instances.Add(this);
        m_character = GetComponent<Character>();
        m_nview = GetComponent<ZNetView>();
        m_animator = GetComponent<ZSyncAnimation>();
        if (m_tamable == null) m_tamable = GetComponent<Tameable>();
    }

    protected virtual void OnDestroy()
    {
        m_instances.Remove(this);
    }

    protected virtual void Update()
    {
        if (m_nview == null || !m_nview.IsOwner() || m_character == null || m_character.IsDead()) return;
        m_timeSinceHurt += Time.deltaTime;
        UpdateAI(Time.deltaTime);
    }

    public virtual bool UpdateAI(float dt) => true;

    internal void OnDamaged(float damage, Character attacker)
    {
        m_timeSinceHurt = 0f;
        m_lastAttacker = attacker;
        if (attacker != null) SetAlerted(true);
    }

    public bool IsAlerted() => m_alerted;

    protected virtual void SetAlerted(bool alert) => m_alerted = alert;

    public bool IsSleeping() => m_sleeping;

    public bool HuntPlayer() => m_huntPlayer;

    public void SetHuntPlayer(bool hunt) => m_huntPlayer = hunt;

    public bool IsEventCreature() => m_eventCreature;

    public virtual Character GetTargetCreature() => null;

    public bool FoundPath() => m_lastFoundPath;

    /// <summary>A path exists when no solid collider stands on the straight line there.</summary>
    public bool HavePath(Vector3 target)
    {
        Vector3 from = transform.position + Vector3.up * 0.5f;
        Vector3 to = target + Vector3.up * 0.5f;
        float distance = Vector3.Distance(from, to);
        return distance < 0.01f || !Physics.Raycast(from, (to - from) / distance, distance, LayerMask.GetMask("static_solid", "piece"));
    }

    /// <summary>Heads straight for the point at walk or run speed (the character moves itself
    /// along its move direction) and looks for a path there; true once within the distance.</summary>
    public bool MoveTo(float dt, Vector3 point, float dist, bool run)
    {
        Vector3 delta = point - transform.position;
        delta.y = 0f;
        m_lastFindPathTime = Time.time;
        m_lastFoundPath = HavePath(point);
        if (delta.magnitude <= dist)
        {
            StopMoving();
            return true;
        }

        Vector3 dir = delta.normalized;
        transform.rotation = Quaternion.LookRotation(dir);
        if (m_character != null)
        {
            m_character.m_run = run;
            m_character.SetMoveDir(dir);
        }

        return false;
    }

    public void StopMoving()
    {
        if (m_character != null) m_character.SetMoveDir(Vector3.zero);
    }

    public void LookAt(Vector3 point)
    {
        Vector3 dir = point - transform.position;
        dir.y = 0f;
        if (dir.sqrMagnitude > 0.0001f) transform.rotation = Quaternion.LookRotation(dir);
    }

    public bool IsLookingAt(Vector3 point, float minAngle, bool inverted)
    {
        Vector3 dir = point - transform.position;
        dir.y = 0f;
        if (dir.sqrMagnitude < 0.0001f) return true;
        float angle = Vector3.Angle(dir, inverted ? -transform.forward : transform.forward);
        return angle <= minAngle;
    }

    public bool IsEnemy(Character other) => IsEnemy(m_character, other);

    /// <summary>Players and their tamed creatures stand against the monster factions; animals
    /// are nobody's enemy; creatures of one faction never fight each other.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsEnemy(Character a, Character b)
    {
        if (a == null || b == null || a == b) return false;
        bool aFriendly = a.IsPlayer() || a.IsTamed() || a.m_faction == Character.Faction.PlayerSpawned;
        bool bFriendly = b.IsPlayer() || b.IsTamed() || b.m_faction == Character.Faction.PlayerSpawned;
        if (aFriendly && bFriendly) return false;
        if (aFriendly || bFriendly)
        {
            Character other = aFriendly ? b : a;
            return other.m_faction != Character.Faction.AnimalsVeg;
        }

        if (a.m_faction == b.m_faction) return false;
        return a.m_faction == Character.Faction.Dverger || b.m_faction == Character.Faction.Dverger;
    }

    /// <summary>The nearest living enemy in view range.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Character FindEnemy()
    {
        Character best = null;
        float bestDistance = m_viewRange;
        foreach (Character other in Character.GetAllCharacters())
        {
            if (other == null || other.IsDead() || other.m_aiSkipTarget || !IsEnemy(m_character, other)) continue;
            float d = Vector3.Distance(other.transform.position, transform.position);
            if (d < bestDistance)
            {
                bestDistance = d;
                best = other;
            }
        }

        return best;
    }
}

public class MonsterAI : BaseAI
{
    public Character m_targetCreature;
    public StaticTarget m_targetStatic;
    public bool m_attackPlayerObjects = true;
    public float m_alertRange = 9999f;
    public float m_maxChaseDistance;
    public bool m_fleeIfHurtWhenTargetCantBeReached = true;
    public bool m_fleeIfNotAlerted;
    public float m_fleeIfLowHealth;
    public List<ItemDrop> m_consumeItems = new List<ItemDrop>();
    public float m_consumeRange = 2f;
    public float m_consumeSearchRange = 5f;
    public float m_consumeSearchInterval = 10f;
    public ItemDrop m_consumeTarget;
    public Action<ItemDrop> m_onConsumedItem;
    public float m_timeSinceSensedTargetCreature;
    private GameObject m_follow;
    private float m_consumeSearchTimer;
    public const float AlertFadeSeconds = 20f;
    private const float TargetInterval = 1f;
    private float m_updateTargetTimer;

    public GameObject GetFollowTarget() => m_follow;

    public void SetFollowTarget(GameObject go) => m_follow = go;

    public override Character GetTargetCreature() => m_targetCreature;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool UpdateAI(float dt)
    {
        // A target that has gone far out of reach is given up.
        float reach = Mathf.Max(m_viewRange, m_maxChaseDistance, 30f);
        if (m_targetCreature != null && (m_targetCreature.IsDead() || !IsEnemy(m_character, m_targetCreature) ||
                                         Vector3.Distance(m_targetCreature.transform.position, transform.position) > reach)) m_targetCreature = null;
        // An alerted or hunting monster looks for the nearest enemy when it has none, and again
        // each second while it chases one; a static target it was given is kept.
        m_updateTargetTimer -= dt;
        if ((m_alerted || m_huntPlayer) && m_targetStatic == null && (m_targetCreature == null || m_updateTargetTimer <= 0f))
        {
            m_updateTargetTimer = TargetInterval;
            Character enemy = FindEnemy();
            if (enemy != null) m_targetCreature = enemy;
        }

        m_timeSinceSensedTargetCreature = m_targetCreature != null ? 0f : m_timeSinceSensedTargetCreature + dt;
        // Alertness fades once no enemy has been sensed for a while.
        if (m_alerted && m_timeSinceSensedTargetCreature > AlertFadeSeconds) SetAlerted(false);
        if (m_targetStatic != null)
        {
            MoveTo(dt, m_targetStatic.transform.position, 1.5f, true);
            return true;
        }

        if (m_targetCreature != null)
        {
            MoveTo(dt, m_targetCreature.transform.position, 1.5f, true);
            UpdateAttack();
            return true;
        }

        if (UpdateConsumeItem(dt)) return true;
        if (m_follow != null) MoveTo(dt, m_follow.transform.position, 3f, false);
        else StopMoving();
        return true;
    }

    /// <summary>An attack item can be chosen when the creature's health fraction lies in its
    /// band, its interval has passed since its last use and the target is within its range.</summary>
    public bool CanUseAttack(ItemDrop.ItemData item, Character target)
    {
        ItemDrop.ItemData.SharedData shared = item.m_shared;
        float health = m_character.GetHealth() / Mathf.Max(1f, m_character.GetMaxHealth());
        if (health < shared.m_aiMinHealthPercentage || health > shared.m_aiMaxHealthPercentage) return false;
        if (m_lastAttackTimes.TryGetValue(shared, out float last) && Time.time - last < shared.m_aiAttackInterval) return false;
        return target == null || Vector3.Distance(target.transform.position, transform.position) <= shared.m_aiAttackRange + 1f;
    }

    /// <summary>A humanoid's attack items, as it carries them.</summary>
    public static ItemDrop.ItemData[] GetAttackItems(Humanoid humanoid) =>
        humanoid.m_defaultItems.Where(i => i != null && i.GetComponent<ItemDrop>() != null).Select(i => i.GetComponent<ItemDrop>().m_itemData).ToArray();

    private void UpdateAttack()
    {
        if (!(m_character is Humanoid humanoid) || Time.time < m_nextAttack) return;
        m_nextAttack = Time.time + 1f;
        ItemDrop.ItemData[] usable = GetAttackItems(humanoid).Where(i => CanUseAttack(i, m_targetCreature)).ToArray();
        if (usable.Length > 0) DoAttack(humanoid, usable[UnityEngine.Random.Range(0, usable.Length)]);
    }

    /// <summary>Starts the item's attack and reaches its trigger point.</summary>
    public void DoAttack(Humanoid humanoid, ItemDrop.ItemData item)
    {
        m_lastAttackTimes[item.m_shared] = Time.time;
        Attack attack = item.m_shared.m_attack.Clone();
        attack.Start(humanoid, item);
        attack.OnAttackTrigger();
    }

    private readonly Dictionary<ItemDrop.ItemData.SharedData, float> m_lastAttackTimes = new Dictionary<ItemDrop.ItemData.SharedData, float>();
    private float m_nextAttack;

    /// <summary>A hungry tame eats the nearest ground item that is on its list.</summary>
    private bool UpdateConsumeItem(float dt)
    {
        if (m_consumeItems == null || m_consumeItems.Count == 0 || m_tamable == null || !m_tamable.IsHungry()) return false;
        m_consumeSearchTimer += dt;
        if (m_consumeTarget == null && m_consumeSearchTimer >= m_consumeSearchInterval)
        {
            m_consumeSearchTimer = 0f;
            m_consumeTarget = FindClosestConsumableItem(m_consumeSearchRange);
        }

        if (m_consumeTarget == null) return false;
        if (!MoveTo(dt, m_consumeTarget.transform.position, m_consumeRange, false)) return true;
        LookAt(m_consumeTarget.transform.position);
        if (IsLookingAt(m_consumeTarget.transform.position, 20f, false) && m_consumeTarget.RemoveOne())
        {
            m_onConsumedItem?.Invoke(m_consumeTarget);
            if (m_animator != null) m_animator.SetTrigger("consume");
            m_consumeTarget = null;
        }

        return true;
    }

    private ItemDrop FindClosestConsumableItem(float maxRange)
    {
        ItemDrop best = null;
        float bestDistance = maxRange;
        foreach (ItemDrop item in FindObjectsByType<ItemDrop>(FindObjectsSortMode.None))
        {
            if (item.m_itemData == null || !m_consumeItems.Exists(c => c != null && c.m_itemData.m_shared.m_name == item.m_itemData.m_shared.m_name)) continue;
            float d = Vector3.Distance(item.transform.position, transform.position);
            if (d < bestDistance)
            {
                bestDistance = d;
                best = item;
            }
        }

        return best;
    }
}

public class AnimalAI : BaseAI
{
    public float m_timeToSafe = 4f;
    private Character m_target;
    private float m_inDangerTimer;

    /// <summary>An animal that was hurt or sees an enemy runs from it until it has been safe
    /// for m_timeToSafe seconds.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool UpdateAI(float dt)
    {
        Character threat = m_lastAttacker != null && !m_lastAttacker.IsDead() && m_timeSinceHurt < m_timeToSafe ? m_lastAttacker : FindEnemy();
        if (threat != null)
        {
            m_target = threat;
            m_inDangerTimer = 0f;
        }
        else
        {
            m_inDangerTimer += dt;
        }

        if (m_target != null && m_inDangerTimer < m_timeToSafe)
        {
            Vector3 away = transform.position - m_target.transform.position;
            away.y = 0f;
            MoveTo(dt, transform.position + (away.sqrMagnitude > 0.001f ? away.normalized : transform.forward) * 10f, 0.5f, true);
            return true;
        }

        m_target = null;
        StopMoving();
        return true;
    }
}
