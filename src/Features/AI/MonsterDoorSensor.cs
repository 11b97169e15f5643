/*
 * Sits on a door piece and, on a staggered repeating timer, scans a sphere around the door for
 * allowed monsters that have a target and are heading or facing toward it. Awake caches the door,
 * its network view and its piece and builds the allow-list; OnEnable or Configure then starts the
 * InvokeRepeating scan. The scan runs only on the client that owns the door's ZDO and handles the
 * first qualifying monster. If a player ward covers the door, the piece is flagged as an attack
 * target; otherwise a closed door is opened through the UseDoor RPC. All instances share one
 * static collider buffer, which is cleared after every scan.
 */
using System;
using System.Collections.Generic;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.AI;

public sealed class MonsterDoorSensor : MonoBehaviour
{
    private const float MinCheckInterval = 0.1f;
    private const float MinDetectRadius = 0.5f;

    /// <summary>
    /// OverlapSphereNonAlloc fills at most these 32 slots, so in a crowd only the first 32
    /// colliders are examined.
    /// </summary>
    private static readonly Collider[] Hits = new Collider[32];
    /// <summary>
    /// Shared empty set used when no names are configured; ScheduleChecks sees it as empty and
    /// schedules nothing.
    /// </summary>
    private static readonly HashSet<string> EmptyAllowedMonsters =
        new(StringComparer.OrdinalIgnoreCase);
    private static readonly int CharacterMask = LayerMask.GetMask(
        "character",
        "character_net",
        "character_noenv");

    [Header("Monster Door Sensor")]
    public string[] AllowedMonsterPrefabNames = Array.Empty<string>();

    public float DetectRadius = 2.8f;
    public float CheckInterval = 0.35f;
    public bool AllowOpening = true;
    public bool RespectPrivateArea = true;
    public bool MakeAttackTargetIfBlockedByWard = true;
    public bool IgnoreKeyedDoors = true;
    public bool RequireMonsterTarget = true;
    public bool RequireMovingOrFacingDoor = true;
    /// <summary>
    /// Minimum cosine between the flattened direction to the door and the monster's movement or
    /// facing; 0.35 allows roughly 69.5 degrees of deviation.
    /// </summary>
    public float MinFacingDot = 0.35f;

    private Door? _door;
    private ZNetView? _doorView;
    private Piece? _piece;
    private Transform? _doorTransform;

    private float _detectRadiusCached;
    private float _checkIntervalCached;
    private HashSet<string>? _allowedMonsterCache;
    private bool _initialized;
    /// <summary>
    /// Time.time before which OpenDoor refuses to send another RPC; it is set 2 seconds ahead on
    /// each send.
    /// </summary>
    private float _nextOpenAttempt;

    private void Awake()
    {
        CacheComponents();
        RebuildConfiguration();
        _initialized = true;
    }

    /// <summary>
    /// Scheduling waits until Awake has cached the components and built the allow-list.
    /// </summary>
    private void OnEnable()
    {
        if (!_initialized)
            return;

        ScheduleChecks();
    }

    private void OnDisable()
    {
        CancelInvoke(nameof(CheckForMonsters));
    }

    private void OnDestroy()
    {
        CancelInvoke(nameof(CheckForMonsters));
    }

    /// <summary>
    /// Refreshes only the clamped radius and interval; the allow-list and the running invoke stay
    /// as they are until RebuildConfiguration and ScheduleChecks run.
    /// </summary>
    private void OnValidate()
    {
        _detectRadiusCached = Mathf.Max(MinDetectRadius, DetectRadius);
        _checkIntervalCached = Mathf.Max(MinCheckInterval, CheckInterval);
    }

    /// <summary>Applies the rule and reschedules the throttled scan.</summary>
    public void Configure(MonsterDoorSensorRule rule)
    {
        // A null rule leaves every current setting untouched.
        if (rule == null) return;
        AllowedMonsterPrefabNames = rule.AllowedMonsterPrefabNames;
        DetectRadius = rule.DetectRadius;
        CheckInterval = rule.CheckInterval;
        AllowOpening = rule.AllowOpening;
        RespectPrivateArea = rule.RespectPrivateArea;
        MakeAttackTargetIfBlockedByWard = rule.MakeAttackTargetIfBlockedByWard;
        IgnoreKeyedDoors = rule.IgnoreKeyedDoors;
        RequireMonsterTarget = rule.RequireMonsterTarget;
        RequireMovingOrFacingDoor = rule.RequireMovingOrFacingDoor;
        MinFacingDot = rule.MinFacingDot;
        // Rebuilt before rescheduling so the new interval and allow-list are used. An inactive
        // sensor is scheduled later by OnEnable.
        RebuildConfiguration();
        if (isActiveAndEnabled) ScheduleChecks();
    }

    private void RebuildConfiguration()
    {
        _detectRadiusCached = Mathf.Max(MinDetectRadius, DetectRadius);
        _checkIntervalCached = Mathf.Max(MinCheckInterval, CheckInterval);

        // A null or empty array yields the empty set, which disables scanning.
        if (AllowedMonsterPrefabNames == null || AllowedMonsterPrefabNames.Length == 0)
        {
            _allowedMonsterCache = EmptyAllowedMonsters;
            return;
        }

        // Prefer the shared allow-list from the service; otherwise build a local one.
        var shared = MonsterDoorSensorService.GetSharedAllowedMonsters(AllowedMonsterPrefabNames);
        if (shared != null)
        {
            _allowedMonsterCache = shared;
            return;
        }

        // Null and empty names are skipped, and duplicates that differ only by case collapse into
        // one entry.
        var allowed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < AllowedMonsterPrefabNames.Length; i++)
        {
            var prefabName = AllowedMonsterPrefabNames[i];
            if (!string.IsNullOrEmpty(prefabName))
                allowed.Add(prefabName);
        }

        _allowedMonsterCache = allowed;
    }

    private void ScheduleChecks()
    {
        // Cancelling first keeps repeated Configure calls from stacking several invokes.
        CancelInvoke(nameof(CheckForMonsters));

        if (_allowedMonsterCache == null || _allowedMonsterCache.Count == 0)
            return;

        // Masking clears the sign bit of the instance ID. For example, ID 123456 gives offset
        // 0.456, and with a 0.35 s interval the first scan comes after 0.05 + 0.1596 ≈ 0.21 s,
        // spreading sensors across the interval.
        int hash = GetInstanceID() & int.MaxValue;
        float offset = (hash % 1000) / 1000f;
        float firstDelay = 0.05f + offset * _checkIntervalCached;

        InvokeRepeating(nameof(CheckForMonsters), firstDelay, _checkIntervalCached);
    }

    /// <summary>
    /// The door is searched in children and then on this object. The network view is searched from
    /// the door upward, and the piece on the door, falling back to this object.
    /// </summary>
    private void CacheComponents()
    {
        if (_door == null)
            _door = GetComponentInChildren<Door>();

        if (_door == null)
            _door = GetComponent<Door>();

        if (_door != null)
        {
            _doorTransform = _door.transform;

            if (_doorView == null)
                _doorView = _door.GetComponentInParent<ZNetView>();

            if (_piece == null)
                _piece = _door.GetComponent<Piece>();
        }

        if (_piece == null)
            _piece = GetComponent<Piece>();
    }

    private void CheckForMonsters()
    {
        // The master toggle may be flipped after the checks were scheduled.
        if (MonsterMayhemConfig.EnableMonsterDoorInteraction?.Value == false)
            return;

        if (_door == null || _doorView == null || _doorTransform == null)
            CacheComponents();

        if (_door == null || _doorView == null || _doorTransform == null)
            return;

        // Only the client that owns the door's ZDO scans and acts on it.
        if (!_doorView.IsValid() || !_doorView.IsOwner())
            return;

        if (_allowedMonsterCache == null || _allowedMonsterCache.Count == 0)
            return;

        Vector3 doorPosition = _doorTransform.position;

        // Scan the character layers around the door; IsValidMonster filters out
        // players and creatures that are not allowed.
        int hitCount = Physics.OverlapSphereNonAlloc(
            doorPosition,
            _detectRadiusCached,
            Hits,
            CharacterMask,
            QueryTriggerInteraction.Ignore);

        if (hitCount <= 0)
            return;

        // The finally block clears the buffer both after the early return for the first handled
        // monster and on an exception.
        try
        {
            for (int i = 0; i < hitCount; i++)
            {
                Collider hit = Hits[i];
                if (hit == null)
                    continue;

                var character = ResolveCharacter(hit);
                if (!IsValidMonster(character, out BaseAI? ai))
                    continue;

                if (!ShouldReactToMonster(character!, ai!, doorPosition))
                    continue;

                HandleMonster(character!, doorPosition);
                return;
            }
        }
        finally
        {
            ClearHits(hitCount);
        }
    }

    /// <summary>
    /// Prefers a Character on the rigidbody's object, then searches the collider's parent chain.
    /// </summary>
    private static Character? ResolveCharacter(Collider hit)
    {
        Rigidbody? rb = hit.attachedRigidbody;
        if (rb != null)
        {
            var directCharacter = rb.GetComponent<Character>();
            if (directCharacter != null)
                return directCharacter;
        }

        return hit.GetComponentInParent<Character>();
    }

    /// <summary>
    /// When this returns true, ai is non-null and the monster is alive, awake, not flying, not a
    /// player and on the allow-list.
    /// </summary>
    private bool IsValidMonster(Character? character, out BaseAI? ai)
    {
        ai = null;

        if (character == null || character.IsPlayer() || character.IsDead() || character.IsFlying())
            return false;

        ai = character.GetBaseAI();
        if (ai == null || ai.IsSleeping())
            return false;

        var prefabName = Utils.GetPrefabName(character.gameObject);
        return _allowedMonsterCache!.Contains(prefabName);
    }

    private bool ShouldReactToMonster(
        Character character,
        BaseAI ai,
        Vector3 doorPosition)
    {
        if (RequireMonsterTarget)
        {
            // Only act when the monster already has a living target creature.
            var target = ai.GetTargetCreature();
            if (target == null || target.IsDead())
                return false;
        }

        if (!RequireMovingOrFacingDoor)
            return true;

        // Both directions are flattened to the horizontal plane. A monster within 0.1 m of the
        // door horizontally reacts at once, since no direction can be formed.
        Vector3 toDoor = doorPosition - character.transform.position;
        toDoor.y = 0f;

        if (toDoor.sqrMagnitude < 0.01f)
            return true;

        toDoor.Normalize();

        Vector3 moveDir = character.GetMoveDir();
        moveDir.y = 0f;

        // Movement direction is tried first. For example, a dot of 0.5 passes the 0.35 threshold;
        // a monster standing still falls through to its facing direction.
        if (moveDir.sqrMagnitude > 0.01f)
        {
            moveDir.Normalize();
            if (Vector3.Dot(moveDir, toDoor) >= MinFacingDot)
                return true;
        }

        Vector3 forward = character.transform.forward;
        forward.y = 0f;

        if (forward.sqrMagnitude < 0.01f)
            return false;

        forward.Normalize();
        return Vector3.Dot(forward, toDoor) >= MinFacingDot;
    }

    /// <summary>
    /// Only enabled wards of the player faction count, and the point must lie inside one with no
    /// extra radius.
    /// </summary>
    private static bool IsDoorProtectedByPrivateArea(Vector3 point)
    {
        var areas = PrivateArea.m_allAreas;
        if (areas == null)
            return false;

        for (int i = 0; i < areas.Count; i++)
        {
            PrivateArea area = areas[i];
            if (area == null || area.m_ownerFaction != Character.Faction.Players)
                continue;

            if (!area.IsEnabled())
                continue;

            if (area.IsInside(point, 0f))
                return true;
        }

        return false;
    }

    private void HandleMonster(Character character, Vector3 doorPosition)
    {
        if (IgnoreKeyedDoors && _door!.m_keyItem != null)
            return;

        // A ward is only considered when the door itself has m_checkGuardStone set.
        bool blockedByWard = RespectPrivateArea &&
            _door!.m_checkGuardStone &&
            IsDoorProtectedByPrivateArea(doorPosition);

        if (blockedByWard)
        {
            if (MakeAttackTargetIfBlockedByWard)
                MakeDoorAttackTarget();

            return;
        }

        if (!AllowOpening)
            return;

        OpenDoor(character, doorPosition);
    }

    private void OpenDoor(Character character, Vector3 doorPosition)
    {
        if (_doorView == null || !_doorView.IsValid())
            return;

        // The throttle is checked before the door state, so finding an open door does not delay
        // the next attempt.
        if (Time.time < _nextOpenAttempt)
            return;

        ZDO doorZdo = _doorView.GetZDO();
        if (doorZdo == null)
            return;

        // Only open a door that is currently closed.
        if (doorZdo.GetInt(ZDOVars.s_state, 0) != 0)
            return;

        // Points from the door toward the monster, with the door's backward axis used when the
        // monster stands on the door. The flag is true when the monster is on the side opposite
        // the door's forward axis, and it is passed as the UseDoor RPC argument.
        Vector3 awayFromMonster = character.transform.position - doorPosition;

        if (awayFromMonster.sqrMagnitude < 0.01f)
            awayFromMonster = -_doorTransform!.forward;

        awayFromMonster.Normalize();

        bool opensToPositiveSide = Vector3.Dot(_doorTransform!.forward, awayFromMonster) < 0f;

        // Throttle repeated open attempts.
        _nextOpenAttempt = Time.time + 2f;
        _doorView.InvokeRPC("UseDoor", opensToPositiveSide);
    }

    private void MakeDoorAttackTarget()
    {
        if (_piece == null && _door != null)
            _piece = _door.GetComponent<Piece>();

        if (_piece == null)
            _piece = GetComponent<Piece>();

        if (_piece == null)
            return;

        // Nothing in this class clears these flags again.
        _piece.m_primaryTarget = true;
        _piece.m_randomTarget = true;
    }

    private static void ClearHits(int count)
    {
        // Clamped so a count larger than the buffer cannot index past its end.
        int usedCount = Mathf.Min(count, Hits.Length);

        for (int i = 0; i < usedCount; i++)
            Hits[i] = null;
    }
}
