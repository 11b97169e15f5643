/*
 * Two Harmony postfixes, on ObjectDB.CopyOtherDB and ObjectDB.Awake, run the same registration
 * sequence. It adds mod items and status effects, applies monster attack item edits, and then
 * notifies the Kvastur and boss services. Each postfix returns early when Launch reports the
 * ObjectDB invalid, and logs any exception instead of rethrowing it.
 */
using System;
using HarmonyLib;
using UnityEngine;

namespace SolriTia.Patches;


[HarmonyPatch(typeof(ObjectDB), nameof(ObjectDB.CopyOtherDB))]
public static class Object_CopyOtherDB_Path
{
    public static void Postfix()
    {
        try
        {
            if (!Launch.IsObjectDBValid())
            {
                return;
            }

            Launch.databaseAddMethods.AddItems(Launch.modResourceLoader.itemPrefabs);
            Launch.databaseAddMethods.AddStatuseffects(Launch.modResourceLoader.statusEffects);
            Launch.monsterAttackItemEdits.Apply(ObjectDB.instance.m_items);
            KvasturBuildableService.OnObjectDBReady();
            BossPhaseStatusService.RegisterStatus();
            BossBattleCurseService.RegisterStatuses();
            BossAttackPhaseService.OnObjectDBReady();
        }
        catch (Exception exception)
        {
            // An exception stops the remaining steps for this call, while steps that already ran
            // stay applied.
            UnityEngine.Debug.LogError("[SolriTia] Object_CopyOtherDB_Path.Postfix failed: " + exception);
        }
    }
}

[HarmonyPatch(typeof(ObjectDB), "Awake")]
public static class ObjectDB_Awake_Path
{
    public static void Postfix()
    {
        try
        {
            if (!Launch.IsObjectDBValid())
            {
                return;
            }

            Launch.databaseAddMethods.AddItems(Launch.modResourceLoader.itemPrefabs);
            Launch.databaseAddMethods.AddStatuseffects(Launch.modResourceLoader.statusEffects);
            Launch.monsterAttackItemEdits.Apply(ObjectDB.instance.m_items);
            KvasturBuildableService.OnObjectDBReady();
            BossPhaseStatusService.RegisterStatus();
            BossBattleCurseService.RegisterStatuses();
            BossAttackPhaseService.OnObjectDBReady();
        }
        catch (Exception exception)
        {
            // Same handling as the CopyOtherDB postfix: the remaining steps are skipped and the
            // error is logged.
            UnityEngine.Debug.LogError("[SolriTia] ObjectDB_Awake_Path.Postfix failed: " + exception);
        }
    }
}
