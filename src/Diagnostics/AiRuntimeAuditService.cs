/*
 * Takes an on-demand snapshot of every loaded, active, living creature AI and writes it to two
 * diagnostic files: a tab-separated table with one row per creature and a key=value summary file.
 * Each call finds all BaseAI objects, sorts them by tame state, AI kind, network ownership,
 * stance-controller data and optimization mode, and counts each group along the way. The position,
 * time and combat target of each creature are kept in a static map and compared on the next call.
 * That comparison flags creatures that barely moved while chasing the same target. Reset empties
 * the map, and any exception is logged and returned as false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SolriTia.Config;
using SolriTia.Features.AI;
using SolriTia.Features.Optimization;
using SolriTia.Features.Taming;
using UnityEngine;

namespace SolriTia.Diagnostics
{
    internal static class AiRuntimeAuditService
    {
        internal const string ReportName = "MM_AiRuntimeInstances.tsv";
        internal const string SummaryName = "MM_AiRuntimeSummary.txt";

        /// <summary>
        /// One creature's position, game time and combat target as recorded by a snapshot, kept as
        /// the baseline for the following snapshot.
        /// </summary>
        private sealed class Observation
        {
            internal Vector3 Position;
            internal float Time;
            internal Character Target;
        }

        /// <summary>
        /// Keyed by AI instance and replaced as a whole after each pass. Creatures missing from the
        /// latest pass (dead, inactive or unloaded) therefore lose their baseline.
        /// </summary>
        private static Dictionary<BaseAI, Observation> _previous = new Dictionary<BaseAI, Observation>();

        /// <summary>
        /// After this, no creature has a prior observation, so the next snapshot writes -1 for
        /// displacement and sample seconds and reports no low-motion candidates.
        /// </summary>
        internal static void Reset() => _previous.Clear();

        /// <summary>
        /// Returns true only after both files are written; on success, summary holds the count
        /// line, otherwise it keeps the default text.
        /// </summary>
        internal static bool TryWriteSnapshot(string reason, out string summary)
        {
            summary = "AI snapshot unavailable";
            try
            {
                // With FindObjectsSortMode.None the order is unspecified, so row order can differ
                // from one call to the next.
                BaseAI[] instances = UnityEngine.Object.FindObjectsByType<BaseAI>(FindObjectsSortMode.None);
                if (instances == null) return false;
                // Capacity is one larger than the instance count to leave room for the header row.
                List<string> rows = new List<string>(instances.Length + 1);
                rows.Add(
                    "Prefab\tAIType\tTamed\tHasTameable\tVanillaCommandable\tAlerted\tHasCombatTarget\tNetworkOwner\tStance\tOptimizationMode\tJuvenileGrowthPaused\tLowMotionPursuitCandidate\tTargetDistanceMeters\tSampleDisplacementMeters\tSampleSeconds\tCombatTargetPrefab\tCombatRole\tCommanderPresent\tAnimalStanceDriver\tAnimalFearState\tTameableIsTamed\tCharacterIsTamed\tFollowCommanderId\tCommanderLocallyResolved\tBmmContainerFeeding\tBmmGroundFeeding\tFaction\tEnemyToLocalPlayer");

                // Built fresh on every call, so the baseline only ever holds creatures that passed
                // the filters in this pass.
                Dictionary<BaseAI, Observation> current = new Dictionary<BaseAI, Observation>(instances.Length);
                int wild = 0, tamed = 0, monster = 0, animal = 0, other = 0, alerted = 0, targeted = 0, local = 0;
                int fullAi = 0, farAi = 0, restAi = 0, untrackedAi = 0, tamedWithoutTameable = 0, growthPaused = 0, lowMotion = 0;
                float now = UnityEngine.Time.time;
                foreach (BaseAI ai in instances)
                {
                    // Skipped instances are neither counted nor recorded, so they get no baseline
                    // for the next snapshot.
                    if (ai == null || !ai.gameObject.activeInHierarchy) continue;
                    Character character = ai.GetComponent<Character>();
                    if (character == null || character.IsDead()) continue;
                    bool isTamed = character.IsTamed();
                    // Every creature that passes the filters lands in exactly one of these two
                    // counts; the summary's total is their sum.
                    if (isTamed) tamed++; else wild++;
                    MonsterAI monsterAi = ai as MonsterAI;
                    AnimalAI animalAi = ai as AnimalAI;
                    // MonsterAI is checked first, so each creature is counted in exactly one of
                    // monster, animal or other.
                    if (monsterAi != null) monster++; else if (animalAi != null) animal++; else other++;
                    Tameable tameable = ai.GetComponent<Tameable>();
                    if (isTamed && tameable == null) tamedWithoutTameable++;
                    bool isAlerted = ai.IsAlerted();
                    // Only MonsterAI supplies a combat target, so animals and other AIs never have
                    // one and join the motion comparison only while alerted.
                    Character combatTarget = monsterAi != null ? monsterAi.GetTargetCreature() : null;
                    bool hasTarget = combatTarget != null;
                    if (isAlerted) alerted++;
                    if (hasTarget) targeted++;
                    ZNetView netView = ai.GetComponent<ZNetView>();
                    // Stays NO_ZNETVIEW when the view is missing or invalid; only OWNER rows add
                    // to the local count.
                    string owner = "NO_ZNETVIEW";
                    if (netView != null && netView.IsValid())
                    {
                        bool isOwner = netView.IsOwner();
                        owner = isOwner ? "OWNER" : "REMOTE";
                        if (isOwner) local++;
                    }
                    TamedStanceController stanceController = null;
                    TamedStanceProfile profile = null;
                    string stance = "NONE", role = "NONE";
                    bool commanderPresent = false;
                    // Non-animals read NOT_ANIMAL; animals keep NO_CONTROLLER unless a registered
                    // stance controller replaces the value below.
                    string animalDriverStatus = animalAi != null ? "NO_CONTROLLER" : "NOT_ANIMAL";
                    string animalFearStatus = animalAi != null ? "NO_CONTROLLER" : "NOT_ANIMAL";
                    // Stance, role and commander fields are filled only for tamed creatures that
                    // have a Tameable and a registered controller; all others keep NONE and false.
                    if (isTamed && tameable != null && TamedStanceController.TryGetRegistered(ai, out stanceController))
                    {
                        profile = stanceController.Profile;
                        if (animalAi != null)
                        {
                            animalDriverStatus = stanceController.GetAnimalAiDriverStatus();
                            animalFearStatus = stanceController.GetAnimalAiFearStatus();
                        }

                        if (profile != null)
                        {
                            TamedStance currentStance = TamedStanceStateService.GetStance(tameable, profile);
                            stance = currentStance.ToString();
                            role = profile.CombatRole.ToString();
                            // A commander counts as present only in Guard, Protect or Follow
                            // stance, and only when the command player resolves to an object.
                            if ((currentStance == TamedStance.Guard || currentStance == TamedStance.Protect ||
                                 currentStance == TamedStance.Follow) &&
                                TamedStanceStateService.GetCommandPlayer(tameable) != null)
                                commanderPresent = true;
                        }
                    }
                    string optimization = "UNTRACKED";
                    // Far and Rest get their own counts, and any other tracked mode counts as
                    // full; creatures the optimizer does not track are counted separately.
                    if (CreatureUpdateOptimizationService.TryGetTrackedMode(ai, out CreatureUpdateMode mode))
                    {
                        optimization = mode.ToString();
                        switch (mode)
                        {
                            case CreatureUpdateMode.Far: farAi++; break;
                            case CreatureUpdateMode.Rest: restAi++; break;
                            default: fullAi++; break;
                        }
                    }
                    else untrackedAi++;
                    Growup growup = ai.GetComponent<Growup>();
                    // Requires both a Growup and a Tameable component before the pause state is
                    // even checked.
                    bool growthMarked = growup != null && tameable != null && JuvenileGrowthPauseService.IsPaused(tameable);
                    if (growthMarked) growthPaused++;
                    bool lowMotionCandidate = false;
                    // A value of -1 means "not measured" and is written as -1.00 in the table.
                    float deltaTime = -1f, displacement = -1f;
                    float targetDistance = combatTarget != null
                        ? Vector3.Distance(ai.transform.position, combatTarget.transform.position)
                        : -1f;
                    // Motion is compared only for creatures that are alerted or have a target and
                    // also appear in the previous snapshot's map.
                    if ((isAlerted || hasTarget) && _previous.TryGetValue(ai, out Observation old))
                    {
                        float dt = now - old.Time;
                        deltaTime = dt;
                        displacement = Vector3.Distance(ai.transform.position, old.Position);
                        // ReferenceEquals requires the very same target object. Example: the last
                        // snapshot at t=100 and this one at t=105 with the same target and 0.3 m
                        // moved gives dt=5, inside [2,120], and 0.3<0.5, so it is a candidate;
                        // dt=1 or a changed target is not.
                        lowMotionCandidate = ReferenceEquals(combatTarget, old.Target) && combatTarget != null &&
                                             dt >= 2f && dt <= 120f && displacement < 0.5f;
                        if (lowMotionCandidate) lowMotion++;
                    }
                    // Recorded for every filtered creature whether or not it is alerted, so one
                    // that turns hostile later already has a baseline.
                    current[ai] = new Observation
                        { Position = ai.transform.position, Time = now, Target = combatTarget };
                    // Column order must match the header row. Safe strips tabs and line breaks
                    // from names so columns stay aligned, and floats use invariant "F2" formatting
                    // so decimals always use a dot.
                    rows.Add(Safe(Utils.GetPrefabName(ai.gameObject)) + "\t" + Safe(ai.GetType().Name) + "\t" +
                             isTamed.ToString() + "\t" + (tameable != null).ToString() + "\t" +
                             (tameable != null && tameable.m_commandable).ToString() + "\t" + isAlerted.ToString() +
                             "\t" + hasTarget.ToString() + "\t" + owner + "\t" + stance + "\t" + optimization +
                             "\t" + growthMarked.ToString() + "\t" + lowMotionCandidate.ToString() +
                             "\t" + targetDistance.ToString("F2", CultureInfo.InvariantCulture) + "\t" +
                             displacement.ToString("F2", CultureInfo.InvariantCulture) + "\t" +
                             deltaTime.ToString("F2", CultureInfo.InvariantCulture) + "\t" +
                             Safe(combatTarget != null ? Utils.GetPrefabName(combatTarget.gameObject) : "NONE") +
                             "\t" + role + "\t" + commanderPresent.ToString() + "\t" + animalDriverStatus + "\t" +
                             animalFearStatus + "\t" +
                             (tameable != null && tameable.IsTamed()).ToString() + "\t" + isTamed.ToString() +
                             "\t" + (tameable != null ? TamedStanceStateService.GetCommandPlayerId(tameable) : 0L).ToString() + "\t" +
                             (tameable != null && TamedStanceStateService.GetCommandPlayer(tameable) != null).ToString() + "\t" +
                             (tameable != null && tameable.GetComponent<AnimalFeedingBehaviour>() != null && tameable.GetComponent<AnimalFeedingBehaviour>().IsFeeding).ToString() + "\t" +
                             (tameable != null && tameable.GetComponent<AnimalAiGroundFeedingBehaviour>() != null && tameable.GetComponent<AnimalAiGroundFeedingBehaviour>().IsFeeding).ToString() + "\t" +
                             character.m_faction + "\t" + (Player.m_localPlayer != null && BaseAI.IsEnemy(character, Player.m_localPlayer)).ToString());
                }
                // Swapped in only after the loop finishes, so an exception inside the loop leaves
                // the earlier baseline in place.
                _previous = current;
                summary = "total=" + (wild + tamed) + " wild=" + wild + " tamed=" + tamed + " monster=" + monster + " animal=" + animal + " other=" + other +
                          " alerted=" + alerted + " targeted=" + targeted + " localOwner=" + local + " aiFull=" + fullAi +
                          " aiFar=" + farAi + " aiRest=" + restAi + " untracked=" + untrackedAi + " tamedWithoutTameable=" + tamedWithoutTameable +
                          " growthPaused=" + growthPaused + " lowMotionCandidates=" + lowMotion;
                // The directory is created before either write so that WriteAllLines does not fail
                // on a missing folder.
                DiagnosticReportPaths.EnsureDirectory();
                // WriteAllLines replaces any earlier report at this path rather than appending to
                // it.
                File.WriteAllLines(DiagnosticReportPaths.GetPath(ReportName), rows.ToArray());
                // The Summary line repeats the string returned through the out parameter; the
                // other lines add configuration and service counters.
                File.WriteAllLines(DiagnosticReportPaths.GetPath(SummaryName), new[]
                {
                    "Schema=1",
                    "PluginVersion=" + Launch.PluginVersion,
                    "Reason=" + Safe(reason),
                    "CaptureTime=" + now.ToString("R", CultureInfo.InvariantCulture),
                    "LoadedActorsOnly=True",
                    "ReadOnly=True",
                    "SampleOnDemandOnly=True",
                    "OptimizationRegistered=" + CreatureUpdateOptimizationService.RegisteredTrackerCount.ToString(),
                    "RestoredDoorPrefabSensors=" + MonsterDoorSensorService.InstalledPrefabSensors.ToString(),
                    "MonsterClimbingBmmOwns=True",
                    "MonsterClimbingEnabled=" + (MonsterMayhemConfig.EnableMonsterClimbing != null &&
                                                 MonsterMayhemConfig.EnableMonsterClimbing.Value),
                    "MonsterPathRecoveryActivePursuits=" +
                    MonsterPathRecoveryService.ActivePursuits.ToString(),
                    "Summary=" + summary,
                    "LowMotionMeaning=Two mm_diag observations >=2s apart with the same living combat target and <0.5m movement; may be healthy ranged AI, not proof of failed pathfinding",
                    "NetworkOwnerMeaning=Local observer owner status, not permanent player/creature ownership"
                });
                return true;
            }
            catch (Exception exception)
            {
                // Only the exception's type name and message are logged; summary keeps its default
                // text and false is returned.
                Launch.LogWarning("[AI Diagnostics] Snapshot failed: " + exception.GetType().Name + ": " + exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Null becomes empty, and tab, CR and LF each become a space; for example "a\tb\n" becomes
        /// "a b ".
        /// </summary>
        private static string Safe(string text) => (text ?? string.Empty).Replace("\t", " ").Replace("\r", " ").Replace("\n", " ");
    }
}
