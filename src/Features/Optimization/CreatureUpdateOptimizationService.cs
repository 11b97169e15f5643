/*
 * Throttles the AI updates of tamed creatures that are idle or far from every living player,
 * letting them skip AI ticks and then catch up on the skipped time. A tracker component on each
 * eligible creature registers with the static service when enabled, and the service indexes it by
 * its BaseAI. A runner object's Update calls ProcessFrame, which refreshes a snapshot of living
 * players every quarter second and evaluates a round-robin slice of trackers, so each is
 * reclassified every 15 or so frames. Evaluate picks Full, Far or Rest mode. ShouldRunAi then
 * tells a given AI whether to run on this tick and folds any skipped time into its deltaTime.
 */
using System;
using System.Collections.Generic;
using SolriTia.Compatibility;
using SolriTia.Config;
using SolriTia.Features.Taming;
using UnityEngine;
namespace SolriTia.Features.Optimization
{
 internal static class CreatureUpdateOptimizationService
 {
#pragma warning disable 649
  /// <summary>
  /// Walked round-robin by _cursor. Destroyed trackers compare equal to null under Unity and are
  /// pruned lazily here, in ProcessFrame and ReapplyConfiguration.
  /// </summary>
  private static readonly List<CreatureOptimizationTracker> Trackers=new List<CreatureOptimizationTracker>();
  private static readonly List<Player> PlayerBuffer=new List<Player>();
  /// <summary>
  /// Lookup used by ShouldRunAi and TryGetTrackedMode. Only trackers whose Ai was non-null at
  /// Register are indexed, so RegisteredTrackerCount can be lower than Trackers.Count.
  /// </summary>
  private static readonly Dictionary<BaseAI,CreatureOptimizationTracker> TrackerByAi=new Dictionary<BaseAI,CreatureOptimizationTracker>();
  private static CreatureOptimizationRunner _runner;
  private static int _cursor;
  /// <summary>
  /// Starts at -1 so the first read of Enabled always recomputes the compatibility check. Reset
  /// puts it back to -1.
  /// </summary>
  private static int _compatibilityFrame=-1;
  private const float PlayerSnapshotInterval=0.25f;
  private static float _nextPlayerSnapshot;
  private static bool _compatibilityLogged;
  private static bool _canOwnOptimizationThisFrame;
#pragma warning restore 649
  /// <summary>
  /// The compatibility check runs at most once per frame and is cached in
  /// _canOwnOptimizationThisFrame. A missing config entry counts as enabled.
  /// </summary>
  internal static bool Enabled
  {
   get
   {
    int currentFrame=Time.frameCount;
    if(_compatibilityFrame!=currentFrame)
    {
     bool canOwnOptimization=CreatureOptimizationCompatibility.CanOwnCreatureOptimization;
     _canOwnOptimizationThisFrame=canOwnOptimization;
     _compatibilityFrame=currentFrame;
    }
    return _canOwnOptimizationThisFrame&&
     (MonsterMayhemConfig.EnableTamedCreatureOptimization==null||MonsterMayhemConfig.EnableTamedCreatureOptimization.Value);
   }
  }
  /// <summary>
  /// Not cached per frame, unlike Enabled, and ignores the config toggle.
  /// </summary>
  internal static bool HarmonyPatchAllowed
  {
   get
   {
    return CreatureOptimizationCompatibility.CanOwnCreatureOptimization;
   }
  }
  /// <summary>
  /// The ownership summary is logged once until Reset clears the flag: as a warning when
  /// optimization can't be owned, as a diagnostic otherwise. The runner is created regardless.
  /// </summary>
  internal static void Initialize()
  {
   if(!_compatibilityLogged)
   {
    _compatibilityLogged=true;
    if(!CreatureOptimizationCompatibility.CanOwnCreatureOptimization)
     Launch.LogWarning("[Creature Optimization] "+CreatureOptimizationCompatibility.OwnershipSummary);
    else
     Launch.LogDiagnostic("[Creature Optimization] "+CreatureOptimizationCompatibility.OwnershipSummary);
   }
   EnsureRunner();
  }
  /// <summary>
  /// Trackers still on creatures drop out of both collections. They are picked up again only when
  /// their OnEnable calls Register.
  /// </summary>
  internal static void Reset()
  {
   Trackers.Clear();
   TrackerByAi.Clear();
   PlayerBuffer.Clear();
   _nextPlayerSnapshot=0f;
   _cursor=0;
   _compatibilityLogged=false;
   _compatibilityFrame=-1;
   _canOwnOptimizationThisFrame=false;
   if(_runner!=null) UnityEngine.Object.Destroy(_runner.gameObject);
   _runner=null;
  }
  /// <summary>
  /// Every live tracker is forced to Full, which clears its schedule, so the next Evaluate
  /// reclassifies it under the new settings. The loop walks backwards so RemoveAt doesn't skip the
  /// following entry.
  /// </summary>
  internal static void ReapplyConfiguration()
  {
   Initialize();
   for(int i=Trackers.Count-1;i>=0;i--)
   {
    CreatureOptimizationTracker tracker=Trackers[i];
    if(tracker==null)
    {
     Trackers.RemoveAt(i);
     continue;
    }
    tracker.ForceFull();
   }
  }
  /// <summary>
  /// Creatures owned by the two named compatibility checks are skipped, as are the named prefab,
  /// profiles with a conservative fallback, and the listed roles. A tracker is added only once per
  /// object and registers itself from OnEnable.
  /// </summary>
  internal static void EnsureTracker(Tameable tameable)
  {
   if(tameable==null||OdinHorseCompatibility.OwnsCreature(tameable)||
    NorseDemigodsCompatibility.OwnsCreature(tameable)||
    !CreatureOptimizationCompatibility.CanOwnCreatureOptimization)
    return;
   string prefabName=Utils.GetPrefabName(tameable.gameObject);
   if(string.Equals(prefabName,"Placeable_HardRock",StringComparison.OrdinalIgnoreCase))
    return;
   TamedStanceProfile profile=TamedStanceRegistry.Resolve(tameable);
   if(profile==null||profile.ConservativeFallback) return;
   CreatureRole role=CreatureRoleRegistry.Resolve(prefabName,
    tameable.GetComponent<Character>());
   if(role==CreatureRole.Boss||role==CreatureRole.BossPhase||
    role==CreatureRole.Summon||role==CreatureRole.Minion||
    role==CreatureRole.Helper||role==CreatureRole.Dummy||
    role==CreatureRole.Unused)
    return;
   if(tameable.GetComponent<CreatureOptimizationTracker>()==null)
    tameable.gameObject.AddComponent<CreatureOptimizationTracker>();
  }
  /// <summary>
  /// AIs with no tracker always run. When the service is disabled, forcing Full makes the tracker
  /// return true and hand back any pending time.
  /// </summary>
  internal static bool ShouldRunAi(BaseAI ai,ref float deltaTime)
  {
   if(ai==null) return true;
   CreatureOptimizationTracker tracker;
   if(!TrackerByAi.TryGetValue(ai,out tracker)||tracker==null) return true;
   if(!Enabled) tracker.ForceFull();
   return tracker.ShouldRunAiNow(ref deltaTime);
  }
  internal static int RegisteredTrackerCount
  {
   get
   {
    return TrackerByAi.Count;
   }
  }
  /// <summary>
  /// When this returns false, mode is left as Full.
  /// </summary>
  internal static bool TryGetTrackedMode(
   BaseAI ai,
   out CreatureUpdateMode mode)
  {
   mode=CreatureUpdateMode.Full;
   CreatureOptimizationTracker tracker;
   if(ai==null||!TrackerByAi.TryGetValue(ai,out tracker)||tracker==null)
    return false;
   mode=tracker.Mode;
   return true;
  }
  internal static void NotifyActivity(Character character)
  {
   if(character==null) return;
   CreatureOptimizationTracker tracker=
    character.GetComponent<CreatureOptimizationTracker>();
   if(tracker!=null) tracker.NotifyActivity();
  }
  /// <summary>
  /// Contains guards against a duplicate entry from a repeated OnEnable. A later tracker for the
  /// same AI replaces the earlier one in the map.
  /// </summary>
  internal static void Register(CreatureOptimizationTracker tracker)
  {
   if(tracker==null||Trackers.Contains(tracker)) return;
   Trackers.Add(tracker);
   if(tracker.Ai!=null) TrackerByAi[tracker.Ai]=tracker;
   EnsureRunner();
  }
  /// <summary>
  /// Called from both OnDisable and OnDestroy; the second call finds nothing to remove. The map
  /// entry is removed only if it still points at this tracker, so a newer tracker for the same AI
  /// keeps its entry.
  /// </summary>
  internal static void Unregister(CreatureOptimizationTracker tracker)
  {
   if(tracker==null) return;
   Trackers.Remove(tracker);
   if(tracker.Ai!=null)
   {
    CreatureOptimizationTracker current;
    if(TrackerByAi.TryGetValue(tracker.Ai,out current)&&object.ReferenceEquals(current,tracker))
     TrackerByAi.Remove(tracker.Ai);
   }
   // The cursor wraps to the start when removal leaves it past the end.
   if(_cursor>=Trackers.Count) _cursor=0;
  }
  private static void EnsureRunner()
  {
   // With no root object yet, no runner is made; a later Initialize or Register tries again.
   if(_runner!=null||Launch.RootObject==null) return;
   GameObject runnerObject=new GameObject("CreatureUpdateOptimizationRunner");
   runnerObject.transform.SetParent(Launch.RootObject.transform,false);
   _runner=runnerObject.AddComponent<CreatureOptimizationRunner>();
  }
  internal static void ProcessFrame()
  {
   if(!Enabled||Trackers.Count==0) return;
   if(Time.time>=_nextPlayerSnapshot)
   {
    _nextPlayerSnapshot=Time.time+PlayerSnapshotInterval;
    RefreshPlayerBuffer();
   }
   // At least one per frame. With 40 trackers, CeilToInt(40/15f)=3 are evaluated per frame, so
   // each comes round about every 14 frames.
   int perFrame=Mathf.Max(1,Mathf.CeilToInt(Trackers.Count/15f));
   // i advances only on a real evaluation. When a null entry is removed, the cursor stays put
   // because the next element shifts into its slot, and the loop stops if the list empties.
   for(int i=0;i<perFrame&&Trackers.Count>0;)
   {
    if(_cursor>=Trackers.Count) _cursor=0;
    CreatureOptimizationTracker tracker=Trackers[_cursor];
    if(tracker==null)
    {
     Trackers.RemoveAt(_cursor);
     continue;
    }
    _cursor++;
    i++;
    tracker.Evaluate();
   }
  }
  /// <summary>
  /// Dead players are left out, so they don't count as the nearest player.
  /// </summary>
  private static void RefreshPlayerBuffer()
  {
   PlayerBuffer.Clear();
   List<Player> players=Player.GetAllPlayers();
   if(players==null) return;
   for(int i=0;i<players.Count;i++)
   {
    Player player=players[i];
    if(player!=null&&!player.IsDead()) PlayerBuffer.Add(player);
   }
  }
  internal static float DistanceToNearestPlayer(Vector3 position)
  {
   // With no living players the distance is infinite, so the Far and Rest distance tests pass.
   if(PlayerBuffer.Count==0) return float.PositiveInfinity;
   float bestDistanceSqr=float.PositiveInfinity;
   for(int i=0;i<PlayerBuffer.Count;i++)
   {
    Player player=PlayerBuffer[i];
    if(player==null) continue;
    // Squared distances are compared and only the best is square-rooted.
    float distanceSqr=(player.transform.position-position).sqrMagnitude;
    if(distanceSqr<bestDistanceSqr) bestDistanceSqr=distanceSqr;
   }
   return float.IsPositiveInfinity(bestDistanceSqr)?
    float.PositiveInfinity:Mathf.Sqrt(bestDistanceSqr);
  }
 }
 internal sealed class CreatureOptimizationRunner:MonoBehaviour
 {
  private void Update()
  {
   CreatureUpdateOptimizationService.ProcessFrame();
  }
 }
 /// <summary>
 /// Per-creature state: the chosen mode, the last activity time, and the AI schedule and backlog
 /// used by ShouldRunAiNow.
 /// </summary>
 internal sealed class CreatureOptimizationTracker:MonoBehaviour
 {
  private Tameable _tameable;
  private Character _character;
  private BaseAI _ai;
  private MonsterAI _monsterAi;
  private ZNetView _nview;
  private TamedStanceProfile _profile;
  private AnimalFeedingBehaviour _containerFeeding;
  private AnimalAiGroundFeedingBehaviour _animalGroundFeeding;
  private CreatureUpdateMode _mode=CreatureUpdateMode.Full;
  private float _lastActivityTime;
  private float _nextAiAt;
  /// <summary>
  /// deltaTime from skipped ticks, added to the next tick that runs. Capped at MaximumCatchupDelta
  /// (5 s).
  /// </summary>
  private float _pendingAiDelta;
  private const float MaximumCatchupDelta=5f;
  internal CreatureUpdateMode Mode{get{return _mode;}}
  internal BaseAI Ai{get{return _ai;}}
  private void Awake()
  {
   _tameable=GetComponent<Tameable>();
   _character=GetComponent<Character>();
   _ai=GetComponent<BaseAI>();
   _monsterAi=GetComponent<MonsterAI>();
   _nview=GetComponent<ZNetView>();
   _profile=TamedStanceRegistry.Resolve(_tameable);
   _containerFeeding=GetComponent<AnimalFeedingBehaviour>();
   _animalGroundFeeding=
    GetComponent<AnimalAiGroundFeedingBehaviour>();
   _lastActivityTime=Time.time;
  }
  private void Start()
  {
   // Fetched again because the feeding behaviours may have been added to the object after Awake
   // ran.
   _containerFeeding=GetComponent<AnimalFeedingBehaviour>();
   _animalGroundFeeding=
    GetComponent<AnimalAiGroundFeedingBehaviour>();
  }
  private void OnEnable()
  {
   CreatureUpdateOptimizationService.Register(this);
  }
  private void OnDisable()
  {
   // Resets the mode and schedule so a re-enabled tracker starts unthrottled.
   ForceFull();
   CreatureUpdateOptimizationService.Unregister(this);
  }
  private void OnDestroy()
  {
   CreatureUpdateOptimizationService.Unregister(this);
  }
  internal void NotifyActivity()
  {
   _lastActivityTime=Time.time;
   SetMode(CreatureUpdateMode.Full);
  }
  internal void ForceFull()
  {
   SetMode(CreatureUpdateMode.Full);
  }
  /// <summary>
  /// Each check that can force Full runs before the throttle. Alerted or targeting, not network
  /// owner, companion owned elsewhere, and rider or movement priority all make it Full. Losing
  /// ownership also discards pending time.
  /// </summary>
  internal bool ShouldRunAiNow(ref float deltaTime)
  {
   if(_mode!=CreatureUpdateMode.Full&&
    ((_ai!=null&&_ai.IsAlerted())||
    (_monsterAi!=null&&_monsterAi.GetTargetCreature()!=null)))
    SetMode(CreatureUpdateMode.Full);
   if((_mode!=CreatureUpdateMode.Full||_pendingAiDelta>0f)&&
    !IsRuntimeOwnerSafe())
   {
    _pendingAiDelta=0f;
    SetMode(CreatureUpdateMode.Full);
    return true;
   }
   if(_mode!=CreatureUpdateMode.Full&&
    PathOfValheimanCompatibility.OwnsCompanion(_nview))
    SetMode(CreatureUpdateMode.Full);
   if(_mode!=CreatureUpdateMode.Full&&_tameable!=null&&
    (_tameable.HaveRider()||
     TamedStanceStateService.HasMovementPriority(_tameable,_profile)))
    SetMode(CreatureUpdateMode.Full);
   // Full mode runs on every tick and adds any backlog from earlier skipped ticks to deltaTime.
   if(_mode==CreatureUpdateMode.Full)
   {
    DrainSkippedTime(ref deltaTime);
    return true;
   }
   float now=Time.time;
   // The small tolerance lets a tick landing right at _nextAiAt count as due.
   if(now+0.0001f<_nextAiAt)
   {
    // Non-positive, NaN or infinite deltas are not banked.
    if(deltaTime>0f&&!float.IsNaN(deltaTime)&&!float.IsInfinity(deltaTime))
     _pendingAiDelta=Mathf.Min(
      MaximumCatchupDelta,_pendingAiDelta+deltaTime);
    return false;
   }
   // Example, Far mode at 0.25 s: a run at 10.0 schedules 10.25. Ticks at 10.1 and 10.2 (delta
   // 0.1) are skipped, banking 0.2. The tick at 10.3 runs with deltaTime 0.1+0.2=0.3. The interval
   // never goes below 0.05 s.
   float interval=_mode==CreatureUpdateMode.Rest?
    GetRestAiInterval():GetFarAiInterval();
   _nextAiAt=now+Mathf.Max(0.05f,interval);
   DrainSkippedTime(ref deltaTime);
   return true;
  }
  private void DrainSkippedTime(ref float deltaTime)
  {
   // If the incoming deltaTime is invalid, the backlog is dropped rather than added.
   if(_pendingAiDelta<=0f) return;
   if(deltaTime>0f&&!float.IsNaN(deltaTime)&&!float.IsInfinity(deltaTime))
    deltaTime=Mathf.Min(MaximumCatchupDelta,deltaTime+_pendingAiDelta);
   _pendingAiDelta=0f;
  }
  internal void Evaluate()
  {
   // Any missing component or profile, unready or untamed character, or non-owner keeps the
   // creature Full.
   if(!CreatureUpdateOptimizationService.Enabled||_tameable==null||
    _character==null||_ai==null||_profile==null||
    !TamingInteractionService.HasReadyCharacter(_character)||
    !_character.IsTamed()||!IsRuntimeOwnerSafe())
   {
    SetMode(CreatureUpdateMode.Full);
    return;
   }
   if(_profile.Locomotion!=TamedLocomotion.Land||
    PathOfValheimanCompatibility.OwnsCompanion(_nview))
   {
    SetMode(CreatureUpdateMode.Full);
    return;
   }
   TamedStance stance=
    TamedStanceStateService.GetStance(_tameable,_profile);
   // Follow and Protect stances, like being busy, count as activity and reset the idle timer, so
   // Rest can only follow a quiet period.
   if(stance==TamedStance.Follow||stance==TamedStance.Protect)
   {
    NotifyActivity();
    return;
   }
   if(IsBusy())
   {
    NotifyActivity();
    return;
   }
   float distance=
    CreatureUpdateOptimizationService.DistanceToNearestPlayer(transform.position);
   // Default thresholds when config entries are missing: far 50 m, rest 20 m, idle 5 s.
   float farDistance=MonsterMayhemConfig.CreatureOptimizationFarDistance!=null?
    MonsterMayhemConfig.CreatureOptimizationFarDistance.Value:50f;
   float restPlayerDistance=
    MonsterMayhemConfig.CreatureOptimizationRestPlayerDistance!=null?
     MonsterMayhemConfig.CreatureOptimizationRestPlayerDistance.Value:20f;
   bool farOptimization=MonsterMayhemConfig.EnableFarTamedCreatureThrottling==
    null||MonsterMayhemConfig.EnableFarTamedCreatureThrottling.Value;
   bool idleRest=MonsterMayhemConfig.EnableIdleTamedCreatureRest==null||
    MonsterMayhemConfig.EnableIdleTamedCreatureRest.Value;
   // Guard stance can be slowed to Far but never rested.
   if(stance==TamedStance.Guard)
   {
    if(farOptimization&&distance>farDistance)
     SetMode(CreatureUpdateMode.Far);
    else
     SetMode(CreatureUpdateMode.Full);
    return;
   }
   // Example with defaults: a Passive creature 30 m from the nearest player with no activity for 6
   // s goes to Rest. At 10 m it stays Full, since 10 is not beyond the 50 m far distance.
   bool restEligible=idleRest&&
    (stance==TamedStance.Passive||stance==TamedStance.Stay)&&
    distance>restPlayerDistance;
   float idleLimit=
    MonsterMayhemConfig.CreatureOptimizationIdleSeconds!=null?
    MonsterMayhemConfig.CreatureOptimizationIdleSeconds.Value:5f;
   // The idle limit is at least 1 s, whatever the config says.
   if(restEligible&&Time.time-_lastActivityTime>=Mathf.Max(1f,idleLimit))
   {
    SetMode(CreatureUpdateMode.Rest);
   }
   else if(farOptimization&&distance>farDistance)
   {
    SetMode(CreatureUpdateMode.Far);
   }
   else
   {
    SetMode(CreatureUpdateMode.Full);
   }
  }
  /// <summary>
  /// Any of these conditions makes Evaluate treat the creature as active.
  /// </summary>
  private bool IsBusy()
  {
   if(_character.IsDead()) return true;
   if(_tameable.IsHungry()) return true;
   if((_containerFeeding!=null&&_containerFeeding.IsFeeding)||
    (_animalGroundFeeding!=null&&_animalGroundFeeding.IsFeeding))
    return true;
   if(_ai!=null&&_ai.IsAlerted()) return true;
   if(_monsterAi!=null)
   {
    Character target=_monsterAi.GetTargetCreature();
    if(target!=null&&!target.IsDead()) return true;
   }
   return _tameable.HaveRider();
  }
  private bool IsRuntimeOwnerSafe()
  {
   // Only the owner of the network object is throttled.
   return _nview!=null&&_nview.IsValid()&&_nview.IsOwner();
  }
  private void SetMode(CreatureUpdateMode mode)
  {
   // Setting the same mode again does nothing, so repeated Evaluate calls don't reset _nextAiAt. A
   // real change clears it, so the first tick in the new mode runs at once.
   if(_mode==mode) return;
   _mode=mode;
   _nextAiAt=0f;
   if(mode==CreatureUpdateMode.Rest&&_ai!=null)
   {
    // Entering Rest halts current movement. Any exception from StopMoving is ignored.
    try {_ai.StopMoving();} catch {}
   }
  }
  private static float GetRestAiInterval()
  {
   return MonsterMayhemConfig.CreatureOptimizationRestAiInterval!=null?
    MonsterMayhemConfig.CreatureOptimizationRestAiInterval.Value:1f;
  }
  private static float GetFarAiInterval()
  {
   return MonsterMayhemConfig.CreatureOptimizationFarAiInterval!=null?
    MonsterMayhemConfig.CreatureOptimizationFarAiInterval.Value:0.25f;
  }
 }

 /// <summary>
 /// Full runs the AI every tick. Far and Rest space runs by their own intervals, 0.25 s and 1 s by
 /// default.
 /// </summary>
 internal enum CreatureUpdateMode
 {
  Full,
  Far,
  Rest
 }
}
