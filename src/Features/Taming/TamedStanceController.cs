/*
 * Drives a tamed creature's behaviour according to its stance (Stay, Follow, Guard, Protect or
 * Roam), and only on the peer that owns its network view. A static map from BaseAI to controller
 * lets static hooks such as BeginMonsterFearTick/EndMonsterFearTick find the controller for a
 * given AI. LateUpdate runs the stance logic at most every 0.2 s. For pure AnimalAI creatures,
 * AfterAnimalAiUpdate does the stance movement, and UpdateFollow holds back for half a second
 * after each such tick. NotifyAttacked records a retaliation window that ResolveEnemy and
 * SanitizeCurrentTarget read through GetRetaliationTarget, which also expires it.
 */
using System.Collections.Generic;
using System.Reflection;
using SolriTia.Compatibility;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    /// <summary>
    /// Lives on the creature's GameObject and caches its Tameable, Character, BaseAI, MonsterAI or
    /// AnimalAI and ZNetView in Awake. Any of these may be null, so most paths test them before
    /// use.
    /// </summary>
    internal sealed class TamedStanceController : MonoBehaviour
    {
        /// <summary>
        /// Shared by every controller and keyed by AI instance, so code that holds only a BaseAI
        /// can reach the controller. Awake and OnEnable add entries, Unregister removes this
        /// controller's own entry, and ResetRegistry empties the map.
        /// </summary>
        private static readonly
            Dictionary<BaseAI, TamedStanceController> ControllersByAi =
                new Dictionary<BaseAI, TamedStanceController>();

        /// <summary>
        /// Succeeds only for a live, enabled controller whose network view
        /// PathOfValheimanCompatibility does not claim.
        /// </summary>
        internal static bool TryGetRegistered(BaseAI ai, out TamedStanceController controller)
        {
            controller = null;
            // Because BaseAI is a Unity object, the overloaded == also treats a destroyed AI as
            // null here.
            if (!(ai == null) && ControllersByAi.TryGetValue(ai, out controller)
                && controller != null && controller.isActiveAndEnabled
                && !PathOfValheimanCompatibility.OwnsCompanion(controller._nview))
                return true;

            // TryGetValue may have filled in a disabled or claimed controller, so the out value is
            // cleared again before returning false.
            controller = null;
            return false;
        }

        /// <summary>
        /// Removes live controllers too. A removed controller is not listed again until its
        /// component is next enabled.
        /// </summary>
        internal static void ResetRegistry() { ControllersByAi.Clear(); }

        /// <summary>
        /// The reflection handles below are resolved once per type and may come back null; every
        /// use checks for that first.
        /// </summary>
        private static readonly BindingFlags AiBinding =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// The AnimalAI's private target. GetAnimalAiFearStatus reads it, and ClearAnimalAiFear
        /// sets it to null.
        /// </summary>
        private static readonly FieldInfo AnimalDangerTarget =
            typeof(AnimalAI).GetField("m_target", AiBinding);
        /// <summary>
        /// Written by ClearAnimalAiFear as m_timeToSafe plus a small margin.
        /// </summary>
        private static readonly FieldInfo AnimalDangerTimer =
            typeof(AnimalAI).GetField("m_inDangerTimer", AiBinding);
        /// <summary>
        /// Looked up by its exact single-bool parameter list, so only the SetAlerted(bool) overload
        /// can be bound.
        /// </summary>
        private static readonly MethodInfo BaseAiSetAlerted =
            typeof(BaseAI).GetMethod("SetAlerted", AiBinding,
                null, new[] { typeof(bool) }, null);
        /// <summary>
        /// Argument array reused for every SetAlerted(false) call, so no new array is allocated per
        /// call.
        /// </summary>
        private static readonly object[] ClearAlertArguments = { false };

        private Tameable _tameable;
        private Character _character;
        private BaseAI _ai;
        private MonsterAI _monster;
        private AnimalAI _animal;
        /// <summary>
        /// The five fields below are stall tracking for AnimalAI following, used by
        /// RecoverStalledAnimalFollow.
        /// </summary>
        private Vector3 _lastAnimalFollowProgressPosition;
        /// <summary>
        /// Starting at -10 makes the first status read fall outside the 0.5 s window, so it reports
        /// no recent tick.
        /// </summary>
        private float _lastAnimalAiCommandTick = -10f;
        /// <summary>
        /// A negative value means tracking has not started; the next stall check then records a
        /// fresh baseline.
        /// </summary>
        private float _lastAnimalFollowProgressAt = -1f;
        private float _nextAnimalFollowRepathAt;
        private long _lastAnimalCommanderId;
        private ZNetView _nview;
        private TamedStanceProfile _profile;
        /// <summary>
        /// Next Time.time at which LateUpdate may run the stance logic.
        /// </summary>
        private float _nextUpdate;
        /// <summary>
        /// Next time the NorseDemigodsCompatibility claim is checked, once per second.
        /// </summary>
        private float _nextNorseOwnershipCheck;
        /// <summary>
        /// True while PathOfValheimanCompatibility holds the companion. It lets stance ownership be
        /// enforced again once control comes back.
        /// </summary>
        private bool _yieldedCommandToPathOfValheiman;
        /// <summary>
        /// The four fields below are stall tracking and pause timing for direct following, managed
        /// by ShouldPauseSafeTransport.
        /// </summary>
        private bool _trackingSafeTransport;
        private Vector3 _lastSafeTransportPosition;
        private float _lastSafeTransportProgressAt;
        private float _safeTransportPausedUntil;
        /// <summary>
        /// Set by NotifyAttacked. _retaliationOrigin is the creature's position when it was hit and
        /// is the centre of the range check for stances that have no other reference point.
        /// </summary>
        private Character _retaliationTarget;
        private float _retaliationUntil;
        private Vector3 _retaliationOrigin;
        /// <summary>
        /// Looked up in both Awake and Start. IsFeeding reads these behaviours.
        /// </summary>
        private AnimalFeedingBehaviour _containerFeeding;
        private AnimalAiGroundFeedingBehaviour _animalGroundFeeding;

        /// <summary>
        /// The three flee settings saved by BeginMonsterFearTick. Active marks that they were
        /// overwritten and still need to be written back.
        /// </summary>
        internal struct MonsterFearTickState
        {
            internal bool Active;
            internal bool FleeWhenNotAlerted;
            internal bool FleeWhenUnreachable;
            internal float FleeAtLowHealth;
        }

        /// <summary>
        /// Adds this controller under its AI each time the component is enabled, replacing any
        /// other entry for that AI.
        /// </summary>
        private void OnEnable()
        {
            if (_ai != null)
                ControllersByAi[_ai] = this;
        }

        private void OnDisable()
        {
            Unregister();
        }

        private void OnDestroy()
        {
            Unregister();
        }

        /// <summary>
        /// Removes the entry only if it still points to this controller, so another controller
        /// registered for the same AI keeps its entry.
        /// </summary>
        private void Unregister()
        {
            TamedStanceController registered;
            if (_ai != null && ControllersByAi.TryGetValue(_ai, out registered)
                && registered == this)
                ControllersByAi.Remove(_ai);
        }

        /// <summary>
        /// Temporarily suppresses the monster's flee settings for one AI tick
        /// while a tamed monster is told to stay or follow. The original values
        /// are restored by EndMonsterFearTick.
        /// </summary>
        internal static MonsterFearTickState BeginMonsterFearTick(MonsterAI monster)
        {
            // On every early return this state has Active false, so EndMonsterFearTick leaves the
            // monster untouched.
            MonsterFearTickState state = default(MonsterFearTickState);
            // Fear stabilisation needs its config entry to exist and be switched on. A missing
            // EnableTaming entry counts as enabled.
            if (monster == null
                || MonsterMayhemConfig.EnableTamedMonsterCommandFearStabilization == null
                || !MonsterMayhemConfig.EnableTamedMonsterCommandFearStabilization.Value
                || (MonsterMayhemConfig.EnableTaming != null
                    && !MonsterMayhemConfig.EnableTaming.Value))
                return state;

            TamedStanceController controller;
            // Only the owner of a ready, tamed, non-boss creature whose controller drives this
            // exact MonsterAI is changed.
            if (!TryGetRegistered(monster, out controller)
                || controller._monster != monster
                || controller._nview == null
                || !controller._nview.IsValid()
                || !controller._nview.IsOwner()
                || controller._tameable == null
                || controller._character == null
                || controller._profile == null
                || !TamingInteractionService.HasReadyCharacter(controller._character)
                || controller._character.IsBoss()
                || !controller._character.IsTamed()
                || !controller._tameable.IsTamed())
                return state;

            TamedStance stance = TamedStanceStateService.GetStance(
                controller._tameable,
                controller._profile);
            // Guard, Protect and Roam keep their usual flee settings, and a mount that is being
            // ridden is left alone.
            if ((stance != TamedStance.Stay && stance != TamedStance.Follow)
                || MountInteractionService.IsBeingRidden(controller._tameable))
                return state;

            // The current values are saved before they are overwritten, so the end call can put
            // them back exactly.
            state.FleeWhenNotAlerted = monster.m_fleeIfNotAlerted;
            state.FleeWhenUnreachable = monster.m_fleeIfHurtWhenTargetCantBeReached;
            state.FleeAtLowHealth = monster.m_fleeIfLowHealth;
            state.Active = true;
            monster.m_fleeIfNotAlerted = false;
            monster.m_fleeIfHurtWhenTargetCantBeReached = false;
            monster.m_fleeIfLowHealth = 0f;
            return state;
        }

        internal static void EndMonsterFearTick(
            MonsterAI monster,
            ref MonsterFearTickState state)
        {
            // Active is cleared first, so a second call with the same state does nothing.
            if (!state.Active)
                return;

            state.Active = false;
            // If the monster was destroyed during the tick there is nothing to restore, but the
            // state is still marked inactive.
            if (monster == null)
                return;

            monster.m_fleeIfNotAlerted = state.FleeWhenNotAlerted;
            monster.m_fleeIfHurtWhenTargetCantBeReached = state.FleeWhenUnreachable;
            monster.m_fleeIfLowHealth = state.FleeAtLowHealth;
        }

        internal TamedStanceProfile Profile { get { return _profile; } }

        /// <summary>
        /// Reports whether AfterAnimalAiUpdate ran within the last 0.5 s. For example, a last tick
        /// at 12.0 gives NATIVE_ANIMALAI_TICK at 12.4 and FALLBACK_OR_NO_TICK at 12.6.
        /// </summary>
        internal string GetAnimalAiDriverStatus()
        {
            if (_animal == null) return "NOT_ANIMAL";
            if (_nview == null || !_nview.IsValid()) return "NO_NETWORK_VIEW";
            if (!_nview.IsOwner()) return "REMOTE_OWNER";
            return Time.time - _lastAnimalAiCommandTick <= 0.5f
                ? "NATIVE_ANIMALAI_TICK" : "FALLBACK_OR_NO_TICK";
        }

        /// <summary>
        /// The checks run in a fixed order: not an animal, no valid view, not the owner, reflection
        /// missing, then danger target ahead of alert state.
        /// </summary>
        internal string GetAnimalAiFearStatus()
        {
            if (_animal == null) return "NOT_ANIMAL";
            if (_nview == null || !_nview.IsValid()) return "NO_NETWORK_VIEW";
            if (!_nview.IsOwner()) return "REMOTE_OWNER";
            if (AnimalDangerTarget == null || BaseAiSetAlerted == null)
                return "API_UNAVAILABLE";
            if (AnimalDangerTarget.GetValue(_animal) != null) return "DANGER_TARGET";
            return _ai != null && _ai.IsAlerted() ? "ALERTED" : "CALM";
        }

        /// <summary>
        /// A MonsterAI takes precedence, so _animal is set only when the creature has no MonsterAI.
        /// </summary>
        private void Awake()
        {
            _tameable = GetComponent<Tameable>();
            _character = GetComponent<Character>();
            _ai = GetComponent<BaseAI>();
            _monster = GetComponent<MonsterAI>();
            _animal = _monster == null ? GetComponent<AnimalAI>() : null;
            _nview = GetComponent<ZNetView>();
            // Registration is skipped if NorseDemigodsCompatibility already claims the creature
            // when Awake runs.
            if (_ai != null && isActiveAndEnabled
                && !NorseDemigodsCompatibility.OwnsCreature(gameObject))
                ControllersByAi[_ai] = this;
            // The profile is resolved once. A null profile turns off stance handling in LateUpdate
            // and the animal hooks.
            _profile = TamedStanceRegistry.Resolve(_tameable);
            _containerFeeding = GetComponent<AnimalFeedingBehaviour>();
            _animalGroundFeeding = GetComponent<AnimalAiGroundFeedingBehaviour>();
        }

        private void Start()
        {
            // The feeding behaviours are looked up again here to pick up components that were
            // added after Awake.
            _containerFeeding = GetComponent<AnimalFeedingBehaviour>();
            _animalGroundFeeding = GetComponent<AnimalAiGroundFeedingBehaviour>();
            // Stance ownership and the default stance are set up only for managed creatures that
            // have a profile.
            if (TamingInteractionService.ShouldManageStance(_tameable)
                && _profile != null)
            {
                TamingRuntimeService.EnforceStanceOwnership(_tameable);
                TamedStanceStateService.EnsureDefault(_tameable, _profile);
            }
        }
        private void LateUpdate()
        {
            float now = Time.time;
            // This check runs before the 0.2 s throttle. If the creature is claimed, it is
            // released and this component disables itself, which also unregisters it through
            // OnDisable.
            if (now >= _nextNorseOwnershipCheck)
            {
                _nextNorseOwnershipCheck = now + 1f;
                if (NorseDemigodsCompatibility.OwnsCreature(gameObject))
                {
                    TamingRuntimeService.RelinquishNorseSummon(_tameable);
                    enabled = false;
                    return;
                }
            }
            if (now < _nextUpdate)
                return;
            // Caps the stance logic at five passes a second.
            _nextUpdate = now + 0.2f;
            // A missing EnableTaming entry counts as enabled. The creature must also be ready,
            // tamed and have a valid network view.
            if ((MonsterMayhemConfig.EnableTaming == null
                    || MonsterMayhemConfig.EnableTaming.Value)
                && _tameable != null && _ai != null && _profile != null
                && TamingInteractionService.HasReadyCharacter(_character)
                && _character.IsTamed()
                && _nview != null && _nview.IsValid())
            {
                // While the companion is claimed, vanilla command handling is restored on every
                // pass.
                if (PathOfValheimanCompatibility.OwnsCompanion(_nview))
                {
                    _yieldedCommandToPathOfValheiman = true;
                    TamingRuntimeService.RestoreVanillaCommand(_tameable);
                }
                else
                {
                    // Ownership is enforced again once after yielding, and whenever m_commandable
                    // is found switched on.
                    if (_yieldedCommandToPathOfValheiman
                        || _tameable.m_commandable)
                    {
                        _yieldedCommandToPathOfValheiman = false;
                        TamingRuntimeService.EnforceStanceOwnership(_tameable);
                    }
                    // Peers that do not own the creature stop here, after the ownership
                    // bookkeeping.
                    if (!_nview.IsOwner())
                        return;
                    if (MountInteractionService.IsBeingRidden(_tameable))
                        return;

                    // The default stance is ensured and animal fear is cleared before the stance
                    // is read.
                    TamedStanceStateService.EnsureDefault(_tameable, _profile);
                    CalmTamedAnimalAi();
                    TamedStance stance = TamedStanceStateService.GetStance(
                        _tameable,
                        _profile);
                    // Feeding interrupts every stance except Follow and Protect.
                    if (stance != TamedStance.Follow
                        && stance != TamedStance.Protect && IsFeeding())
                        return;
                    // Stall tracking is reset on every pass for any stance other than Follow,
                    // Protect included.
                    if (stance != TamedStance.Follow)
                        ResetSafeTransportTracking();
                    // Stale combat targets are dropped before the stance handler runs.
                    SanitizeCurrentTarget(stance);
                    // Roam and any stance value not listed go to UpdateRoam.
                    switch (stance)
                    {
                        case TamedStance.Stay:
                            UpdateStay();
                            break;
                        case TamedStance.Follow:
                            UpdateFollow(false);
                            break;
                        case TamedStance.Guard:
                            UpdateGuard();
                            break;
                        case TamedStance.Protect:
                            UpdateFollow(true);
                            break;
                        default:
                            UpdateRoam();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Opens a retaliation window against an enemy attacker. It does this only on the owner,
        /// and not for juveniles, self-hits, or attackers that are dead or downed.
        /// </summary>
        internal void NotifyAttacked(Character attacker)
        {
            if (_character == null || attacker == null || attacker == _character
                || attacker.IsDead()
                || DependencyCompatibility.IsSecondChanceDownedTarget(attacker)
                || (_profile != null && _profile.Juvenile))
                return;
            if (!BaseAI.IsEnemy(_character, attacker)) return;
            if (_nview == null || !_nview.IsValid() || !_nview.IsOwner()) return;
            // Kvastur creatures use their own duration; others use the config value, defaulting to
            // 10 s. For example, a hit at Time.time 50 with 10 s sets _retaliationUntil to 60.
            float seconds = KvasturBuildableService.IsKvastur(gameObject)
                ? KvasturBuildableService.RetaliationSeconds
                : MonsterMayhemConfig.TamedRetaliationSeconds == null
                  ? 10f
                  : MonsterMayhemConfig.TamedRetaliationSeconds.Value;
            // A zero or negative duration skips retaliation and leaves any existing window in
            // place.
            if (seconds <= 0f)
                return;
            _retaliationTarget = attacker;
            _retaliationUntil = Time.time + seconds;
            _retaliationOrigin = transform.position;
            // A Kvastur monster takes the attacker as its target at once. Other creatures get it
            // through ResolveEnemy.
            if (_monster != null && KvasturBuildableService.IsKvastur(gameObject))
                _monster.m_targetCreature = attacker;
        }

        /// <summary>
        /// Adjusts the enemy proposed by the vanilla AI. If the creature is not ready, not tamed,
        /// ridden, or taming is off, the candidate is returned unchanged.
        /// </summary>
        internal Character ResolveEnemy(Character vanillaCandidate)
        {
            if (_profile == null
                || !TamingInteractionService.HasReadyCharacter(_character)
                || !_character.IsTamed() || MountInteractionService.IsBeingRidden(_tameable))
                return vanillaCandidate;
            if (MonsterMayhemConfig.EnableTaming != null
                && !MonsterMayhemConfig.EnableTaming.Value)
                return vanillaCandidate;
            // Tamed AnimalAI creatures never pick an enemy.
            if (_animal != null)
                return null;
            if (_profile.Juvenile)
                return null;
            TamedStance stance = TamedStanceStateService.GetStance(_tameable, _profile);
            // AvoidCombat creatures fight only when Kvastur, and then only their retaliation
            // target.
            if (_profile.CombatRole == TamedCombatRole.AvoidCombat)
                return KvasturBuildableService.IsKvastur(gameObject)
                    ? GetRetaliationTarget(stance) : null;
            // Roam, Stay and Follow fight only a still-valid retaliation target.
            if (stance == TamedStance.Roam || stance == TamedStance.Stay
                || stance == TamedStance.Follow) return GetRetaliationTarget(stance);
            if (stance == TamedStance.Guard) return vanillaCandidate;
            // For Protect monsters, the commander's preferred target wins if it is a live,
            // untamed, non-player enemy within the radius around the commander, with a 3 m floor.
            // With radius 20 the limit is 400 squared metres, so a target 19 m away qualifies and
            // one 21 m away does not.
            if (stance == TamedStance.Protect && _monster != null)
            {
                Player commander = TamedStanceStateService.GetCommandPlayer(_tameable);
                Character protectTarget = TamedCombatContext.GetPreferredProtectTarget(commander);
                if (TamingInteractionService.HasReadyCharacter(protectTarget)
                    && commander != null && !protectTarget.IsDead()
                    && !protectTarget.IsTamed() && !(protectTarget is Player)
                    && BaseAI.IsEnemy(_character, protectTarget))
                {
                    float radius = MonsterMayhemConfig.ProtectCombatRadius == null
                        ? 20f : MonsterMayhemConfig.ProtectCombatRadius.Value;
                    float distanceSqr = (protectTarget.transform.position
                        - commander.transform.position).sqrMagnitude;
                    if (distanceSqr <= Mathf.Max(3f, radius) * Mathf.Max(3f, radius))
                        return protectTarget;
                }
            }
            // Guard, Protect without a qualifying target, and any other case fall back to the
            // vanilla choice.
            return vanillaCandidate;
        }

        /// <summary>
        /// Runs before the AnimalAI tick so that the tick starts without a danger target or alert.
        /// </summary>
        internal void BeforeAnimalAiUpdate()
        {
            CalmTamedAnimalAi();
        }

        /// <summary>
        /// True only for a pure AnimalAI that is this controller's BaseAI, tamed and ready, owned
        /// locally and not ridden, while taming is enabled.
        /// </summary>
        private bool OwnsTamedAnimalAi()
        {
            return _animal != null && _monster == null && _ai == _animal
                   && _tameable != null && TamingInteractionService.HasReadyCharacter(_character) && _character.IsTamed()
                   && _profile != null && _nview != null && _nview.IsValid()
                   && _nview.IsOwner()
                   && (MonsterMayhemConfig.EnableTaming == null
                       || MonsterMayhemConfig.EnableTaming.Value)
                   && !MountInteractionService.IsBeingRidden(_tameable);
        }

        private void CalmTamedAnimalAi()
        {
            if (!OwnsTamedAnimalAi())
                return;
            ClearAnimalAiFear();
        }

        /// <summary>
        /// Returns early when there is nothing to clear, so the reflection writes happen only when
        /// needed.
        /// </summary>
        private void ClearAnimalAiFear()
        {
            bool hadDanger = AnimalDangerTarget != null
                             && AnimalDangerTarget.GetValue(_animal) != null;
            bool wasAlerted = _ai.IsAlerted();
            if (!hadDanger && !wasAlerted)
                return;

            if (hadDanger)
                AnimalDangerTarget.SetValue(_animal, null);
            if (AnimalDangerTimer != null)
                AnimalDangerTimer.SetValue(_animal, _animal.m_timeToSafe + 0.1f);
            if (wasAlerted && BaseAiSetAlerted != null)
                BaseAiSetAlerted.Invoke(_ai, ClearAlertArguments);
        }

        /// <summary>
        /// Runs after the AnimalAI tick. Stamping _lastAnimalAiCommandTick makes UpdateFollow leave
        /// movement to this method for the next 0.5 s.
        /// </summary>
        internal void AfterAnimalAiUpdate(float deltaTime)
        {
            if (!OwnsTamedAnimalAi())
                return;
            _lastAnimalAiCommandTick = Time.time;
            ClearAnimalAiFear();
            TamedStance stance = TamedStanceStateService.GetStance(_tameable, _profile);
            // Uses the same feeding rule as LateUpdate: feeding pauses every stance except Follow
            // and Protect.
            if (stance != TamedStance.Follow && stance != TamedStance.Protect
                && IsFeeding())
                return;
            if (stance != TamedStance.Follow && stance != TamedStance.Protect)
                ResetAnimalFollowProgress();

            // Stay and Guard hold the anchor. Farther than 1.5 m (2.25 squared) the creature walks
            // back to within 0.75 m; otherwise, or with no anchor, it stops. The delta is clamped,
            // so a 0.5 s hitch is passed as 0.25.
            if (stance == TamedStance.Stay || stance == TamedStance.Guard)
            {
                Vector3 anchor;
                if (TamedStanceStateService.TryGetAnchor(_tameable, out anchor)
                    && (transform.position - anchor).sqrMagnitude > 2.25f)
                    _ai.MoveTo(Mathf.Clamp(deltaTime, 0.01f, 0.25f),
                        anchor, 0.75f, false);
                else
                    _ai.StopMoving();
                return;
            }
            if (stance != TamedStance.Follow && stance != TamedStance.Protect)
                return;

            // Stationary and water-bound creatures are not moved toward the commander.
            if (_profile.Stationary
                || _profile.Locomotion == TamedLocomotion.Water)
                return;

            Player player = TamedStanceStateService.GetCommandPlayer(_tameable);
            // With no living commander, the creature stops and progress tracking is reset.
            if (player == null || player.IsDead())
            {
                ResetAnimalFollowProgress();
                _ai.StopMoving();
                return;
            }
            // Keep the companion within the follow distance (default 3.2m).
            float followDistance = MonsterMayhemConfig.FollowDistance == null
                ? 3.2f : Mathf.Max(1f, MonsterMayhemConfig.FollowDistance.Value);
            // The configured distance has a floor of 1 m. At the 3.2 m default, any squared
            // distance up to 10.24 counts as close enough, which stops the creature and resets
            // both trackers.
            if ((transform.position - player.transform.position).sqrMagnitude
                <= followDistance * followDistance)
            {
                ResetSafeTransportTracking();
                ResetAnimalFollowProgress();
                _ai.StopMoving();
                return;
            }
            // A transport pause wins over stall recovery and movement.
            if (ShouldPauseSafeTransport())
            {
                ResetAnimalFollowProgress();
                _ai.StopMoving();
                return;
            }
            // A true result means the recovery stopped the animal on this tick, so no move is
            // issued.
            if (RecoverStalledAnimalFollow(player)) return;
            _ai.MoveTo(Mathf.Clamp(deltaTime, 0.01f, 0.25f),
                player.transform.position, followDistance, true);
        }

        /// <summary>
        /// A negative time makes the next stall check start a fresh baseline.
        /// </summary>
        private void ResetAnimalFollowProgress()
        {
            _lastAnimalFollowProgressAt = -1f;
            _lastAnimalCommanderId = 0L;
        }

        /// <summary>
        /// Stops the animal once so it can repath when it has made no
        /// appreciable progress for eight seconds while the commander is
        /// at least six metres away. Repaths are at most every twenty seconds.
        /// </summary>
        private bool RecoverStalledAnimalFollow(Player commander)
        {
            if (_animal == null || commander == null) return false;
            float now = Time.time;
            long commanderId = commander.GetPlayerID();
            // A newly seen or reassigned commander restarts progress tracking.
            if (_lastAnimalFollowProgressAt < 0f
                || commanderId != _lastAnimalCommanderId)
            {
                _lastAnimalFollowProgressPosition = transform.position;
                _lastAnimalFollowProgressAt = now;
                _lastAnimalCommanderId = commanderId;
                return false;
            }
            // Moving at least 0.5 m (0.25 squared) counts as progress and restarts the 8 s clock.
            if ((transform.position - _lastAnimalFollowProgressPosition).sqrMagnitude
                >= 0.25f)
            {
                _lastAnimalFollowProgressPosition = transform.position;
                _lastAnimalFollowProgressAt = now;
                return false;
            }
            // Example: with last progress at 100, nothing happens at 107.9. At 108, with the
            // commander 7 m away (49 ≥ 36) and the repath time passed, the animal is stopped and
            // the next repath is set to 128.
            if (now - _lastAnimalFollowProgressAt < 8f
                || now < _nextAnimalFollowRepathAt)
                return false;
            if ((commander.transform.position - transform.position).sqrMagnitude
                < 36f)
                return false;

            _nextAnimalFollowRepathAt = now + 20f;
            // Restarting the progress clock means another stop needs a further 8 s without
            // movement.
            _lastAnimalFollowProgressAt = now;
            _ai.StopMoving();
            return true;
        }

        /// <summary>
        /// True if either feeding behaviour reports that it is feeding.
        /// </summary>
        private bool IsFeeding()
        {
            return (_containerFeeding != null && _containerFeeding.IsFeeding)
                   || (_animalGroundFeeding != null && _animalGroundFeeding.IsFeeding);
        }

        /// <summary>
        /// Roam clears the native follow target and leaves all other movement to the vanilla AI.
        /// </summary>
        private void UpdateRoam()
        {
            ResetSafeTransportTracking();
            ClearNativeFollow();
        }

        /// <summary>
        /// Stay fixes an anchor and stops the creature unless a retaliation target is still valid.
        /// </summary>
        private void UpdateStay()
        {
            ResetSafeTransportTracking();
            ClearNativeFollow();
            TamedStanceStateService.EnsureAnchor(_tameable);
            if (GetRetaliationTarget(TamedStance.Stay) == null)
                AnimalFeedRuntime.Stop(_ai);
        }

        /// <summary>
        /// Monsters that may fight use MonsterAI's native follow target. Animals, juveniles and
        /// AvoidCombat creatures move directly through AnimalFeedRuntime.
        /// </summary>
        private void UpdateFollow(bool protect)
        {
            Player player = TamedStanceStateService.GetCommandPlayer(_tameable);
            if (player == null || player.IsDead())
                ResetSafeTransportTracking();
            // Without a living commander, Follow also drops its combat target, while Protect keeps
            // it.
            if (player == null || player.IsDead())
            {
                ClearNativeFollow();
                if (!protect)
                    ClearCombatTarget();
            }
            else
            {
                float followDistance = MonsterMayhemConfig.FollowDistance == null
                    ? 3.2f
                    : MonsterMayhemConfig.FollowDistance.Value;
                // Juvenile and AvoidCombat creatures in plain Follow take the direct-movement
                // branch even when they have a MonsterAI.
                bool avoidFollowCombat = !protect
                    && (_profile.Juvenile || _profile.CombatRole == TamedCombatRole.AvoidCombat);
                if (_monster != null && !avoidFollowCombat)
                {
                    ResetSafeTransportTracking();
                    // In Protect, a monster that already has a target keeps fighting rather than
                    // having its follow target set again.
                    if (protect && _monster.m_targetCreature != null)
                        return;
                    // The follow target is set only when it differs, so an existing one is not
                    // reassigned every pass.
                    if (_monster.GetFollowTarget() != player.gameObject)
                        _monster.SetFollowTarget(player.gameObject);
                }
                else
                {
                    // AnimalAI's native command path owns following. Calling
                    // BaseAI.MoveTo on the same frame as that path can blend two
                    // idle locomotion calculations and compound movement glitches.
                    if (_animal != null
                        && Time.time - _lastAnimalAiCommandTick < 0.5f)
                        return;
                    // Do not move while the AI is alerted, so two locomotion
                    // states do not fight over the same velocity.
                    if (_ai.IsAlerted())
                        return;
                    // Unlike AfterAnimalAiUpdate, this branch uses the configured distance without
                    // the 1 m floor.
                    if ((transform.position - player.transform.position).sqrMagnitude
                        > followDistance * followDistance)
                    {
                        if (ShouldPauseSafeTransport())
                            AnimalFeedRuntime.Stop(_ai);
                        else
                            AnimalFeedRuntime.MoveTo(_ai, player.transform.position, followDistance, true);
                    }
                    else
                    {
                        ResetSafeTransportTracking();
                    }
                }
            }
        }

        /// <summary>
        /// Stall detector for direct following. True means the caller should hold still for now.
        /// </summary>
        private bool ShouldPauseSafeTransport()
        {
            // With the feature off or its config entry missing, tracking is reset and no pause is
            // ever requested.
            if (MonsterMayhemConfig.EnableSafeTransportStallRecovery == null
                || !MonsterMayhemConfig.EnableSafeTransportStallRecovery.Value)
            {
                ResetSafeTransportTracking();
                return false;
            }

            float now = Time.time;
            // During an active pause, each call keeps returning true.
            if (now < _safeTransportPausedUntil)
                return true;
            // The first call after a reset only records a baseline.
            if (!_trackingSafeTransport)
            {
                _lastSafeTransportPosition = transform.position;
                _lastSafeTransportProgressAt = now;
                _trackingSafeTransport = true;
                return false;
            }

            // Moving 0.5 m or more counts as progress and resets the stall clock.
            if ((transform.position - _lastSafeTransportPosition).sqrMagnitude
                >= 0.25f)
            {
                _lastSafeTransportPosition = transform.position;
                _lastSafeTransportProgressAt = now;
                return false;
            }

            // The stall time defaults to 5 s and is clamped to 2–20 s. The pause defaults to 1 s
            // and is clamped to 0.25–5 s.
            float stallSeconds = MonsterMayhemConfig.SafeTransportStallSeconds == null
                ? 5f
                : Mathf.Clamp(MonsterMayhemConfig.SafeTransportStallSeconds.Value, 2f, 20f);
            if (now - _lastSafeTransportProgressAt < stallSeconds)
                return false;

            float pauseSeconds = MonsterMayhemConfig.SafeTransportRetryPauseSeconds == null
                ? 1f
                : Mathf.Clamp(MonsterMayhemConfig.SafeTransportRetryPauseSeconds.Value, 0.25f, 5f);
            _safeTransportPausedUntil = now + pauseSeconds;
            // The stall clock restarts when the pause ends. For example, a stall at 20 with a 1 s
            // pause holds until 21, and with a 5 s stall time the next pause can start at 26 at
            // the earliest.
            _lastSafeTransportProgressAt = _safeTransportPausedUntil;
            return true;
        }

        /// <summary>
        /// The next ShouldPauseSafeTransport call starts a fresh baseline.
        /// </summary>
        private void ResetSafeTransportTracking()
        {
            _trackingSafeTransport = false;
            _safeTransportPausedUntil = 0f;
            _lastSafeTransportProgressAt = 0f;
        }

        /// <summary>
        /// Guard fixes an anchor. ResolveEnemy passes the vanilla candidate through, so the vanilla
        /// AI chooses its targets.
        /// </summary>
        private void UpdateGuard()
        {
            ClearNativeFollow();
            TamedStanceStateService.EnsureAnchor(_tameable);
        }

        /// <summary>
        /// Only MonsterAI creatures have a target to clean up.
        /// </summary>
        private void SanitizeCurrentTarget(TamedStance stance)
        {
            if (_monster == null || _monster.m_targetCreature == null)
                return;

            // Juveniles never keep a combat target.
            if (_profile != null && _profile.Juvenile)
            {
                ClearCombatTarget();
                return;
            }

            // Guard and Protect keep an existing target; other stances keep
            // only the active retaliation target.
            if (stance == TamedStance.Guard || stance == TamedStance.Protect)
                return;
            // A target equal to the still-valid retaliation target survives in the other stances.
            if (_monster.m_targetCreature == GetRetaliationTarget(stance))
                return;
            ClearCombatTarget();
        }

        /// <summary>
        /// Returns the retaliation target only while it is alive, not downed, within its time
        /// window and within the stance's range. Otherwise it clears the retaliation, so calling it
        /// has side effects.
        /// </summary>
        private Character GetRetaliationTarget(TamedStance stance)
        {
            if ((_profile != null && _profile.Juvenile)
                || _retaliationTarget == null || _retaliationTarget.IsDead()
                || DependencyCompatibility.IsSecondChanceDownedTarget(_retaliationTarget)
                || Time.time > _retaliationUntil)
            {
                ClearRetaliation();
                return null;
            }

            // This range applies only in the final check, around the point where the attack
            // happened.
            float returnRange = MonsterMayhemConfig.DefensiveRetaliationRadius == null
                ? 8f : MonsterMayhemConfig.DefensiveRetaliationRadius.Value;
            // Follow and Protect measure from the commander: 10 m and 20 m by default, with a 3 m
            // floor. With no commander, the check falls through to the origin check.
            if (stance == TamedStance.Follow || stance == TamedStance.Protect)
            {
                Player player = TamedStanceStateService.GetCommandPlayer(_tameable);
                if (player != null)
                {
                    float commandRadius = stance == TamedStance.Protect
                        ? (MonsterMayhemConfig.ProtectCombatRadius == null
                            ? 20f : MonsterMayhemConfig.ProtectCombatRadius.Value)
                        : (MonsterMayhemConfig.FollowCombatRadius == null
                            ? 10f : MonsterMayhemConfig.FollowCombatRadius.Value);
                    if (Vector3.Distance(_retaliationTarget.transform.position,
                        player.transform.position) > Mathf.Max(3f, commandRadius))
                    {
                        ClearRetaliation();
                        return null;
                    }
                    return _retaliationTarget;
                }
            }
            // Guard measures the pursuit radius from the anchor. With no anchor it falls through
            // to the origin check.
            if (stance == TamedStance.Guard)
            {
                Vector3 anchor;
                if (TamedStanceStateService.TryGetAnchor(_tameable, out anchor))
                {
                    float pursuit = MonsterMayhemConfig.GuardPursuitRadius == null
                        ? 20f : MonsterMayhemConfig.GuardPursuitRadius.Value;
                    if (Vector3.Distance(_retaliationTarget.transform.position, anchor)
                        > Mathf.Max(3f, pursuit))
                    {
                        ClearRetaliation();
                        return null;
                    }
                    return _retaliationTarget;
                }
            }
            // The final check measures from the origin with a 2 m floor. At the default 8 m, an
            // attacker that has moved 9 m from where the hit happened is dropped.
            if (Vector3.Distance(_retaliationTarget.transform.position,
                    _retaliationOrigin) > Mathf.Max(2f, returnRange))
            {
                ClearRetaliation();
                return null;
            }
            return _retaliationTarget;
        }

        /// <summary>
        /// Clearing the expiry time as well means a new window is needed before retaliation
        /// resumes.
        /// </summary>
        private void ClearRetaliation()
        {
            _retaliationTarget = null;
            _retaliationUntil = 0f;
        }
        /// <summary>
        /// Clears both the creature target and the static target.
        /// </summary>
        private void ClearCombatTarget()
        {
            if (_monster != null)
            {
                _monster.m_targetCreature = null;
                _monster.m_targetStatic = null;
            }
        }

        /// <summary>
        /// The follow target is cleared only if one is set.
        /// </summary>
        private void ClearNativeFollow()
        {
            if (_monster != null && _monster.GetFollowTarget() != null)
                _monster.SetFollowTarget(null);
        }
    }
}
