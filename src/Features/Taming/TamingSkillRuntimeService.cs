/*
 * Tracks taming and breeding progress on a creature and credits it to the nearest player within
 * AttributionRadius. Around each taming tick, CaptureTick records the remaining tame time and the
 * nearby player, AdjustTamingDelta scales the elapsed time by that player's multiplier, and
 * CompleteTick turns the time consumed into a progress fraction. Events go through RPCs on the
 * creature's ZNetView to the responsible player's peer, or are reported directly when that player
 * is local. A remote player's multiplier is fetched by request and response and cached, and ZDO
 * keys stop completion and breeding from being reported twice.
 */
using System;
using System.Globalization;
using SolriTia.Compatibility;
using SolriTia.Integrations;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class TamingSkillRuntimeService
    {
        /// <summary>
        /// Every hook credits the closest player found within this distance of the creature.
        /// </summary>
        internal const float AttributionRadius = 20f;
        /// <summary>
        /// ZDO flag set once a finished tame has been credited, so later calls for the same
        /// creature skip it; a stable hash gives every peer the same key.
        /// </summary>
        private static readonly int CompletionKey = "bmm_taming_completion_reported".GetStableHashCode();
        /// <summary>
        /// ZDO key holding the last pregnancy value already credited, compared in ReportPregnancy
        /// to avoid duplicate breeding reports.
        /// </summary>
        private static readonly int BreedingKey = "bmm_last_breeding_xp_ticks".GetStableHashCode();
        /// <summary>
        /// Sender and receiver must register and invoke these exact strings for the RPCs to match.
        /// </summary>
        private const string ProgressRpc = "BMM_TamingSkillEvent_v1";
        private const string FactorRequestRpc = "BMM_TamingFactorRequest_v1";
        private const string FactorResponseRpc = "BMM_TamingFactorResponse_v1";

        /// <summary>
        /// Per-creature component: the ZDO owner measures progress and sends events, and the
        /// responsible player's client receives and reports them.
        /// </summary>
        internal sealed class TamingSkillRuntime : MonoBehaviour
        {
            private Tameable _tameable;
            private ZNetView _nview;
            private bool _registered;
            private long _cachedPlayerId;
            /// <summary>
            /// Multiplier last received for _cachedPlayerId; the default of 1 means no change to
            /// the tick.
            /// </summary>
            private float _cachedMultiplier = 1f;
            private float _factorExpires;
            private float _nextFactorRequest;
            /// <summary>
            /// The pending fields describe the one outstanding factor request, and a response is
            /// accepted only if it matches all three.
            /// </summary>
            private long _pendingFactorPeer;
            private long _pendingFactorPlayerId;
            private float _pendingFactorDeadline;

            private void Awake()
            {
                _tameable = GetComponent<Tameable>();
                _nview = GetComponent<ZNetView>();
                // The view may not be valid yet in Awake, so registration is retried in Start and
                // on later calls until it succeeds.
                EnsureRegistered();
            }

            private void Start() { EnsureRegistered(); }

            internal void EnsureRegistered()
            {
                // The guard keeps the RPC handlers from being registered twice on the same view.
                if (_registered) return;
                if (_nview == null) _nview = GetComponent<ZNetView>();
                if (_nview == null || !_nview.IsValid()) return;
                _nview.Register<string>(ProgressRpc, ReceiveSkillEvent);
                _nview.Register<string>(FactorRequestRpc, ReceiveFactorRequest);
                _nview.Register<string>(FactorResponseRpc, ReceiveFactorResponse);
                _registered = true;
            }

            /// <summary>
            /// A local player's multiplier is read directly. For a remote player, an unexpired
            /// cached value is returned. Otherwise a request is sent at most every 2 seconds, and 1
            /// is returned until the reply arrives. For example, the first call returns 1 and sends
            /// a request; if the reply carries 1.5, calls within the next 5 seconds return 1.5.
            /// </summary>
            internal float GetMultiplier(Player responsible)
            {
                if (responsible == null || !ExtraSkillsTamingApi.IsEnabled()) return 1f;
                EnsureRegistered();
                long playerId = responsible.GetPlayerID();
                if (Player.m_localPlayer != null && Player.m_localPlayer.GetPlayerID() == playerId)
                    return ExtraSkillsTamingApi.GetTamingTimeMultiplier(Player.m_localPlayer);
                if (_cachedPlayerId == playerId && Time.unscaledTime < _factorExpires) return _cachedMultiplier;
                if (_nview != null && _nview.IsValid() && Time.unscaledTime >= _nextFactorRequest)
                {
                    // The throttle is set before the peer check, so a player with no peer id is
                    // also not retried for 2 seconds.
                    _nextFactorRequest = Time.unscaledTime + 2f;
                    long peer = GetPeerId(responsible);
                    if (peer != 0L)
                    {
                        _pendingFactorPeer = peer;
                        _pendingFactorPlayerId = playerId;
                        // Each new request replaces the pending peer, player and deadline, so a
                        // late reply to an earlier request is rejected.
                        _pendingFactorDeadline = Time.unscaledTime + 2f;
                        _nview.InvokeRPC(peer, FactorRequestRpc, playerId.ToString(CultureInfo.InvariantCulture));
                    }
                }
                return 1f;
            }

            /// <summary>
            /// Payload is "kind|delta|playerId", where kind 0 is progress, 1 is completion and 2 is
            /// breeding. The "R" format keeps the float exact through text. Without a peer id, the
            /// event is reported only if the responsible player is the local one.
            /// </summary>
            internal void SendSkillEvent(Player responsible, int kind, float delta)
            {
                if (responsible == null || _nview == null || !_nview.IsValid()) return;
                EnsureRegistered();
                long playerId = responsible.GetPlayerID();
                long peer = GetPeerId(responsible);
                string payload = kind.ToString(CultureInfo.InvariantCulture) + "|" +
                                 delta.ToString("R", CultureInfo.InvariantCulture) + "|" +
                                 playerId.ToString(CultureInfo.InvariantCulture);
                if (peer != 0L) _nview.InvokeRPC(peer, ProgressRpc, payload);
                else if (Player.m_localPlayer != null && Player.m_localPlayer.GetPlayerID() == playerId)
                {
                    // Direct progress reports use the same rule as the receiver: a finite positive
                    // delta, clamped to at most 1.
                    if (kind == 0 && delta > 0f && !float.IsNaN(delta) && !float.IsInfinity(delta))
                        ExtraSkillsTamingApi.ReportProgress(Player.m_localPlayer, Mathf.Clamp01(delta));
                    else if (kind == 1) ExtraSkillsTamingApi.ReportCompletion(Player.m_localPlayer);
                    else if (kind == 2) ExtraSkillsTamingApi.ReportBreeding(Player.m_localPlayer);
                }
            }

            /// <summary>
            /// Uses the user id in the player's ZDOID as the RPC target; 0 means unknown, including
            /// when the lookup throws.
            /// </summary>
            private static long GetPeerId(Player player)
            {
                if (player == null) return 0L;
                try { return player.GetZDOID().UserID; } catch { return 0L; }
            }

            /// <summary>
            /// Accepted only from the creature's current owner and only for the local player's id.
            /// Kind must be 0 to 2, progress must be in (0, 1], and other kinds must carry exactly
            /// 0. For example, "0|0.25|123" reports 0.25 progress when the local id is 123, while
            /// "1|0.5|123" is dropped.
            /// </summary>
            private void ReceiveSkillEvent(long sender, string payload)
            {
                if (!IsSenderCurrentOwner(sender)) return;
                Player player = Player.m_localPlayer;
                if (player == null || string.IsNullOrEmpty(payload)) return;
                string[] parts = payload.Split('|');
                if (parts.Length != 3) return;
                if (int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int kind) &&
                    float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float delta) &&
                    long.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out long playerId) &&
                    player.GetPlayerID() == playerId && kind >= 0 && kind <= 2 && !float.IsNaN(delta) && !float.IsInfinity(delta) &&
                    (kind != 0 || (delta > 0f && delta <= 1f)) && (kind == 0 || delta == 0f))
                {
                    if (kind == 0) ExtraSkillsTamingApi.ReportProgress(player, delta);
                    else if (kind == 1) ExtraSkillsTamingApi.ReportCompletion(player);
                    else if (kind == 2) ExtraSkillsTamingApi.ReportBreeding(player);
                }
            }

            /// <summary>
            /// Answers only the current owner, and only for the local player's id, with
            /// "playerId|multiplier" sent back to the requester.
            /// </summary>
            private void ReceiveFactorRequest(long sender, string payload)
            {
                if (!IsSenderCurrentOwner(sender)) return;
                Player player = Player.m_localPlayer;
                if (player == null || _nview == null || !_nview.IsValid()) return;
                if (!long.TryParse(payload, NumberStyles.Integer, CultureInfo.InvariantCulture, out long playerId) || player.GetPlayerID() != playerId) return;
                float multiplier = ExtraSkillsTamingApi.GetTamingTimeMultiplier(player);
                string response = playerId.ToString(CultureInfo.InvariantCulture) + "|" + multiplier.ToString("R", CultureInfo.InvariantCulture);
                _nview.InvokeRPC(sender, FactorResponseRpc, response);
            }

            /// <summary>
            /// Compares the RPC sender with the owner id stored on the creature's ZDO; an invalid
            /// view never matches.
            /// </summary>
            private bool IsSenderCurrentOwner(long sender)
            {
                if (_nview == null || !_nview.IsValid()) return false;
                ZDO zdo = _nview.GetZDO();
                return zdo != null && zdo.GetOwner() == sender;
            }

            /// <summary>
            /// Only the owner takes a reply, and only from the pending peer before the deadline and
            /// for the pending player. Clearing the pending peer makes a duplicate reply fail the
            /// check.
            /// </summary>
            private void ReceiveFactorResponse(long sender, string payload)
            {
                if (_nview == null || !_nview.IsValid() || !_nview.IsOwner() || string.IsNullOrEmpty(payload) ||
                    _pendingFactorPeer == 0L || sender != _pendingFactorPeer || Time.unscaledTime > _pendingFactorDeadline) return;
                string[] parts = payload.Split('|');
                if (parts.Length != 2) return;
                if (long.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out long playerId) &&
                    float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value) &&
                    playerId == _pendingFactorPlayerId && !float.IsNaN(value) && !float.IsInfinity(value))
                {
                    _pendingFactorPeer = 0L;
                    _pendingFactorPlayerId = 0L;
                    _cachedPlayerId = playerId;
                    // The cache is clamped to [0.1, 4], the same bounds AdjustTamingDelta applies,
                    // and lasts 5 seconds.
                    _cachedMultiplier = Mathf.Clamp(value, 0.1f, 4f);
                    _factorExpires = Time.unscaledTime + 5f;
                }
            }
        }

        /// <summary>
        /// Carries values from CaptureTick to CompleteTick; when Valid is false, CompleteTick does
        /// nothing.
        /// </summary>
        internal struct TickState
        {
            internal bool Valid;
            internal float BeforeRemaining;
            internal Player Responsible;
        }

        internal static void Reset() { ExtraSkillsTamingApi.Reset(); }

        /// <summary>
        /// Attaches the component if it is missing; the later hooks skip a creature without it.
        /// </summary>
        internal static void EnsureRuntime(Tameable tameable)
        {
            if (tameable == null || OdinHorseCompatibility.OwnsCreature(tameable)) return;
            TamingSkillRuntime runtime = tameable.GetComponent<TamingSkillRuntime>();
            if (runtime == null) runtime = tameable.gameObject.AddComponent<TamingSkillRuntime>();
            runtime.EnsureRegistered();
        }

        /// <summary>
        /// Snapshots only on the owner of a ready, untamed creature. The remaining time falls back
        /// to m_tamingTime when the ZDO has no value.
        /// </summary>
        internal static TickState CaptureTick(Tameable tameable)
        {
            TickState state = new TickState();
            if (!TamingInteractionService.HasReadyTameable(tameable) || OdinHorseCompatibility.OwnsCreature(tameable) || tameable.IsTamed()) return state;
            ZNetView nview = tameable.GetComponent<ZNetView>();
            if (nview == null || !nview.IsValid() || !nview.IsOwner()) return state;
            ZDO zdo = nview.GetZDO();
            if (zdo == null) return state;
            state.BeforeRemaining = zdo.GetFloat(ZDOVars.s_tameTimeLeft, tameable.m_tamingTime);
            state.Responsible = Player.GetClosestPlayer(tameable.transform.position, AttributionRadius);
            state.Valid = true;
            return state;
        }

        /// <summary>
        /// Divides the tick's elapsed time by the clamped multiplier. For example, deltaTime 1
        /// becomes 0.5 with a multiplier of 2 and 10 with 0.1. Non-positive deltas, non-owners and
        /// creatures with no player nearby are left unchanged.
        /// </summary>
        internal static void AdjustTamingDelta(Tameable tameable, ref float deltaTime)
        {
            if (!TamingInteractionService.HasReadyTameable(tameable) || OdinHorseCompatibility.OwnsCreature(tameable) || deltaTime <= 0f || tameable.IsTamed()) return;
            ZNetView nview = tameable.GetComponent<ZNetView>();
            if (nview == null || !nview.IsValid() || !nview.IsOwner()) return;
            Player player = Player.GetClosestPlayer(tameable.transform.position, AttributionRadius);
            if (player == null) return;
            TamingSkillRuntime runtime = tameable.GetComponent<TamingSkillRuntime>();
            if (runtime == null) return;
            float multiplier = runtime.GetMultiplier(player);
            if (float.IsNaN(multiplier) || float.IsInfinity(multiplier)) return;
            deltaTime = deltaTime / Mathf.Clamp(multiplier, 0.1f, 4f);
        }

        internal static void RestoreTick(Tameable tameable, in TickState state)
        {
        }

        /// <summary>
        /// The drop in remaining time is measured against max(1, m_tamingTime). For example, before
        /// 600 and after 597 with a taming time of 1800 sends a delta of 3/1800, about 0.00167, as
        /// kind 0. A drop of 0.0001 or less, or a rise, sends nothing.
        /// </summary>
        internal static void CompleteTick(Tameable tameable, in TickState state)
        {
            if (tameable == null || !state.Valid) return;
            RestoreTick(tameable, state);
            ZNetView nview = tameable.GetComponent<ZNetView>();
            if (nview == null || !nview.IsValid() || !nview.IsOwner()) return;
            ZDO zdo = nview.GetZDO();
            if (zdo == null) return;
            float after = zdo.GetFloat(ZDOVars.s_tameTimeLeft, tameable.m_tamingTime);
            float delta = state.BeforeRemaining - after;
            if (delta <= 0.0001f || state.Responsible == null) return;
            // The floor of 1 keeps a zero or tiny taming time from producing a huge or infinite
            // fraction.
            float max = Mathf.Max(1f, tameable.m_tamingTime);
            TamingSkillRuntime runtime = tameable.GetComponent<TamingSkillRuntime>();
            if (runtime != null) runtime.SendSkillEvent(state.Responsible, 0, delta / max);
        }

        /// <summary>
        /// Fires only on the transition from untamed to tamed, so wasTamed must be captured before
        /// the tame state changes.
        /// </summary>
        internal static void ReportCompletion(Tameable tameable, bool wasTamed)
        {
            if (!TamingInteractionService.HasReadyTameable(tameable) || OdinHorseCompatibility.OwnsCreature(tameable) || wasTamed || !tameable.IsTamed()) return;
            ZNetView nview = tameable.GetComponent<ZNetView>();
            if (nview == null || !nview.IsValid() || !nview.IsOwner()) return;
            ZDO zdo = nview.GetZDO();
            if (zdo == null || zdo.GetBool(CompletionKey, false)) return;
            Player player = Player.GetClosestPlayer(tameable.transform.position, AttributionRadius);
            if (player == null) return;
            TamingSkillRuntime runtime = tameable.GetComponent<TamingSkillRuntime>();
            if (runtime == null) return;
            // The flag is written only once a player and runtime exist, so a call with nobody
            // nearby leaves it clear and a later call can still credit the tame.
            zdo.Set(CompletionKey, true);
            runtime.SendSkillEvent(player, 1, 0f);
        }

        /// <summary>
        /// Returns the creature's pregnancy value, or 0 when there is no valid ZDO, to pass as
        /// beforeTicks to ReportPregnancy.
        /// </summary>
        internal static long CapturePregnancy(Procreation procreation)
        {
            if (procreation == null || OdinHorseCompatibility.OwnsCreature(procreation.gameObject)) return 0L;
            ZNetView nview = procreation.GetComponent<ZNetView>();
            ZDO zdo = nview != null && nview.IsValid() ? nview.GetZDO() : null;
            return zdo != null ? zdo.GetLong(ZDOVars.s_pregnant, 0L) : 0L;
        }

        internal static void ReportPregnancy(Procreation procreation, long beforeTicks)
        {
            if (procreation == null || OdinHorseCompatibility.OwnsCreature(procreation.gameObject)) return;
            ZNetView nview = procreation.GetComponent<ZNetView>();
            if (nview == null || !nview.IsValid() || !nview.IsOwner()) return;
            ZDO zdo = nview.GetZDO();
            if (zdo == null) return;
            long after = zdo.GetLong(ZDOVars.s_pregnant, 0L);
            // Credits only a new positive pregnancy value that also differs from the last one
            // stored. For example, a value going from 0 to T is reported and T is saved; a later
            // call that still sees T is skipped.
            if (after <= 0L || after == beforeTicks || zdo.GetLong(BreedingKey, 0L) == after) return;
            Tameable tameable = procreation.GetComponent<Tameable>();
            Character character = procreation.GetComponent<Character>();
            // Breeding counts only for a ready, tamed character that also has a Tameable holding
            // the runtime.
            if (tameable == null || !TamingInteractionService.HasReadyCharacter(character) || !character.IsTamed()) return;
            Player player = Player.GetClosestPlayer(procreation.transform.position, AttributionRadius);
            if (player == null) return;
            TamingSkillRuntime runtime = tameable.GetComponent<TamingSkillRuntime>();
            if (runtime == null) return;
            zdo.Set(BreedingKey, after);
            runtime.SendSkillEvent(player, 2, 0f);
        }
    }
}
