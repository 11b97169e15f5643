/*
 * Builds a hammer-buildable, always-tamed creature prefab "Kvastur_bal" by cloning
 * "BogWitchKvastur" and registering it in ZNetScene. RegisterScenePrefab creates or reuses the
 * prefab. FinalizeScene and OnObjectDBReady re-apply its creature and Piece settings and add it to
 * the Hammer's PieceTable once ObjectDB can supply that table. The build cost is one charm item
 * when that item resolves, and one Wood otherwise. Static fields cache the prefab and let each
 * warning log only once until Reset. KvasturRuntimeBehaviour, added to the prefab, keeps spawned
 * copies tamed, serves a removal RPC and tracks a timed retaliation target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    internal static class KvasturBuildableService
    {
        internal const string SourcePrefabName = "BogWitchKvastur";
        internal const string PrefabName = "Kvastur_bal";
        internal const string CharmPrefabName = "KvasturCharm_bal";
        internal const string FallbackResourcePrefabName = "Wood";

        /// <summary>
        /// Holds the last prefab found or created. FinalizeScene and OnObjectDBReady fall back to
        /// it when the scene lookup gives nothing.
        /// </summary>
        private static GameObject _runtimePrefab;
        /// <summary>
        /// Each of these flags makes its message log once, until Reset clears it.
        /// </summary>
        private static bool _missingSourceWarned;
        private static bool _missingCharmWarned;
        private static bool _missingBuildTemplateWarned;
        private static bool _hammerUnavailableWarned;

        /// <summary>
        /// Clears the cached prefab and every warning flag, so a later scene can register again and
        /// warn again.
        /// </summary>
        internal static void Reset()
        {
            _runtimePrefab = null;
            _missingSourceWarned = false;
            _missingCharmWarned = false;
            _missingBuildTemplateWarned = false;
            _hammerUnavailableWarned = false;
        }

        internal static bool Enabled
        {
            get
            {
                // A missing config entry counts as enabled.
                return Config.MonsterMayhemConfig.EnableBuildableKvastur == null || Config.MonsterMayhemConfig.EnableBuildableKvastur.Value;
            }
        }

        internal static void RegisterScenePrefab(ZNetScene scene)
        {
            if (scene == null || scene.m_prefabs == null) return;
            GameObject existing = PrefabTools.FindPrefab(scene, PrefabName);
            // A prefab already registered under this name is reused and reconfigured instead of
            // being cloned again, so repeated calls stay idempotent.
            if (existing != null)
            {
                _runtimePrefab = existing;
                ConfigureCreature(existing);
                ConfigurePieceMetadata(scene, existing);
                return;
            }

            GameObject source = PrefabTools.FindPrefab(scene, SourcePrefabName);
            if (source == null)
            {
                if (!_missingSourceWarned)
                {
                    _missingSourceWarned = true;
                    Launch.LogWarning("Buildable Kvastur skipped: vanilla source prefab 'BogWitchKvastur' was not found.");
                }
                return;
            }

            // The clone is refused when the source carries WearNTear, for the reason given in the
            // warning.
            if (source.GetComponent<WearNTear>() != null)
            {
                Launch.LogWarning("Buildable Kvastur skipped: the vanilla creature prefab has WearNTear, which conflicts with Character RPC_Damage.");
                return;
            }

            GameObject clone = MonsterCloneService.ClonePrefab(source, PrefabName);
            if (clone == null)
            {
                Launch.LogWarning("Buildable Kvastur skipped: failed to clone source prefab 'BogWitchKvastur'.");
                return;
            }

            ConfigureCreature(clone);
            ConfigurePieceMetadata(scene, clone);
            // When AddPrefabOnce reports failure, a prefab of the same name found in the scene
            // wins and the new clone is destroyed. If none is found, the clone is destroyed and
            // registration is abandoned.
            if (!PrefabTools.AddPrefabOnce(scene, clone))
            {
                GameObject winner = PrefabTools.FindPrefab(scene, PrefabName);
                if (winner != null)
                {
                    UnityEngine.Object.Destroy(clone);
                    _runtimePrefab = winner;
                    ConfigureCreature(winner);
                    ConfigurePieceMetadata(scene, winner);
                }
                else
                {
                    UnityEngine.Object.Destroy(clone);
                    Launch.LogWarning("Buildable Kvastur skipped: prefab registration failed for 'Kvastur_bal'.");
                }
                return;
            }
            _runtimePrefab = clone;
            Launch.LogDiagnostic(
                "Registered buildable creature prefab: Kvastur_bal (source=BogWitchKvastur).");
        }

        internal static void FinalizeScene(ZNetScene scene)
        {
            if (scene == null) return;
            // The scene's registered prefab takes priority over the cached one.
            GameObject kvastur = PrefabTools.FindPrefab(scene, PrefabName) ?? _runtimePrefab;
            if (kvastur == null) return;
            _runtimePrefab = kvastur;
            ConfigureCreature(kvastur);
            ConfigurePieceMetadata(scene, kvastur);
            // Creature and Piece settings are applied whether or not the feature is enabled, and
            // only the Hammer registration is gated.
            if (Enabled) TryRegisterHammerPiece(scene, kvastur);
        }

        internal static void OnObjectDBReady()
        {
            if (!Enabled) return;
            ZNetScene scene = ZNetScene.instance;
            // Without a scene, the cached prefab is used. ConfigurePieceMetadata and
            // ResolveBuildResource then fall back to the runtime registry and ObjectDB lookups.
            GameObject kvastur = scene != null ? PrefabTools.FindPrefab(scene, PrefabName) : _runtimePrefab;
            if (kvastur == null) return;

            ConfigurePieceMetadata(scene, kvastur);
            TryRegisterHammerPiece(scene, kvastur);
        }

        internal static bool IsKvastur(GameObject gameObject)
        {
            if (gameObject == null) return false;
            string name = gameObject.name;
            // The ordinal prefix test cheaply rejects most objects before the exact prefab-name
            // comparison.
            if (string.IsNullOrEmpty(name) || !name.StartsWith(PrefabName, StringComparison.Ordinal)) return false;
            return string.Equals(Utils.GetPrefabName(gameObject), PrefabName, StringComparison.Ordinal);
        }

        internal static bool IsKvastur(Tameable tameable)
        {
            return tameable != null && IsKvastur(tameable.gameObject);
        }

        internal static void EnsureRuntimeState(GameObject gameObject)
        {
            if (!IsKvastur(gameObject)) return;
            Character character = gameObject.GetComponent<Character>();
            ZNetView nview = gameObject.GetComponent<ZNetView>();
            if (character != null && nview != null && nview.IsValid() && nview.IsOwner() && !character.IsTamed())
            {
                // MonsterAI only preserves a BaseAI tameable if Character.IsTamed is
                // already true. Setting it on valid non-owner copies would be a fork.
                character.SetTamed(true);
            }

            Tameable tameable = gameObject.GetComponent<Tameable>();
            // Commanding is switched off on every copy, owner or not, because this runs on each
            // Start and maintenance tick.
            if (tameable != null) tameable.m_commandable = false;
        }

        internal static float DamageMultiplier
        {
            get
            {
                float configured = Config.MonsterMayhemConfig.KvasturDamageMultiplier != null
                    ? Config.MonsterMayhemConfig.KvasturDamageMultiplier.Value
                    : 0.15f;
                // Clamped to 0–1, so a configured 1.5 becomes 1. A missing entry gives 0.15.
                return Mathf.Clamp01(configured);
            }
        }

        internal static float RetaliationSeconds
        {
            get
            {
                float configured = Config.MonsterMayhemConfig.KvasturRetaliationSeconds != null
                    ? Config.MonsterMayhemConfig.KvasturRetaliationSeconds.Value
                    : 8f;
                // Negative values become 0, and NotifyAttacked treats 0 as "no retaliation".
                return Mathf.Max(0f, configured);
            }
        }

        private static void ConfigureCreature(GameObject clone)
        {
            if (clone == null) return;
            Character character = clone.GetComponent<Character>();
            MonsterAI ai = clone.GetComponent<MonsterAI>();
            // All three components are needed by the settings below, so a prefab lacking any one
            // is left untouched apart from the warning.
            if (character == null || ai == null || clone.GetComponent<ZNetView>() == null)
            {
                Launch.LogWarning("Buildable Kvastur prefab is incomplete: Character, MonsterAI and ZNetView are required.");
                return;
            }

            character.m_name = "Kvastur";
            float configuredHealth = Config.MonsterMayhemConfig.KvasturHealth != null
                ? Config.MonsterMayhemConfig.KvasturHealth.Value
                : 100f;
            // Health is at least 1, so a configured 0 gives 1.
            character.m_health = Mathf.Max(1f, configuredHealth);

            Tameable tameable = clone.GetComponent<Tameable>();
            if (tameable == null) tameable = clone.AddComponent<Tameable>();
            // Starting tamed, with zero taming time and a very long fed duration, keeps the
            // creature tame without feeding.
            tameable.m_startsTamed = true;
            tameable.m_commandable = false;
            tameable.m_tamingTime = 0f;
            tameable.m_fedDuration = 999999f;

            ai.m_tamable = tameable;
            ai.m_huntPlayer = false;
            ai.m_attackPlayerObjects = false;
            // An empty list means the creature eats nothing.
            ai.m_consumeItems = new List<ItemDrop>();
            // The roam range is floored at 0.5 m, with a default of 5 m.
            ai.m_randomMoveRange = Mathf.Max(0.5f, Config.MonsterMayhemConfig.KvasturRoamRange != null
                ? Config.MonsterMayhemConfig.KvasturRoamRange.Value
                : 5f);
            ai.m_randomMoveInterval = 4f;
            ai.m_viewRange = 1f;
            ai.m_hearRange = 1f;
            ai.m_alertRange = 1f;
            // The chase distance is the larger of roam range plus 1 and 6. So roam 5 gives 6, and
            // roam 10 gives 11.
            ai.m_maxChaseDistance = Mathf.Max(ai.m_randomMoveRange + 1f, 6f);

            Procreation procreation = clone.GetComponent<Procreation>();
            // These components are removed immediately on the prefab, so no copy spawned from it
            // breeds, grows up or drops loot.
            if (procreation != null) UnityEngine.Object.DestroyImmediate(procreation);
            Growup growup = clone.GetComponent<Growup>();
            if (growup != null) UnityEngine.Object.DestroyImmediate(growup);
            CharacterDrop drop = clone.GetComponent<CharacterDrop>();
            if (drop != null) UnityEngine.Object.DestroyImmediate(drop);

            // Each add is guarded, so repeated calls to ConfigureCreature do not stack duplicate
            // components.
            if (clone.GetComponent<KvasturRuntimeBehaviour>() == null)
                clone.AddComponent<KvasturRuntimeBehaviour>();
            if (clone.GetComponent<Features.Taming.TamedStanceController>() == null)
                clone.AddComponent<Features.Taming.TamedStanceController>();
            if (clone.GetComponent<Features.Taming.TamedStanceRpc>() == null)
                clone.AddComponent<Features.Taming.TamedStanceRpc>();
        }

        private static void ConfigurePieceMetadata(ZNetScene scene, GameObject clone)
        {
            if (clone == null) return;
            // The placement rules come from the first existing build piece among a fixed list of
            // candidates.
            GameObject templateObject = FindBuildTemplate(scene);
            Piece template = templateObject != null ? templateObject.GetComponent<Piece>() : null;
            if (template == null)
            {
                if (!_missingBuildTemplateWarned)
                {
                    _missingBuildTemplateWarned = true;
                    Launch.LogWarning("Buildable Kvastur Hammer metadata is unavailable: no valid Piece template was found.");
                }
                return;
            }

            Piece piece = clone.GetComponent<Piece>();
            if (piece == null) piece = clone.AddComponent<Piece>();
            // Template settings are copied first, and the identity and cost fields are then
            // overridden for this piece.
            CopyPieceSettings(piece, template);
            piece.m_name = "Kvastur";
            piece.m_description = "A magically animated household broom.";
            piece.m_category = Piece.PieceCategory.Misc;
            piece.m_craftingStation = null;
            piece.m_canBeRemoved = true;
            piece.m_randomTarget = false;

            bool usingFallback;
            // usingFallback is not needed here. The cost is the same single item, whichever source
            // resolved it.
            ItemDrop resource = ResolveBuildResource(scene, out usingFallback);
            if (resource != null)
            {
                if (resource.m_itemData != null) piece.m_icon = resource.m_itemData.GetIcon();
                piece.m_resources = CreateRequirement(resource);
            }
            else
            {
                // With no resource, the piece has no cost at all rather than a null requirement
                // list.
                piece.m_resources = new Piece.Requirement[0];
            }

            // WearNTear participates in vanilla damage, removal and unsupported-piece cleanup.
            WearNTear wearNTear = clone.GetComponent<WearNTear>();
            if (wearNTear != null) UnityEngine.Object.DestroyImmediate(wearNTear);
        }

        /// <summary>
        /// Sets the final cost and icon, then appends the prefab to the Hammer's build table. This
        /// only works after ConfigurePieceMetadata has given the prefab a Piece.
        /// </summary>
        private static void TryRegisterHammerPiece(ZNetScene scene, GameObject kvastur)
        {
            if (kvastur == null) return;
            bool usingFallback;
            ItemDrop resource = ResolveBuildResource(scene, out usingFallback);
            if (resource == null)
            {
                Launch.LogWarning("Kvastur_bal Hammer registration deferred: neither 'KvasturCharm_bal' nor vanilla 'Wood' could be resolved.");
                return;
            }
            Piece piece = kvastur.GetComponent<Piece>();
            // No Piece means metadata was never applied, for example when no template was found,
            // so nothing is registered.
            if (piece == null) return;
            piece.m_craftingStation = null;
            piece.m_resources = CreateRequirement(resource);
            if (resource.m_itemData != null) piece.m_icon = resource.m_itemData.GetIcon();

            GameObject hammer = ObjectDB.instance != null ? ObjectDB.instance.GetItemPrefab("Hammer") : null;
            ItemDrop hammerItem = hammer != null ? hammer.GetComponent<ItemDrop>() : null;
            PieceTable table = hammerItem != null && hammerItem.m_itemData != null && hammerItem.m_itemData.m_shared != null
                ? hammerItem.m_itemData.m_shared.m_buildPieces : null;
            // When ObjectDB or the Hammer's table is not ready yet, the step is deferred and a
            // note is logged once. A later OnObjectDBReady call retries it.
            if (table == null || table.m_pieces == null)
            {
                if (!_hammerUnavailableWarned)
                {
                    _hammerUnavailableWarned = true;
                    Launch.LogDiagnostic("Kvastur_bal Hammer registration deferred until the Hammer PieceTable is ready.");
                }
                return;
            }
            // Matching by reference or by name keeps repeated calls from adding a second entry.
            for (int i = 0; i < table.m_pieces.Count; i++)
            {
                GameObject entry = table.m_pieces[i];
                if (entry != null && (ReferenceEquals(entry, kvastur) || string.Equals(entry.name, PrefabName, StringComparison.Ordinal)))
                    return;
            }
            table.m_pieces.Add(kvastur);
            Launch.LogDiagnostic("Added Kvastur_bal to the Hammer PieceTable using " + resource.name +
                " x1 (recoverable, no crafting station)." +
                (usingFallback ? " BAO charm is absent; vanilla Wood fallback is active." : string.Empty));
        }

        /// <summary>
        /// The cost is one item with no per-level amount, and it is returned when the piece is
        /// removed.
        /// </summary>
        private static Piece.Requirement[] CreateRequirement(ItemDrop resource)
        {
            if (resource == null) return new Piece.Requirement[0];
            return new[]
            {
                new Piece.Requirement
                {
                    m_resItem = resource,
                    m_amount = 1,
                    m_amountPerLevel = 0,
                    m_recover = true
                }
            };
        }

        /// <summary>
        /// The charm is preferred. Otherwise Wood is looked up in the same order: scene, then
        /// runtime registry, then ObjectDB. usingFallback is true whenever the charm is missing,
        /// even if Wood is missing too and null is returned.
        /// </summary>
        private static ItemDrop ResolveBuildResource(ZNetScene scene, out bool usingFallback)
        {
            ItemDrop charm = ResolveCharm(scene);
            if (charm != null)
            {
                usingFallback = false;
                return charm;
            }

            usingFallback = true;
            GameObject wood = scene != null ? PrefabTools.FindPrefab(scene, FallbackResourcePrefabName) : null;
            if (wood == null) wood = RuntimePrefabRegistry.FindExact(FallbackResourcePrefabName);
            if (wood == null && ObjectDB.instance != null) wood = ObjectDB.instance.GetItemPrefab(FallbackResourcePrefabName);
            ItemDrop fallback = wood != null ? wood.GetComponent<ItemDrop>() : null;
            // The note is logged only on the first fallback, not on every call.
            if (!_missingCharmWarned)
            {
                _missingCharmWarned = true;
                Launch.LogDiagnostic("Optional BAO item 'KvasturCharm_bal' is not available; Kvastur_bal uses vanilla Wood x1 until the provider item is restored.");
            }
            return fallback;
        }

        private static ItemDrop ResolveCharm(ZNetScene scene)
        {
            GameObject resource = scene != null ? PrefabTools.FindPrefab(scene, CharmPrefabName) : null;
            if (resource == null) resource = RuntimePrefabRegistry.FindExact(CharmPrefabName);
            if (resource == null && ObjectDB.instance != null) resource = ObjectDB.instance.GetItemPrefab(CharmPrefabName);
            return resource != null ? resource.GetComponent<ItemDrop>() : null;
        }

        private static GameObject FindBuildTemplate(ZNetScene scene)
        {
            // Candidates are tried in order, with two spellings of the dummy name. The first one
            // found that carries a Piece is used.
            string[] candidates = {
                "piece_TrainingDummy", "piece_trainingdummy",
                "wood_wall", "woodwall", "wood_floor"
            };
            for (int i = 0; i < candidates.Length; i++)
            {
                GameObject candidate = scene != null ? PrefabTools.FindPrefab(scene, candidates[i]) : null;
                if (candidate == null) candidate = RuntimePrefabRegistry.FindExact(candidates[i]);
                if (candidate != null && candidate.GetComponent<Piece>() != null) return candidate;
            }
            return null;
        }

        /// <summary>
        /// Copies placement, comfort and effect settings field by field. Fields not listed here,
        /// such as name, description, category, icon and resources, stay as they are.
        /// </summary>
        private static void CopyPieceSettings(Piece dst, Piece src)
        {
            if (dst == null || src == null) return;
            dst.m_allowAltGroundPlacement = src.m_allowAltGroundPlacement;
            dst.m_allowedInDungeons = src.m_allowedInDungeons;
            dst.m_allowRotatedOverlap = src.m_allowRotatedOverlap;
            dst.m_blockingPieces = src.m_blockingPieces;
            dst.m_blockRadius = src.m_blockRadius;
            dst.m_canBeRemoved = src.m_canBeRemoved;
            dst.m_canRotate = src.m_canRotate;
            dst.m_clipEverything = src.m_clipEverything;
            dst.m_clipGround = src.m_clipGround;
            dst.m_comfort = src.m_comfort;
            dst.m_comfortGroup = src.m_comfortGroup;
            dst.m_comfortObject = src.m_comfortObject;
            dst.m_connectRadius = src.m_connectRadius;
            dst.m_craftingStation = src.m_craftingStation;
            dst.m_cultivatedGroundOnly = src.m_cultivatedGroundOnly;
            dst.m_groundOnly = src.m_groundOnly;
            dst.m_groundPiece = src.m_groundPiece;
            dst.m_haveCenter = src.m_haveCenter;
            dst.m_inCeilingOnly = src.m_inCeilingOnly;
            dst.m_isUpgrade = src.m_isUpgrade;
            dst.m_mustBeAboveConnected = src.m_mustBeAboveConnected;
            dst.m_mustConnectTo = src.m_mustConnectTo;
            dst.m_waterPiece = src.m_waterPiece;
            dst.m_vegetationGroundOnly = src.m_vegetationGroundOnly;
            dst.m_targetNonPlayerBuilt = src.m_targetNonPlayerBuilt;
            dst.m_spaceRequirement = src.m_spaceRequirement;
            dst.m_placeEffect = src.m_placeEffect;
            dst.m_returnResourceHeightOffset = src.m_returnResourceHeightOffset;
        }
    }

    /// <summary>
    /// Per-instance companion to KvasturBuildableService. It caches the creature's components,
    /// registers the removal RPC, re-applies runtime state every half second, and holds the
    /// attacker it may retaliate against until a deadline.
    /// </summary>
    internal sealed class KvasturRuntimeBehaviour : MonoBehaviour
    {
        /// <summary>
        /// RPC name registered in Start. It takes the caller's claimed player id.
        /// </summary>
        internal const string RemoveRpc = "BMM_KvasturRemove_v1";
        private Character _character;
        private MonsterAI _ai;
        private ZNetView _nview;
        private Character _retaliationTarget;
        /// <summary>
        /// Time.time after which the retaliation target is dropped.
        /// </summary>
        private float _retaliationUntil;
        /// <summary>
        /// Time.time of the next maintenance pass in Update.
        /// </summary>
        private float _nextMaintenance;

        private void Awake()
        {
            _character = GetComponent<Character>();
            _ai = GetComponent<MonsterAI>();
            _nview = GetComponent<ZNetView>();
        }

        /// <summary>
        /// Handles removal only on the owning peer. The sender's player id is resolved from the
        /// network, not taken on trust, and it must equal both the claimed id and the piece's
        /// creator. The sender must also be within 8 m. Resources are dropped before the networked
        /// destroy, so the recoverable cost item is returned.
        /// </summary>
        private void RPC_Remove(long sender, long claimedPlayerId)
        {
            if (_nview == null || !_nview.IsValid() || !_nview.IsOwner() || !KvasturBuildableService.IsKvastur(gameObject)) return;
            Piece piece = GetComponent<Piece>();
            if (piece == null || !piece.m_canBeRemoved) return;
            long verifiedSenderPlayer = ResolveSenderPlayerId(sender);
            if (verifiedSenderPlayer == 0L || verifiedSenderPlayer != claimedPlayerId || piece.GetCreator() != verifiedSenderPlayer) return;
            if (!TryGetSenderPosition(sender, verifiedSenderPlayer, out Vector3 senderPosition)) return;
            if (Vector3.Distance(senderPosition, transform.position) > 8f) return;
            piece.DropResources();
            _nview.Destroy();
        }

        private static long ResolveSenderPlayerId(long sender)
        {
            if (ZNet.instance == null || ZDOMan.instance == null) return 0L;
            // A call from this peer resolves to the local player's id without a ZDO lookup.
            if (sender == ZNet.GetUID() && Player.m_localPlayer != null) return Player.m_localPlayer.GetPlayerID();
            ZNetPeer peer = ZNet.instance.GetPeer(sender);
            if (peer == null) return 0L;
            ZDO senderZdo = ZDOMan.instance.GetZDO(peer.m_characterID);
            // For a remote sender, the id is read from the peer's character ZDO. A result of 0
            // means unknown, and RPC_Remove rejects it.
            return senderZdo != null ? senderZdo.GetLong(ZDOVars.s_playerID, 0L) : 0L;
        }

        private static bool TryGetSenderPosition(long sender, long verifiedPlayerId, out Vector3 position)
        {
            position = Vector3.zero;
            // The local shortcut applies only when the local player is the verified one. Any other
            // case uses the peer's character ZDO position.
            if (sender == ZNet.GetUID() && Player.m_localPlayer != null && Player.m_localPlayer.GetPlayerID() == verifiedPlayerId)
            {
                position = Player.m_localPlayer.transform.position;
                return true;
            }

            ZNetPeer peer = ZNet.instance != null ? ZNet.instance.GetPeer(sender) : null;
            ZDO zdo = peer != null && ZDOMan.instance != null ? ZDOMan.instance.GetZDO(peer.m_characterID) : null;
            if (zdo == null) return false;
            position = zdo.GetPosition();
            return true;
        }

        private void Start()
        {
            // Registering here, after Awake has cached the ZNetView, lets other peers invoke
            // removal on this instance.
            if (_nview != null) _nview.Register<long>(RemoveRpc, RPC_Remove);
            KvasturBuildableService.EnsureRuntimeState(gameObject);
        }

        private void Update()
        {
            // Maintenance runs at most every 0.5 s.
            if (Time.time < _nextMaintenance) return;
            _nextMaintenance = Time.time + 0.5f;
            KvasturBuildableService.EnsureRuntimeState(gameObject);
            if (_nview == null || !_nview.IsValid() || !_nview.IsOwner()) return;

            // When a TamedStanceController is present, this method stops here and leaves targeting
            // to it.
            if (GetComponent<Features.Taming.TamedStanceController>() != null) return;

            Character target = GetRetaliationTarget();
            // With no active retaliation, targets are cleared so the creature stops fighting
            // anything it picked up on its own.
            if (_ai != null && target == null)
            {
                _ai.m_targetCreature = null;
                _ai.m_targetStatic = null;
            }
        }

        internal void NotifyAttacked(Character attacker)
        {
            // Self-hits, dead attackers and attackers reported as downed by the compatibility
            // check are ignored.
            if (attacker == null || ReferenceEquals(attacker, _character) || attacker.IsDead()) return;
            if (Compatibility.DependencyCompatibility.IsSecondChanceDownedTarget(attacker)) return;
            // Only the owner records a target, because the owner runs the AI that uses it.
            if (_nview == null || !_nview.IsValid() || !_nview.IsOwner()) return;
            float seconds = KvasturBuildableService.RetaliationSeconds;
            // A duration of 0 disables retaliation entirely.
            if (seconds <= 0f) return;
            _retaliationTarget = attacker;
            _retaliationUntil = Time.time + seconds;
            if (_ai != null) _ai.m_targetCreature = attacker;
        }

        internal Character GetRetaliationTarget()
        {
            // The target expires when it dies, is reported downed, or the deadline passes. The
            // stored state is then cleared, so later calls return null quickly.
            if (_retaliationTarget == null || _retaliationTarget.IsDead() ||
                Compatibility.DependencyCompatibility.IsSecondChanceDownedTarget(_retaliationTarget) ||
                Time.time > _retaliationUntil)
            {
                _retaliationTarget = null;
                _retaliationUntil = 0f;
                return null;
            }
            if (_character != null && _ai != null)
            {
                float range = Mathf.Max(_ai.m_maxChaseDistance, 1f);
                // The target is also dropped when it is more than the chase distance plus 2 m
                // away. For example, a chase distance of 6 gives a limit of 8 m.
                if (Vector3.Distance(_character.transform.position, _retaliationTarget.transform.position) > range + 2f)
                {
                    _retaliationTarget = null;
                    _retaliationUntil = 0f;
                    return null;
                }
            }
            return _retaliationTarget;
        }
    }
}
