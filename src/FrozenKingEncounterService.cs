/*
 * Links the three FrozenKing phase prefabs into one encounter by passing state from a dying phase
 * to the next phase spawned near it. PreparePrefabs attaches FrozenKingPhaseRuntime to each phase
 * prefab and raises the final phase's 30000 HP to 35000. When an owned phase with a successor
 * dies, Capture queues a pending handoff with position, level, scaling player count and ZDO uid.
 * The successor's runtime then polls TryApply, which accepts only when exactly one pending entry
 * and exactly one living successor lie within range. It then stamps the parent uid, copies level
 * and scaling, and sets phase keys. Pending entries expire after 20 seconds, and Reset clears
 * them.
 */
using System.Collections.Generic;
using SolriTia.Config;
using HarmonyLib;
using UnityEngine;

namespace SolriTia
{
    /// <summary>
    /// FrozenKing currently funnels into one continuous transform boss fight.
    /// Keep its three phase prefabs bound into one configured encounter instead
    /// of treating each transform prefab as an unrelated global boss.
    /// </summary>
    internal static class FrozenKingEncounterService
    {
        internal const string EncounterId = "FrozenKing";
        private const float HandoffLifetime = 20f;
        private const float HandoffRadius = 30f;
        /// <summary>
        /// ZDO key holding the predecessor's uid; a non-empty value marks a phase whose handoff is
        /// already done.
        /// </summary>
        internal const string ParentEncounterKey = "BMM_FrozenKingParentEncounter";
        /// <summary>
        /// Keys are compared without regard to case, and lookups pass through NormalizePrefabName;
        /// the final phase has no NextPrefabId, so Capture ignores it.
        /// </summary>
        private static readonly Dictionary<string, PhaseInfo> Phases = new Dictionary<string, PhaseInfo>(System.StringComparer.OrdinalIgnoreCase)
        {
            { "FrozenKing", new PhaseInfo { PrefabId = "FrozenKing", PhaseIndex = 1, PhaseCount = 3, PreviousPrefabId = null, NextPrefabId = "FrozenKing_p2", FinalPhase = false } },
            { "FrozenKing_p2", new PhaseInfo { PrefabId = "FrozenKing_p2", PhaseIndex = 2, PhaseCount = 3, PreviousPrefabId = "FrozenKing", NextPrefabId = "FrozenKing_p3", FinalPhase = false } },
            { "FrozenKing_p3", new PhaseInfo { PrefabId = "FrozenKing_p3", PhaseIndex = 3, PhaseCount = 3, PreviousPrefabId = "FrozenKing_p2", NextPrefabId = null, FinalPhase = true } }
        };
        /// <summary>
        /// Static and local to this process, so a handoff can only match when this process owns the
        /// dying phase and also owns the successor.
        /// </summary>
        private static readonly List<Handoff> Pending = new List<Handoff>();

        internal static void Reset() { Pending.Clear(); }

        internal static bool TryGetPhaseInfo(string prefabId, out PhaseInfo info)
        {
            info = null;
            if (string.IsNullOrEmpty(prefabId)) return false;
            return Phases.TryGetValue(SpawnEntry.NormalizePrefabName(prefabId), out info);
        }

        internal static void PreparePrefabs(IList<GameObject> prefabs)
        {
            // Preparing prefabs drops any handoffs still pending.
            Pending.Clear();
            if (prefabs == null) return;
            int prepared = 0;
            for (int i = 0; i < prefabs.Count; i++)
            {
                GameObject prefab = prefabs[i];
                PhaseInfo info;
                if (prefab == null || !TryGetPhaseInfo(prefab.name, out info)) continue;
                if (prefab.GetComponent<FrozenKingPhaseRuntime>() == null)
                    prefab.AddComponent<FrozenKingPhaseRuntime>();
                if (string.Equals(info.PrefabId, "FrozenKing_p3", System.StringComparison.Ordinal))
                {
                    Character finalPhase = prefab.GetComponent<Character>();
                    // 30000 becomes 35000; a value already at 35000 is left silently, so running
                    // this twice changes nothing, and any other value only logs a warning.
                    if (finalPhase != null && Mathf.Approximately(finalPhase.m_health, 30000f))
                        finalPhase.m_health = 35000f;
                    else if (finalPhase != null && !Mathf.Approximately(finalPhase.m_health, 35000f))
                        Launch.LogWarning("BMM_FROZENKING_HP_REVIEW: final-phase source HP differs from verified 30000; no overwrite.");
                }
                prepared++;
            }
            Launch.LogDiagnostic("FrozenKing encounter prepared as one 3-phase boss; phase-prefabs=" + prepared + ".");
        }

        internal static void Capture(Character character, ZNetView nview)
        {
            // Only the ZDO owner records a handoff; other peers return here.
            if (character == null || nview == null || !nview.IsValid() || !nview.IsOwner()) return;
            string prefab = SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(character.gameObject));
            PhaseInfo info;
            if (!TryGetPhaseInfo(prefab, out info) || string.IsNullOrEmpty(info.NextPrefabId)) return;
            var zdo = nview.GetZDO(); if (zdo == null) return;
            CleanupExpired();
            var runtime = character.GetComponent<BossCombatRuntime>();
            // Level is kept at 1 or more; scaling players fall back to 0 without a combat runtime,
            // and TryApply skips that 0.
            Pending.Add(new Handoff
            {
                NextPrefabId = info.NextPrefabId,
                Position = character.transform.position,
                CreatedAt = Time.time,
                Level = Mathf.Max(1, character.GetLevel()),
                SourceIdentity = zdo.m_uid.ToString(),
                BossScalingPlayers = runtime != null ? runtime.GetScalingPlayerCount() : 0
            });
            Launch.LogDiagnostic("FrozenKing phase handoff captured: phase=" + info.PhaseIndex + " -> " + (info.PhaseIndex + 1) + " level=" + character.GetLevel() + " bossPlayers=" + (runtime != null ? runtime.GetScalingPlayerCount() : 0) + ".");
        }

        internal static bool TryApply(Character character, ZNetView nview)
        {
            // Returns false for non-owners, phase 1, or no unique match, which leaves the runtime
            // polling; returns true once applied or when a parent is already recorded.
            if (character == null || nview == null || !nview.IsValid() || !nview.IsOwner()) return false;
            string prefab = SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(character.gameObject));
            PhaseInfo info;
            if (!TryGetPhaseInfo(prefab, out info) || info.PhaseIndex <= 1) return false;
            CleanupExpired();
            int handoffIndex = -1;
            int candidates = 0;
            for (int i = 0; i < Pending.Count; i++)
            {
                Handoff h = Pending[i];
                if (h == null || !string.Equals(h.NextPrefabId, prefab, System.StringComparison.OrdinalIgnoreCase)) continue;
                // Squared distances avoid a square root: the limit is 30 × 30 = 900, so a handoff
                // captured 25 units away (625) counts.
                if ((h.Position - character.transform.position).sqrMagnitude <= HandoffRadius * HandoffRadius)
                {
                    candidates++;
                    handoffIndex = i;
                }
            }
            // With no candidate the runtime simply retries later; more than one candidate is
            // refused, because the level and scaling would come from an arbitrary predecessor.
            if (candidates != 1)
            {
                if (candidates > 1) Launch.LogWarning("FrozenKing handoff ambiguous: " + candidates + " possible predecessor encounters for '" + prefab + "'. No data transferred.");
                return false;
            }
            var captured = Pending[handoffIndex];
            int matchingSuccessors = 0;
            var characters = Character.GetAllCharacters();
            // Counts living successor-prefab characters near the captured position; this character
            // is normally one of them, so exactly one means no other copy could claim the same
            // handoff.
            for (int i = 0; i < characters.Count; i++)
            {
                Character other = characters[i];
                if (other == null || other.IsDead() || !string.Equals(SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(other.gameObject)), prefab, System.StringComparison.OrdinalIgnoreCase))
                    continue;
                if ((other.transform.position - captured.Position).sqrMagnitude <= HandoffRadius * HandoffRadius)
                    matchingSuccessors++;
                if (matchingSuccessors > 1)
                {
                    Launch.LogWarning("FrozenKing handoff ambiguous: multiple nearby successor instances for '" + prefab + "'. No data transferred.");
                    return false;
                }
            }
            if (matchingSuccessors != 1) return false;
            var zdo = nview.GetZDO(); if (zdo == null) return false;
            // An already-parented ZDO reports success without consuming the pending entry, which
            // is left to expire.
            if (!string.IsNullOrEmpty(zdo.GetString(ParentEncounterKey, string.Empty))) return true; // ownership not repeated
            // The parent uid is written before the entry is removed, so later calls on this
            // character stop at the check above.
            zdo.Set(ParentEncounterKey, captured.SourceIdentity);
            Pending.RemoveAt(handoffIndex);

            // Inherit the parent encounter level. Do NOT apply the generic
            // boss base-HP multiplier: each transform's prefab HP is authored
            // as a deliberate phase-specific value and must stay authoritative.
            character.SetLevel(Mathf.Max(1, captured.Level));
            // Scaling players are inherited only when the captured count is positive.
            var runtime = character.GetComponent<BossCombatRuntime>();
            if (runtime != null && captured.BossScalingPlayers > 0)
                runtime.SetInheritedScalingPlayerCount(captured.BossScalingPlayers);
            // Phase keys are written only when boss phases are enabled; the permanent enrage flag
            // also requires the final phase and the enrage setting.
            if (MonsterMayhemConfig.EnableBossPhases != null && MonsterMayhemConfig.EnableBossPhases.Value)
            {
                zdo.Set("BMM_BossPhase", info.PhaseIndex);
                if (info.FinalPhase && MonsterMayhemConfig.EnableBossEnrage != null && MonsterMayhemConfig.EnableBossEnrage.Value)
                    zdo.Set("BMM_BossEnragePermanent", true);
            }
            Launch.LogDiagnostic("FrozenKing phase handoff applied: phase=" + info.PhaseIndex + "/" + info.PhaseCount + " level=" + captured.Level + " bossPlayers=" + captured.BossScalingPlayers + ". Phase-specific prefab stats remain authoritative.");
            return true;
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not skip entries; for example, a handoff created at
        /// t=100 is removed by any call after t=120.
        /// </summary>
        private static void CleanupExpired()
        {
            float now = Time.time;
            for (int i = Pending.Count - 1; i >= 0; i--)
            {
                if (Pending[i] == null || now - Pending[i].CreatedAt > HandoffLifetime)
                {
                    Handoff expired = Pending[i];
                    if (expired != null && MonsterMayhemConfig.DiagnosticsEnabled != null && MonsterMayhemConfig.DiagnosticsEnabled.Value)
                        Launch.LogWarning("BMM_FROZENKING_HANDOFF_EXPIRED: source=" + expired.SourceIdentity + " successor=" + expired.NextPrefabId + "; successor was not matched within handoff lifetime. Check owner transfer/network spawn.");
                    Pending.RemoveAt(i);
                }
            }
        }

        internal sealed class PhaseInfo
        {
            internal string PrefabId;
            internal int PhaseIndex;
            internal int PhaseCount;
            internal string PreviousPrefabId;
            internal string NextPrefabId;
            internal bool FinalPhase;
        }

        private sealed class Handoff
        {
            internal string NextPrefabId;
            internal Vector3 Position;
            internal float CreatedAt;
            internal int Level;
            internal string SourceIdentity;
            internal int BossScalingPlayers;
        }
    }

    /// <summary>Small component that finishes a phase handoff after network/ZDO state settles.</summary>
    internal sealed class FrozenKingPhaseRuntime : MonoBehaviour
    {
        /// <summary>
        /// Longer than the 20-second handoff lifetime, so a successor keeps polling until the
        /// pending entry could no longer exist.
        /// </summary>
        private const float HandoffApplyTimeout = 25f;
        private Character _character;
        private ZNetView _nview;
        /// <summary>
        /// Lets OnDestroy unsubscribe only when Awake actually subscribed.
        /// </summary>
        private bool _deathHooked;
        private bool _handoffApplied;
        private float _nextApplyAttempt;
        private float _handoffDeadline;
        /// <summary>
        /// Also true after a timeout or for a phase with no predecessor, so it means polling has
        /// stopped, not that data was transferred.
        /// </summary>
        internal bool TransferResolved { get { return _handoffApplied; } }

        private void Awake()
        {
            _character = GetComponent<Character>();
            _nview = GetComponent<ZNetView>();
            if (_character != null)
            {
                // The death handler stays subscribed after Update is disabled, so a successor that
                // gave up polling can still capture its own handoff when it dies.
                _character.m_onDeath += OnDeath;
                _deathHooked = true;
            }
            _nextApplyAttempt = Time.time + 0.1f;
            _handoffDeadline = Time.time + HandoffApplyTimeout;
            if (_nview != null && _nview.IsValid())
            {
                var zdo = _nview.GetZDO();
                // A ZDO that already carries a parent uid is treated as resolved, so TryApply is
                // not attempted again.
                if (zdo != null && !string.IsNullOrEmpty(zdo.GetString(FrozenKingEncounterService.ParentEncounterKey, string.Empty)))
                    _handoffApplied = true;
            }
        }

        private void Update()
        {
            if (_handoffApplied || Time.time < _nextApplyAttempt) return;
            // After the deadline, polling stops without any transfer; the warning is logged only
            // when diagnostics are enabled.
            if (Time.time >= _handoffDeadline)
            {
                if (MonsterMayhemConfig.DiagnosticsEnabled != null && MonsterMayhemConfig.DiagnosticsEnabled.Value)
                    Launch.LogWarning("BMM_FROZENKING_CHILD_UNMATCHED: " + SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(gameObject)) + "; no predecessor state before timeout (admin spawn or cross-owner handoff).");
                _handoffApplied = true;
                enabled = false;
                return;
            }
            _nextApplyAttempt = Time.time + 0.2f;
            FrozenKingEncounterService.PhaseInfo info;
            string prefab = _character != null ? SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(gameObject)) : string.Empty;
            // The first phase, or a character whose prefab cannot be resolved, has nothing to
            // inherit, so polling stops at once.
            if (!FrozenKingEncounterService.TryGetPhaseInfo(prefab, out info) || info.PhaseIndex <= 1)
            {
                _handoffApplied = true;
                enabled = false;
                return;
            }
            // Non-owners keep polling until the deadline, because ownership can change before
            // then.
            if (_nview == null || !_nview.IsValid() || !_nview.IsOwner()) return;
            if (FrozenKingEncounterService.TryApply(_character, _nview))
            {
                _handoffApplied = true;
                enabled = false;
            }
        }

        private void OnDeath()
        {
            // Capture itself ignores non-owned characters and the final phase.
            FrozenKingEncounterService.Capture(_character, _nview);
        }

        private void OnDestroy()
        {
            if (_deathHooked && _character != null) _character.m_onDeath -= OnDeath;
        }
    }
}
