/*
 * Lets players pause and resume the growth of tamed juvenile creatures, storing the pause flag and
 * its start time on the creature's network object. Harmony patches on Growup.Start,
 * Character.SetTamed(true) and GrowUpdate make sure a tamed juvenile has a Tameable, added by the
 * bridge if needed, and an RPC component. A player's toggle request goes out as an RPC, and the
 * owner flips the flag only after checking that the sender is authenticated and nearby. While
 * paused, the GrowUpdate prefix skips growth. Resuming moves the stored spawn time forward by the
 * paused duration.
 */
using System;
using UnityEngine;
using SolriTia.Compatibility;
using SolriTia.Config;
using HarmonyLib;
namespace SolriTia.Features.Taming
{
 internal static class JuvenileGrowthPauseService
 {
  internal const string RpcName="BMM_JuvenileGrowthToggle_v1";
  internal const string PausedKey="BMM_JuvenileGrowthPaused";
  internal const string PauseStartedKey="BMM_JuvenileGrowthPauseStarted";
  /// <summary>
  /// Requires a ready, tamed Tameable, taming enabled (a missing setting counts as on), growth
  /// pause not switched off, a juvenile profile and a Growup component.
  /// </summary>
  internal static bool CanControl(Tameable tameable)
  {
   bool disabled=!TamingInteractionService.HasReadyTameable(tameable)||
    !tameable.IsTamed()||!(MonsterMayhemConfig.EnableTaming==null||
     MonsterMayhemConfig.EnableTaming.Value)||
    (MonsterMayhemConfig.EnableJuvenileGrowthPause!=null&&
     !MonsterMayhemConfig.EnableJuvenileGrowthPause.Value);
   if(disabled) return false;
   TamedStanceProfile profile=TamedStanceRegistry.Resolve(tameable);
   return profile!=null&&profile.Juvenile&&tameable.GetComponent<Growup>()!=null;
  }
  internal static bool IsPaused(Tameable tameable)
  {
   ZDO zdo=TamedStanceStateService.GetZdo(tameable);
   return zdo!=null&&zdo.GetBool(PausedKey,false);
  }
  /// <summary>
  /// True means the request was sent with the player's ID, not that the pause changed. The change
  /// happens in OnRequest on the owner.
  /// </summary>
  internal static bool RequestToggle(Tameable tameable,Player player)
  {
   if(!CanControl(tameable)||player==null) return false;
   ZNetView view=tameable.GetComponent<ZNetView>();
   if(view==null||!view.IsValid()) return false;
   view.InvokeRPC(RpcName,player.GetPlayerID());
   return true;
  }
  /// <summary>
  /// A paused flag with the feature or taming switched off is cleared by the owner, with the
  /// spawn-time adjustment, and growth carries on. Non-owners just stop skipping.
  /// </summary>
  internal static bool ShouldSkipGrowth(Growup growup)
  {
   if(growup==null) return false;
   ZNetView view=growup.GetComponent<ZNetView>();
   ZDO zdo=view!=null&&view.IsValid()?view.GetZDO():null;
   if(zdo==null||!zdo.GetBool(PausedKey,false)) return false;
   if(MonsterMayhemConfig.EnableJuvenileGrowthPause==null||
    !MonsterMayhemConfig.EnableJuvenileGrowthPause.Value||
    (MonsterMayhemConfig.EnableTaming!=null&&
     !MonsterMayhemConfig.EnableTaming.Value))
   {
    if(view.IsOwner()&&ZNet.instance!=null)
     ResumeOwnerOnly(zdo,ZNet.instance.GetTime().Ticks);
    return false;
   }
   return true;
  }
  /// <summary>
  /// Example: paused at tick 1,000, resumed at 1,600, spawn time 400: spawn becomes 1,000. The
  /// addition is skipped if it would overflow, a missing spawn time becomes now, and the flag is
  /// cleared in every case.
  /// </summary>
  private static void ResumeOwnerOnly(ZDO zdo,long now)
  {
   long pausedAt=zdo.GetLong(PauseStartedKey,0L);
   long spawnTime=zdo.GetLong(ZDOVars.s_spawnTime,0L);
   if(pausedAt>0L&&now>pausedAt)
   {
    long paused=now-pausedAt;
    if(spawnTime>0L&&spawnTime<=long.MaxValue-paused)
     zdo.Set(ZDOVars.s_spawnTime,spawnTime+paused);
    else if(spawnTime<=0L)
     zdo.Set(ZDOVars.s_spawnTime,now);
   }
   zdo.Set(PausedKey,false);
   zdo.Set(PauseStartedKey,0L);
  }
  /// <summary>
  /// Runs only on the owner. Pausing records the start tick that ResumeOwnerOnly later measures
  /// from.
  /// </summary>
  internal static void ToggleOwnerOnly(Growup growup)
  {
   if(growup==null||ZNet.instance==null) return;
   ZNetView view=growup.GetComponent<ZNetView>();
   if(view==null||!view.IsValid()||!view.IsOwner()) return;
   ZDO zdo=view.GetZDO();
   Tameable tameable=growup.GetComponent<Tameable>();
   if(zdo==null||!CanControl(tameable)) return;
   long now=ZNet.instance.GetTime().Ticks;
   bool paused=zdo.GetBool(PausedKey,false);
   if(!paused)
   {
    zdo.Set(PauseStartedKey,now);
    zdo.Set(PausedKey,true);
   }
   else ResumeOwnerOnly(zdo,now);
  }
 }
 /// <summary>
 /// A tamed juvenile prefab without a Tameable gets one that is not commandable and starts tamed,
 /// and then goes through the usual tamed setup.
 /// </summary>
 internal static class JuvenileTameableBridge
 {
  internal static void Ensure(Growup growth)
  {
   if(growth==null||(MonsterMayhemConfig.EnableTaming!=null&&
    !MonsterMayhemConfig.EnableTaming.Value)) return;
   Character character=growth.GetComponent<Character>();
   if(!TamingInteractionService.HasReadyCharacter(character)||
    !character.IsTamed()||!GrowthService.IsJuvenilePrefab(
     Utils.GetPrefabName(growth.gameObject)))
    return;
   if(growth.GetComponent<Tameable>()!=null) return;
   Tameable tameable=growth.gameObject.AddComponent<Tameable>();
   tameable.m_commandable=false;
   tameable.m_startsTamed=true;
   TamingRuntimeService.OnTamed(tameable);
  }
 }
 internal sealed class JuvenileGrowthPauseRpc:MonoBehaviour
 {
  private ZNetView _view;
  private Growup _growth;
  private void Awake()
  {
   _view=GetComponent<ZNetView>();
   _growth=GetComponent<Growup>();
  }
  private void Start()
  {
   if(_view!=null)
    _view.Register<long>(JuvenileGrowthPauseService.RpcName,OnRequest);
  }
  /// <summary>
  /// sender is the peer that sent the RPC. The claimed player ID must match an authenticated player
  /// near this creature before the toggle runs.
  /// </summary>
  private void OnRequest(long sender,long claimedPlayerId)
  {
   if(_view==null||!_view.IsValid()||!_view.IsOwner()||
    _growth==null||claimedPlayerId==0L||ZNet.instance==null) return;
   if(!TamedStanceStateService.IsAuthenticatedNearby(
    sender,claimedPlayerId,transform.position))
    return;
   JuvenileGrowthPauseService.ToggleOwnerOnly(_growth);
  }
 }
 [HarmonyPatch]
 internal static class JuvenileGrowthPausePatches
 {
  /// <summary>
  /// Creatures owned by the Odin Horse compatibility check are left alone. The RPC component is
  /// added once, and only when a Tameable exists.
  /// </summary>
  private static void EnsureRuntime(Growup growth)
  {
   if(growth==null||OdinHorseCompatibility.OwnsCreature(
    growth.gameObject)) return;
   JuvenileTameableBridge.Ensure(growth);
   if(growth.GetComponent<Tameable>()!=null&&
    growth.GetComponent<JuvenileGrowthPauseRpc>()==null)
    growth.gameObject.AddComponent<JuvenileGrowthPauseRpc>();
  }
  [HarmonyPatch(typeof(Growup),"Start")][HarmonyPostfix]
  private static void GrowupStart(Growup __instance)
  {
   EnsureRuntime(__instance);
  }
  [HarmonyPatch(typeof(Character),"SetTamed",
   new Type[]{typeof(bool)})][HarmonyPostfix]
  private static void CharacterTamed(Character __instance,bool tamed)
  {
   if(tamed&&__instance!=null)
    EnsureRuntime(__instance.GetComponent<Growup>());
  }
  /// <summary>
  /// Returning false skips the original GrowUpdate while the creature is paused.
  /// </summary>
  [HarmonyPatch(typeof(Growup),"GrowUpdate")][HarmonyPrefix]
  private static bool GrowupUpdate(Growup __instance)
  {
   EnsureRuntime(__instance);
   return !JuvenileGrowthPauseService.ShouldSkipGrowth(__instance);
  }
 }
}
