/*
 * Stores each tamed creature's stance, the player who gave the command and an anchor position in
 * the creature's networked ZDO, and falls back to older "Pet" keys when the new stance key is
 * absent. Writes happen only on the instance that owns the ZNetView. A client that does not own
 * the creature sends an RPC that TamedStanceRpc receives on the owner, which checks the sender's
 * claimed player ID and distance before cycling. EnsureDefault migrates legacy data, or writes the
 * profile default, when the owner first sees a creature with no stance. Command players are
 * resolved through a player cache that is rebuilt at most every quarter second.
 */
using System.Collections.Generic;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class TamedStanceStateService
    {
        /// <summary>
        /// The same name is used to send the RPC in RequestCycle and to register it in
        /// TamedStanceRpc.Start, so both must stay identical.
        /// </summary>
        internal const string CommandRpcName = "BMM_TamedStanceCycle_v1";

        private const string StanceKey = "BMM_TamedStance";
        private const string CommandPlayerIdKey = "BMM_StancePlayerId";
        private const string HasAnchorKey = "BMM_StanceHasAnchor";
        private const string AnchorXKey = "BMM_StanceAnchorX";
        private const string AnchorYKey = "BMM_StanceAnchorY";
        private const string AnchorZKey = "BMM_StanceAnchorZ";
        private const string LegacyCommandKey = "BMM_PetCommand";
        private const string LegacyOwnerIdKey = "BMM_PetOwnerId";
        private const string LegacyHasHomeKey = "BMM_PetHasHome";
        private const string LegacyHomeXKey = "BMM_PetHomeX";
        private const string LegacyHomeYKey = "BMM_PetHomeY";
        private const string LegacyHomeZKey = "BMM_PetHomeZ";
        private const float PlayerCacheLifetime = 0.25f;
        /// <summary>
        /// This is a squared distance, so the interaction limit is 4 units.
        /// </summary>
        private const float MaximumInteractDistanceSqr = 16f;
        /// <summary>
        /// Stored values from 0 to this bound are cast to TamedStance, and anything else falls
        /// through to the legacy key.
        /// </summary>
        private const int MaximumStanceValue = 4;

        private static readonly Dictionary<long, Player> PlayerById = new();
        private static float _nextPlayerCacheRefresh;

        internal static void Reset()
        {
            PlayerById.Clear();
            _nextPlayerCacheRefresh = 0f;
        }

        internal static ZDO GetZdo(Tameable tameable)
        {
            var view = tameable != null ? tameable.GetComponent<ZNetView>() : null;
            return view != null && view.IsValid() ? view.GetZDO() : null;
        }

        internal static TamedStance GetStance(Tameable tameable, TamedStanceProfile profile)
        {
            // A null profile always gives Roam, and a creature with no ZDO gives the profile
            // default.
            if (profile == null) return TamedStance.Roam;
            var zdo = GetZdo(tameable);
            if (zdo == null) return profile.DefaultStance;

            int raw = zdo.GetInt(StanceKey, -1);
            if (raw >= 0 && raw <= MaximumStanceValue)
            {
                var stance = (TamedStance)raw;
                // A stored stance that the profile does not allow reads as the default, but the
                // stored value is not changed.
                return profile.Allows(stance) ? stance : profile.DefaultStance;
            }

            // Legacy commands map as 0 and 3 to Stay, 1 to Follow and 2 to Guard, and any other
            // non-negative value to Roam. For example, legacy 3 reads as Stay unless the profile
            // forbids Stay, in which case it reads as the default.
            int legacyRaw = zdo.GetInt(LegacyCommandKey, -1);
            if (legacyRaw >= 0)
            {
                TamedStance mapped = TamedStance.Roam;
                switch (legacyRaw)
                {
                    case 0:
                        mapped = TamedStance.Stay;
                        break;
                    case 1:
                        mapped = TamedStance.Follow;
                        break;
                    case 2:
                        mapped = TamedStance.Guard;
                        break;
                    case 3:
                        mapped = TamedStance.Stay;
                        break;
                }
                return profile.Allows(mapped) ? mapped : profile.DefaultStance;
            }

            return profile.DefaultStance;
        }

        internal static bool SetStance(Tameable tameable, TamedStanceProfile profile, TamedStance stance, Player commandPlayer)
        {
            // A null player is stored as command player 0.
            return SetStanceById(tameable, profile, stance, commandPlayer != null ? commandPlayer.GetPlayerID() : 0L);
        }

        internal static bool RequestCycle(Tameable tameable, Player player, TamedStanceProfile profile, out TamedStance selected, out bool pending)
        {
            // selected starts as the current stance, so callers still get it when the method
            // returns false, or when it returns true with pending set.
            selected = GetStance(tameable, profile);
            pending = false;
            if (tameable == null || player == null || player.IsDead() || profile == null
                || !TamedStanceRegistry.HasMultipleStances(profile)
                || !TamingInteractionService.HasReadyTameable(tameable)
                || !tameable.IsTamed())
            {
                return false;
            }

            var view = tameable.GetComponent<ZNetView>();
            if (view == null || !view.IsValid()
                || (player.transform.position - tameable.transform.position).sqrMagnitude > MaximumInteractDistanceSqr)
            {
                return false;
            }
            // The owner applies the change at once. Otherwise the request goes to the owner, and
            // pending tells the caller that selected is still the old stance.
            if (view.IsOwner())
            {
                var cycled = profile.Next(selected);
                if (!SetStance(tameable, profile, cycled, player)) return false;
                selected = cycled;
                return true;
            }

            if (tameable.GetComponent<TamedStanceRpc>() == null) return false;
            view.InvokeRPC(CommandRpcName, player.GetPlayerID());
            pending = true;
            return true;
        }

        internal static bool IsAuthenticatedNearby(long sender, long claimedPlayerId, Vector3 targetPosition)
        {
            // Claimed ID 0 is rejected. For the local sender the local player gives the ID and
            // position; for a remote sender they come from that peer's character ZDO. The claimed
            // ID must match and the sender must be within 4 units of the target.
            if (claimedPlayerId == 0L || ZNet.instance == null) return false;

            long senderPlayerId;
            Vector3 senderPosition;
            if (sender == ZNet.GetUID())
            {
                var local = Player.m_localPlayer;
                if (local == null) return false;
                senderPlayerId = local.GetPlayerID();
                senderPosition = local.transform.position;
            }
            else
            {
                var peer = ZNet.instance.GetPeer(sender);
                var peerZdo = peer != null && ZDOMan.instance != null ? ZDOMan.instance.GetZDO(peer.m_characterID) : null;
                if (peerZdo == null) return false;
                senderPlayerId = peerZdo.GetLong(ZDOVars.s_playerID, 0L);
                senderPosition = peerZdo.GetPosition();
            }

            return senderPlayerId == claimedPlayerId
                   && (senderPosition - targetPosition).sqrMagnitude
                   <= MaximumInteractDistanceSqr;
        }

        internal static bool CycleOwnerOnly(Tameable tameable, TamedStanceProfile profile, long playerId)
        {
            // This runs on the owner's side of the RPC, where OnCycleRequest has already checked
            // the sender's identity and distance.
            if (tameable == null || profile == null || !TamedStanceRegistry.HasMultipleStances(profile))
                return false;
            var view = tameable.GetComponent<ZNetView>();
            if (view == null || !view.IsValid() || !view.IsOwner()) return false;
            var cycled = profile.Next(GetStance(tameable, profile));
            return SetStanceById(tameable, profile, cycled, playerId);
        }

        private static bool SetStanceById(Tameable tameable, TamedStanceProfile profile, TamedStance stance, long playerId)
        {
            // This is the single write path for a stance: it rejects stances the profile forbids
            // and any caller that does not own the view.
            if (tameable == null || profile == null || !profile.Allows(stance)) return false;
            var view = tameable.GetComponent<ZNetView>();
            if (view == null || !view.IsValid() || !view.IsOwner()) return false;

            var zdo = view.GetZDO();
            if (zdo == null) return false;

            zdo.Set(StanceKey, (int)stance);
            // A command player is kept only for Follow, Protect and Guard, and every other stance
            // clears it to 0.
            zdo.Set(CommandPlayerIdKey, stance == TamedStance.Follow
                                       || stance == TamedStance.Protect
                                       || stance == TamedStance.Guard
                ? playerId
                : 0L);
            // Stay and Guard re-anchor at the current position every time they are set. Roam
            // clears the flag but leaves the old coordinates, and other stances leave the anchor
            // untouched.
            if (stance == TamedStance.Stay || stance == TamedStance.Guard)
                SetAnchorOwnerOnly(tameable, tameable.transform.position);
            else if (stance == TamedStance.Roam)
                zdo.Set(HasAnchorKey, false);
            return true;
        }

        internal static TamedStance Cycle(Tameable tameable, Player player, TamedStanceProfile profile)
        {
            // If the write fails, for example on a non-owner, the current stance is returned
            // unchanged.
            var current = GetStance(tameable, profile);
            var next = profile != null ? profile.Next(current) : TamedStance.Roam;
            if (profile != null && SetStance(tameable, profile, next, player)) return next;
            return current;
        }

        internal static void EnsureDefault(Tameable tameable, TamedStanceProfile profile)
        {
            if (tameable == null || profile == null) return;
            var view = tameable.GetComponent<ZNetView>();
            if (view == null || !view.IsValid() || !view.IsOwner()) return;
            var zdo = view.GetZDO();
            // This only proceeds when the stance key reads as negative, so any stored non-negative
            // value, even one out of range, skips it.
            if (zdo == null || zdo.GetInt(StanceKey, -1) >= 0) return;

            if (zdo.GetInt(LegacyCommandKey, -1) >= 0)
            {
                // With the stance key absent, GetStance reads the legacy command here. The legacy
                // owner ID becomes the command player, and a flagged legacy home then replaces the
                // anchor that SetStanceById just placed at the current position, with any missing
                // coordinate taken from that position.
                var migrated = GetStance(tameable, profile);
                SetStanceById(tameable, profile, migrated, zdo.GetLong(LegacyOwnerIdKey, 0L));
                if ((migrated == TamedStance.Stay || migrated == TamedStance.Guard)
                    && zdo.GetBool(LegacyHasHomeKey, false))
                {
                    var legacyHome = new Vector3(
                        zdo.GetFloat(LegacyHomeXKey, tameable.transform.position.x),
                        zdo.GetFloat(LegacyHomeYKey, tameable.transform.position.y),
                        zdo.GetFloat(LegacyHomeZKey, tameable.transform.position.z));
                    SetAnchorOwnerOnly(tameable, legacyHome);
                }
            }
            else
            {
                // Without legacy data the default is written with no command player.
                SetStance(tameable, profile, profile.DefaultStance, null);
            }
        }

        internal static bool HasMovementPriority(Tameable tameable, TamedStanceProfile profile)
        {
            // A null EnableTaming setting counts as enabled. Only Follow and Protect give movement
            // priority.
            if (!TamingInteractionService.HasReadyTameable(tameable) || profile == null || !tameable.IsTamed()
                || MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value)
            {
                return false;
            }

            var stance = GetStance(tameable, profile);
            return stance == TamedStance.Follow || stance == TamedStance.Protect;
        }

        internal static long GetCommandPlayerId(Tameable tameable)
        {
            var zdo = GetZdo(tameable);
            if (zdo == null) return 0L;
            // long.MinValue marks an absent key, so an absent key falls back to the legacy owner
            // ID while an explicitly stored 0 stays 0.
            long id = zdo.GetLong(CommandPlayerIdKey, long.MinValue);
            return id == long.MinValue ? zdo.GetLong(LegacyOwnerIdKey, 0L) : id;
        }

        internal static Player GetCommandPlayer(Tameable tameable)
        {
            return FindPlayerById(GetCommandPlayerId(tameable));
        }

        internal static bool TryGetAnchor(Tameable tameable, out Vector3 anchor)
        {
            anchor = Vector3.zero;
            var zdo = GetZdo(tameable);
            // Coordinates are read only when the flag is set, so a Roam creature reports no anchor
            // even though its old coordinates remain.
            if (zdo == null || !zdo.GetBool(HasAnchorKey, false))
                return false;
            anchor = new Vector3(
                zdo.GetFloat(AnchorXKey, 0f),
                zdo.GetFloat(AnchorYKey, 0f),
                zdo.GetFloat(AnchorZKey, 0f));
            return true;
        }

        internal static void EnsureAnchor(Tameable tameable)
        {
            // An existing anchor is kept. On a non-owner SetAnchorOwnerOnly writes nothing, so the
            // anchor can stay missing.
            if (!TryGetAnchor(tameable, out _))
                SetAnchorOwnerOnly(tameable, tameable.transform.position);
        }

        private static void SetAnchorOwnerOnly(Tameable tameable, Vector3 anchor)
        {
            var view = tameable != null ? tameable.GetComponent<ZNetView>() : null;
            if (view == null || !view.IsValid() || !view.IsOwner()) return;
            var zdo = view.GetZDO();
            if (zdo == null) return;
            zdo.Set(HasAnchorKey, true);
            zdo.Set(AnchorXKey, anchor.x);
            zdo.Set(AnchorYKey, anchor.y);
            zdo.Set(AnchorZKey, anchor.z);
        }

        private static Player FindPlayerById(long playerId)
        {
            if (playerId == 0L) return null;
            RefreshPlayerCacheIfNeeded();
            // Players that left since the last refresh can still be returned until the next
            // rebuild.
            return PlayerById.TryGetValue(playerId, out var player) && player != null
                ? player
                : null;
        }

        /// <summary>
        /// The whole map is rebuilt at most every 0.25 seconds: a call at 10.0 rebuilds it and
        /// calls before 10.25 reuse it. Players with ID 0 are skipped, and when two players share
        /// an ID the later one in the list wins.
        /// </summary>
        private static void RefreshPlayerCacheIfNeeded()
        {
            float now = Time.time;
            if (now < _nextPlayerCacheRefresh) return;
            _nextPlayerCacheRefresh = now + PlayerCacheLifetime;
            PlayerById.Clear();

            var players = Player.GetAllPlayers();
            if (players == null) return;
            for (int i = 0; i < players.Count; i++)
            {
                var player = players[i];
                if (player == null) continue;
                long id = player.GetPlayerID();
                if (id != 0L)
                    PlayerById[id] = player;
            }
        }
    }

    /// <summary>
    /// Receives stance-cycle RPCs on the creature that owns them. Awake caches the components, and
    /// Start registers the handler only if the view is valid at that moment.
    /// </summary>
    internal sealed class TamedStanceRpc : MonoBehaviour
    {
        private ZNetView _view;
        private Tameable _tameable;
        private void Awake()
        {
            _view = GetComponent<ZNetView>();
            _tameable = GetComponent<Tameable>();
        }

        private void Start()
        {
            if (_view != null && _view.IsValid())
                _view.Register<long>(TamedStanceStateService.CommandRpcName, OnCycleRequest);
        }

        private void OnCycleRequest(long sender, long claimedPlayerId)
        {
            // Requests are dropped on non-owners, on creatures not managed for stances, or while
            // taming is disabled. The sender gets no reply; the new stance reaches clients only
            // through the ZDO.
            if (_view == null || !_view.IsValid() || !_view.IsOwner() || !TamingInteractionService.ShouldManageStance(_tameable)
                || MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value)
                return;
            if (!TamedStanceStateService.IsAuthenticatedNearby(sender, claimedPlayerId, transform.position)) return;
            var profile = TamedStanceRegistry.Resolve(_tameable);
            if (!TamedStanceRegistry.HasMultipleStances(profile)) return;
            TamedStanceStateService.CycleOwnerOnly(_tameable, profile, claimedPlayerId);
        }
    }
}
