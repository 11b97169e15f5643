/*
 * Keeps a static table of boss combat profiles keyed by normalized prefab name, then attaches a
 * per-instance runtime component to boss prefabs that scales their health and damage, regenerates
 * health out of combat, and drives health-based phases and enrage. RegisterAll fills the table,
 * Apply walks the scene prefabs and stamps each boss with its profile id, and the runtime resolves
 * that profile lazily. Profiles must be registered before Apply or Resolve runs; otherwise only
 * bosses the Character reports get a default, unregistered profile. The runtime writes its scaling
 * results and phase state to the networked ZDO, so later owners restore these values rather than
 * rescaling, and other peers read the same values.
 */
using System;
using System.Collections.Generic;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia
{
    internal static class BossCombatProfileService
    {
        /// <summary>
        /// Per-boss settings. An AuthoredBaseHealth above zero marks the boss as directly managed
        /// even when group scaling is off. GroupScaling and Regeneration start enabled.
        /// </summary>
        internal sealed class Profile
        {
            internal string PrefabId;
            internal float AuthoredBaseHealth;
            internal bool GroupScaling = true;
            internal bool Regeneration = true;

            internal Profile(string prefabId)
            {
                PrefabId = prefabId;
            }
        }

        /// <summary>
        /// Keys are normalized prefab ids compared ordinally. Register replaces an existing entry,
        /// so the last registration for an id wins.
        /// </summary>
        private static readonly Dictionary<string, Profile> Profiles =
            new Dictionary<string, Profile>(StringComparer.Ordinal);
        /// <summary>
        /// These ids are rejected by Resolve, HasAuthoredProfile, Apply and IsExcludedBossPrefab
        /// even if a profile is registered under them.
        /// </summary>
        private static readonly HashSet<string> ExcludedBossPrefabs =
            new HashSet<string>(StringComparer.Ordinal) { "Hive", "TheHive" };

        internal static void ClearProfiles()
        {
            Profiles.Clear();
        }

        /// <summary>
        /// Returns null for a null or empty id. A new Profile replaces any earlier one for the same
        /// id, which discards fields such as AuthoredBaseHealth set on the old instance.
        /// </summary>
        internal static Profile Register(string prefabId)
        {
            if (string.IsNullOrEmpty(prefabId))
                return null;

            Profile profile = new Profile(prefabId);
            Profiles[prefabId] = profile;
            return profile;
        }

        /// <summary>
        /// Lookup order: normalize the name, reject excluded ids and unused or diagnostic-only
        /// roles, then return the registered profile. Only when none is registered is the
        /// Character's IsBoss check needed. A registered prefab therefore resolves even without a
        /// Character component.
        /// </summary>
        internal static Profile Resolve(GameObject prefab)
        {
            if (prefab == null)
                return null;

            string prefabId = SpawnEntry.NormalizePrefabName(prefab.name);
            CreatureRole role = CreatureRoleRegistry.Resolve(prefab);
            if (ExcludedBossPrefabs.Contains(prefabId) ||
                CreatureRoleRegistry.IsUnusedOrDiagnosticOnly(role))
                return null;

            if (Profiles.TryGetValue(prefabId, out Profile profile))
                return profile;

            Character character = prefab.GetComponent<Character>();
            if (character == null || !character.IsBoss())
                return null;

            // Unregistered bosses get a default profile; the owner runtime snapshots the
            // actual maximum health before replacing it.
            return new Profile(prefabId);
        }

        internal static Profile Resolve(Character character)
        {
            return character != null ? Resolve(character.gameObject) : null;
        }

        /// <summary>
        /// The input is normalized the same way Resolve normalizes prefab names, so callers may
        /// pass raw object names.
        /// </summary>
        internal static bool HasAuthoredProfile(string prefabId)
        {
            if (string.IsNullOrEmpty(prefabId))
                return false;
            string normalizedId = SpawnEntry.NormalizePrefabName(prefabId);
            return !ExcludedBossPrefabs.Contains(normalizedId) &&
                   Profiles.ContainsKey(normalizedId);
        }

        /// <summary>
        /// Unlike Resolve, this requires a boss Character even for registered ids. A prefab that
        /// already has the runtime only gets its ProfilePrefabId overwritten, so running Apply
        /// again attaches nothing new. The attached count covers only components added in this
        /// call.
        /// </summary>
        internal static void Apply(IList<GameObject> scenePrefabs)
        {
            if (scenePrefabs == null)
                return;

            int attached = 0;
            int authored = 0;
            for (int i = 0; i < scenePrefabs.Count; i++)
            {
                GameObject prefab = scenePrefabs[i];
                if (prefab == null)
                    continue;

                Character character = prefab.GetComponent<Character>();
                if (character == null || !character.IsBoss() ||
                    ExcludedBossPrefabs.Contains(SpawnEntry.NormalizePrefabName(prefab.name)) ||
                    CreatureRoleRegistry.IsUnusedOrDiagnosticOnly(
                        CreatureRoleRegistry.Resolve(prefab)))
                {
                    continue;
                }
                Profile profile = Resolve(prefab);
                if (profile == null)
                    continue;
                // Counts only prefabs whose profile is registered, not the default profiles
                // created on the fly.
                if (HasAuthoredProfile(prefab.name))
                    authored++;

                BossCombatRuntime runtime = prefab.GetComponent<BossCombatRuntime>();
                if (runtime == null)
                {
                    runtime = prefab.AddComponent<BossCombatRuntime>();
                    attached++;
                }
                // The runtime later finds this id through RuntimePrefabRegistry.FindExact before
                // falling back to its own GameObject.
                runtime.ProfilePrefabId = profile.PrefabId;
            }

            Launch.LogDiagnostic(
                "BossCombatProfileService: boss runtime profiles ready; attached=" + attached +
                ", authored=" + authored + ".");
        }

        /// <summary>
        /// Counts every registered entry, including ones with no authored health. After RegisterAll
        /// this is ten: seven editable bosses plus three FrozenKing forms.
        /// </summary>
        internal static int GetAuthoredProfileCount()
        {
            return Profiles.Count;
        }

        internal static bool IsExcludedBossPrefab(string prefabId)
        {
            return !string.IsNullOrEmpty(prefabId) &&
                   ExcludedBossPrefabs.Contains(SpawnEntry.NormalizePrefabName(prefabId));
        }
    }

    /// <summary>
    /// Per-boss MonoBehaviour. Every peer runs the phase observation, while only the ZDO owner
    /// scales stats, regenerates health, sets phases and re-applies status effects.
    /// </summary>
    internal sealed class BossCombatRuntime : MonoBehaviour
    {
        internal string ProfilePrefabId;
        private Character _character;
        private MonsterAI _monsterAi;
        private ZNetView _nview;
        private BossCombatProfileService.Profile _profile;
        /// <summary>
        /// Throttles the player proximity scan in TrackVanillaEngagement to four times per second.
        /// </summary>
        private const float PlayerProximityCheckInterval = 0.25f;
        private float _lastCombatTime;
        private float _nextRegenTick;
        private float _nextPlayerProximityCheck;
        /// <summary>
        /// On its own this flag does not stop lookups. ResolveProfile keeps retrying while _profile
        /// is null.
        /// </summary>
        private bool _profileResolved;
        private float _nextPhaseTick;
        /// <summary>
        /// The phase, enrage flag and burst stage seen on the previous phase tick. They let
        /// TickPhases react only to changes.
        /// </summary>
        private int _observedPhase;
        private bool _observedEnrage;
        private int _observedBurstStage;
        private float _nextEnrageEnsure;
        /// <summary>
        /// Ownership on the previous Update, used to detect the frame this peer becomes owner.
        /// </summary>
        private bool _wasOwner;
        private bool _reportedRuntimeState;
        /// <summary>
        /// Networked ZDO keys. ScaledKey marks that scaling already happened, so any later owner
        /// restores the stored maximum instead of counting players again.
        /// </summary>
        private const string ScaledKey = "BMM_BossScaled";
        private const string PlayerCountKey = "BMM_BossScalePlayers";
        private const string BaseMaxHealthKey = "BMM_BossBaseMaxHealth";
        private const string ScaledMaxHealthKey = "BMM_BossScaledMaxHealth";
        private const string DamageFactorKey = "BMM_BossDamageFactor";
        private const string InheritedPlayerCountKey = "BMM_BossInheritedPlayers";

        /// <summary>
        /// Regeneration is held back for at least one second after spawn because _nextRegenTick
        /// starts one second ahead.
        /// </summary>
        private void Awake()
        {
            _character = GetComponent<Character>();
            _monsterAi = GetComponent<MonsterAI>();
            _nview = GetComponent<ZNetView>();
            _lastCombatTime = Time.time;
            _nextRegenTick = Time.time + 1f;
            _nextPlayerProximityCheck = Time.time;
            _nextPhaseTick = Time.time;
            ResolveProfile();
        }

        /// <summary>
        /// Resetting _wasOwner forces the ownership-gain path on the next Update. Zeroing
        /// _observedPhase keeps an already enraged boss from showing the enrage message on its
        /// first tick after re-enable.
        /// </summary>
        private void OnEnable()
        {
            _lastCombatTime = Time.time;
            _nextRegenTick = Time.time + 1f;
            _nextPlayerProximityCheck = Time.time;
            _nextPhaseTick = Time.time;
            _wasOwner = false;
            _observedPhase = 0;
            _observedEnrage = false;
            _observedBurstStage = 0;
            _nextEnrageEnsure = Time.time;
            _reportedRuntimeState = false;
        }

        /// <summary>
        /// Combat scaling counts as on when its config entry is missing, but phases need an
        /// explicit true. Without a profile, Update continues only for phase ticking.
        /// </summary>
        private void Update()
        {
            if (_character == null || _nview == null || !_nview.IsValid())
                return;

            bool scaling = BossCombatEnabled();
            bool phases = MonsterMayhemConfig.EnableBossPhases != null &&
                          MonsterMayhemConfig.EnableBossPhases.Value;
            if (!scaling && !phases)
                return;

            ResolveProfile();
            if (_profile == null && !phases)
                return;

            bool owner = _nview.IsOwner();
            // Logged once per enable, and only while diagnostics are on.
            if (!_reportedRuntimeState &&
                MonsterMayhemConfig.DiagnosticsEnabled != null &&
                MonsterMayhemConfig.DiagnosticsEnabled.Value)
            {
                _reportedRuntimeState = true;
                string runtimePrefabId = SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(gameObject));
                GameObject prefab = ZNetScene.instance != null
                    ? ZNetScene.instance.GetPrefab(runtimePrefabId) : null;
                MonsterAI prefabAi = prefab != null ? prefab.GetComponent<MonsterAI>() : null;
                Humanoid humanoid = GetComponent<Humanoid>();
                // Counts default items whose names begin with "BMM_" and end with "_Attack".
                int customAttacks = 0;
                if (humanoid != null && humanoid.m_defaultItems != null)
                {
                    for (int i = 0; i < humanoid.m_defaultItems.Length; i++)
                        if (humanoid.m_defaultItems[i] != null &&
                            humanoid.m_defaultItems[i].name.StartsWith("BMM_", StringComparison.Ordinal) &&
                            humanoid.m_defaultItems[i].name.EndsWith("_Attack", StringComparison.Ordinal))
                            customAttacks++;
                }
                Launch.LogDiagnostic(
                    "BMM_BOSS_RUNTIME_STATE: prefab='" + SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(gameObject)) +
                    "' owner=" + owner + " profile=" + (_profile != null) +
                    " combat=" + scaling + " phases=" + phases +
                    " customAttacks=" + customAttacks +
                    " huntPlayer=" + (_monsterAi != null ? _monsterAi.m_huntPlayer.ToString() : "NO_MONSTER_AI") +
                    " prefabHuntPlayer=" + (prefabAi != null ? prefabAi.m_huntPlayer.ToString() : "PREFAB_NOT_FOUND") +
                    " alerted=" + (_monsterAi != null && _monsterAi.IsAlerted()) +
                    " defaultItems=" + (humanoid != null && humanoid.m_defaultItems != null
                        ? humanoid.m_defaultItems.Length : 0) + ".");
            }
            if (owner && !_wasOwner)
            {
                // Do not regenerate health for the old hidden-authority era after a new
                // owner is assigned; restart delay and engagement accounting from now.
                MarkCombatActivity();
                _nextRegenTick = Time.time + 1f;
            }
            _wasOwner = owner;

            // While a FrozenKingPhaseRuntime is present, stats are not touched until it reports
            // TransferResolved. Engagement tracking and regeneration still run.
            if (owner && scaling && _profile != null)
            {
                FrozenKingPhaseRuntime frozenKingRuntime =
                    GetComponent<FrozenKingPhaseRuntime>();
                if (frozenKingRuntime == null || frozenKingRuntime.TransferResolved)
                    ApplyOrRestoreBossStats();
                TrackVanillaEngagement();
                TickRegeneration();
            }
            // Runs every 0.2 seconds on owners and non-owners alike. Non-owners only read the ZDO
            // and show the local enrage message.
            if (phases && Time.time >= _nextPhaseTick)
            {
                _nextPhaseTick = Time.time + 0.2f;
                TickPhases(owner);
            }
        }

        internal BossCombatProfileService.Profile Profile
        {
            get { ResolveProfile(); return _profile; }
        }

        /// <summary>
        /// Pushes both the out-of-combat timer and the next regeneration check forward, so any
        /// engagement restarts the full regeneration delay.
        /// </summary>
        internal void MarkCombatActivity()
        {
            _lastCombatTime = Time.time;
            _nextRegenTick = Time.time + 1f;
        }

        /// <summary>
        /// The group factor stored in the ZDO is applied only when combat profiles are on and the
        /// boss is directly managed, with a floor of 0.01. The result is then multiplied by the
        /// phase factor. For example, a stored 1.1 and a phase factor of 1.2 give 1.32. Without a
        /// valid view or ZDO the result is 1, and the phase factor is skipped too.
        /// </summary>
        internal float GetOutgoingDamageFactor()
        {
            ResolveProfile();
            if (_nview == null || !_nview.IsValid())
                return 1f;
            ZDO zdo = _nview.GetZDO();
            if (zdo == null)
                return 1f;

            bool groupScaling = _profile != null && _profile.GroupScaling &&
                MonsterMayhemConfig.EnableBossGroupScaling != null &&
                MonsterMayhemConfig.EnableBossGroupScaling.Value;
            bool directlyManaged = (_profile != null && _profile.AuthoredBaseHealth > 0f) || groupScaling;
            float groupFactor = BossCombatEnabled() && directlyManaged
                ? Mathf.Max(0.01f, zdo.GetFloat(DamageFactorKey, 1f))
                : 1f;
            return groupFactor * BossPhaseStatusService.DamageFactor(zdo);
        }

        /// <summary>
        /// Returns 0 until the owner has run the scaling and stored the player count.
        /// </summary>
        internal int GetScalingPlayerCount()
        {
            if (_nview == null || !_nview.IsValid())
                return 0;
            ZDO zdo = _nview.GetZDO();
            return zdo != null ? zdo.GetInt(PlayerCountKey, 0) : 0;
        }

        /// <summary>
        /// Falls back to the live maximum health when nothing is stored. With a persisted robust
        /// mutation, the mutation factor is applied on top of the stored value, floored at 1.
        /// </summary>
        internal float GetScaledMaxHealth()
        {
            if (_nview == null || !_nview.IsValid())
                return _character != null ? _character.GetMaxHealth() : 0f;
            ZDO zdo = _nview.GetZDO();
            if (zdo == null)
                return _character != null ? _character.GetMaxHealth() : 0f;
            float scaledMaxHealth = zdo.GetFloat(
                ScaledMaxHealthKey,
                _character != null ? _character.GetMaxHealth() : 0f);
            return HasPersistedRobustMutation(zdo)
                ? Mathf.Max(1f, scaledMaxHealth * MinorMutationService.RobustHealthFactor)
                : scaledMaxHealth;
        }

        /// <summary>
        /// Only the owner writes this. Negative values become 0. ApplyOrRestoreBossStats uses the
        /// value once on first scaling and then resets it to 0.
        /// </summary>
        internal void SetInheritedScalingPlayerCount(int players)
        {
            if (_nview == null || !_nview.IsValid() || !_nview.IsOwner())
                return;
            ZDO zdo = _nview.GetZDO();
            if (zdo != null)
                zdo.Set(InheritedPlayerCountKey, Mathf.Max(0, players));
        }

        /// <summary>
        /// The phase stored in the ZDO, clamped to 1–4, only ever rises. Healing never lowers it.
        /// Thresholds are inclusive. For example, health at 60% gives phase 2, and exactly 25%
        /// gives phase 4. A jump from phase 1 to 40% health goes straight to phase 3 and starts the
        /// stage-3 burst, skipping stage 2.
        /// </summary>
        private void TickPhases(bool owner)
        {
            if (MonsterMayhemConfig.EnableBossPhases == null ||
                !MonsterMayhemConfig.EnableBossPhases.Value)
                return;
            ZDO zdo = _nview.GetZDO();
            if (zdo == null)
                return;

            int mayhemPhase = Mathf.Clamp(zdo.GetInt("BMM_BossPhase", 1), 1, 4);
            bool mayhemThresholdCrossed = false;
            FrozenKingEncounterService.PhaseInfo ownerEncounter;
            bool controlledByFrozenKing =
                FrozenKingEncounterService.TryGetPhaseInfo(
                    SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(gameObject)),
                    out ownerEncounter);
            // Bosses covered by a FrozenKing encounter skip health-based phase detection and the
            // battle curse here.
            if (owner && !controlledByFrozenKing && !_character.IsDead())
            {
                float fraction = Mathf.Clamp01(
                    _character.GetHealth() /
                    Mathf.Max(1f, _character.GetMaxHealth()));
                int detectedPhase = fraction <= 0.25f
                    ? 4
                    : fraction <= 0.5f ? 3
                    : fraction <= 0.75f ? 2
                    : 1;
                if (detectedPhase > mayhemPhase)
                {
                    // True only on the tick that moves the phase into 4. It lets the enrage
                    // message show even when this component had not yet observed a phase.
                    mayhemThresholdCrossed = mayhemPhase < 4 &&
                        detectedPhase >= 4;
                    zdo.Set("BMM_BossPhase", detectedPhase);
                    Launch.LogDiagnostic(
                        "BMM_BOSS_PHASE_CHANGED: prefab='" +
                        SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(gameObject)) +
                        "' phase=" + mayhemPhase + "->" + detectedPhase +
                        " HP=" + fraction.ToString("0.###") + ".");
                    mayhemPhase = detectedPhase;
                    if (detectedPhase == 2 ||
                        detectedPhase == 3)
                        BossPhaseStatusService.BeginBurst(zdo, detectedPhase);
                    // Entering phase 4 clears any pending burst end time. The permanent enrage
                    // flag below takes over if enrage is enabled.
                    if (detectedPhase >= 4)
                        zdo.Set("BMM_BossEnrageBurstEndTicks", 0L);
                }
                if (mayhemPhase >= 4 &&
                    MonsterMayhemConfig.EnableBossEnrage != null &&
                    MonsterMayhemConfig.EnableBossEnrage.Value &&
                    !zdo.GetBool("BMM_BossEnragePermanent", false))
                    zdo.Set("BMM_BossEnragePermanent", true);
            }
            if (owner && !controlledByFrozenKing)
            {
                BossBattleCurseService.TryCastOnce(_character, _nview, mayhemPhase);
            }

            bool enraged = BossPhaseStatusService.IsEnraged(zdo);
            // The message shows only on a false-to-true enrage transition. It also needs either a
            // phase already observed since enable or a threshold crossed this tick, so a peer that
            // loads an already enraged boss stays silent.
            if (enraged && !_observedEnrage && (mayhemThresholdCrossed || _observedPhase > 0))
                BossPhaseStatusService.ShowLocalEnrageMessage(_character);
            _observedPhase = mayhemPhase;
            _observedEnrage = enraged;
            if (owner && Time.time >= _nextEnrageEnsure)
            {
                // While enraged, the owner re-applies status every second. Otherwise it does so
                // every half second. burstStarted is true when the burst stage differs from the
                // one last seen.
                _nextEnrageEnsure = Time.time + (enraged
                    ? 1f
                    : 0.5f);
                if (enraged)
                    BossPhaseStatusService.EnsureOwnerStatus(_character, zdo);
                else if (BossPhaseStatusService.IsBurstActive(zdo))
                {
                    int burstStage = zdo.GetInt("BMM_BossEnrageBurstPhase", 0);
                    bool burstStarted = _observedBurstStage != burstStage;
                    BossPhaseStatusService.EnsureOwnerBurstStatus(_character, zdo, burstStarted);
                    _observedBurstStage = burstStage;
                }
            }
        }

        /// <summary>
        /// It tries the stamped ProfilePrefabId first, then the Character's own GameObject. A null
        /// result is retried on every call, which includes every Update and every Profile read.
        /// </summary>
        private void ResolveProfile()
        {
            if (_profileResolved && _profile != null)
                return;

            if (!string.IsNullOrEmpty(ProfilePrefabId))
            {
                GameObject prefab = RuntimePrefabRegistry.FindExact(ProfilePrefabId);
                if (prefab != null)
                    _profile = BossCombatProfileService.Resolve(prefab);
            }
            if (_profile == null && _character != null)
                _profile = BossCombatProfileService.Resolve(_character);
            _profileResolved = true;
        }

        /// <summary>
        /// A missing config entry counts as enabled.
        /// </summary>
        private static bool BossCombatEnabled()
        {
            return MonsterMayhemConfig.EnableBossCombatProfiles == null ||
                   MonsterMayhemConfig.EnableBossCombatProfiles.Value;
        }

        /// <summary>
        /// The FrozenKing forms are exempt. "Accessible" gives 0.9 for health and 0.8 for damage,
        /// and "Challenge" gives 1.1 for both. Any other string, including an unknown one, gives 1.
        /// </summary>
        private float BossDifficultyFactor(bool health)
        {
            string prefabId = SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(gameObject));
            if (prefabId == "FrozenKing" ||
                prefabId == "FrozenKing_p2" ||
                prefabId == "FrozenKing_p3")
                return 1f;

            string mode = MonsterMayhemConfig.BossDifficulty != null
                ? MonsterMayhemConfig.BossDifficulty.Value : "Standard";
            if (string.Equals(mode, "Accessible", StringComparison.Ordinal))
                return health
                    ? 0.9f
                    : 0.8f;
            if (string.Equals(mode, "Challenge", StringComparison.Ordinal))
                return 1.1f;
            return 1f;
        }

        /// <summary>
        /// Runs every owner Update. Once ScaledKey is set, it only restores the stored maximum if
        /// the live value drifted, keeping the health fraction. For example, a max of 1000 with 500
        /// health and a stored 1200 becomes 600 of 1200. A stored maximum of zero or less leaves
        /// stats untouched.
        /// </summary>
        private void ApplyOrRestoreBossStats()
        {
            if (_profile == null)
                return;
            bool groupScaling = _profile.GroupScaling &&
                MonsterMayhemConfig.EnableBossGroupScaling != null &&
                MonsterMayhemConfig.EnableBossGroupScaling.Value;
            if (_profile.AuthoredBaseHealth <= 0f && !groupScaling)
                return;

            ZDO zdo = _nview.GetZDO();
            if (zdo == null)
                return;

            if (zdo.GetBool(ScaledKey, false))
            {
                float storedMaxHealth = zdo.GetFloat(ScaledMaxHealthKey, 0f);
                if (storedMaxHealth > 0f)
                {
                    bool robust = HasPersistedRobustMutation(zdo);
                    float expectedMaxHealth = robust
                        ? Mathf.Max(1f, storedMaxHealth * MinorMutationService.RobustHealthFactor)
                        : storedMaxHealth;
                    if (robust)
                    {
                        if (!Mathf.Approximately(zdo.GetFloat("BMM_MutBaseHP", 0f), storedMaxHealth))
                            zdo.Set("BMM_MutBaseHP", storedMaxHealth);
                        if (!Mathf.Approximately(zdo.GetFloat("BMM_MutScaledHP", 0f), expectedMaxHealth))
                            zdo.Set("BMM_MutScaledHP", expectedMaxHealth);
                    }
                    if (!Mathf.Approximately(_character.GetMaxHealth(), expectedMaxHealth))
                    {
                        float currentMaxHealth = Mathf.Max(1f, _character.GetMaxHealth());
                        float fraction = Mathf.Clamp01(_character.GetHealth() / currentMaxHealth);
                        _character.SetMaxHealth(expectedMaxHealth);
                        _character.SetHealth(Mathf.Clamp(
                            expectedMaxHealth * fraction, 0f, expectedMaxHealth));
                    }
                }
                return;
            }

            // An inherited player count written before activation takes precedence;
            // otherwise living players near the boss are counted.
            int inheritedPlayers = zdo.GetInt(InheritedPlayerCountKey, 0);
            // Without group scaling the count is 1. With group scaling and no living players in
            // range, it returns before ScaledKey is set, so scaling is retried on the next Update.
            int playerCount = groupScaling
                ? (inheritedPlayers > 0 ? inheritedPlayers : CountNearbyLivingPlayers()) : 1;
            if (playerCount <= 0)
                return;

            float healthPercent = Mathf.Max(0f,
                MonsterMayhemConfig.BossHealthPerExtraPlayerPercent != null
                    ? MonsterMayhemConfig.BossHealthPerExtraPlayerPercent.Value
                    : 10f);
            float damagePercent = Mathf.Max(0f,
                MonsterMayhemConfig.BossDamagePerExtraPlayerPercent != null
                    ? MonsterMayhemConfig.BossDamagePerExtraPlayerPercent.Value
                    : 5f);
            float bonusCap = Mathf.Max(0f,
                MonsterMayhemConfig.BossScalingMaxBonusPercent != null
                    ? MonsterMayhemConfig.BossScalingMaxBonusPercent.Value
                    : 20f);

            // Example: 3 players, 10% health and 5% damage per extra player, and a 20% cap give 2
            // scaling players, a 20% health bonus and a 10% damage bonus. Authored health 800
            // configured to 1000 gives a 1.25 adjustment. On Standard difficulty the health
            // multiplier is 1.2 × 1 × 1.25 = 1.5.
            int scalingPlayers = groupScaling ? Mathf.Max(0, playerCount - 1) : 0;
            float healthBonus = Mathf.Min(bonusCap, scalingPlayers * healthPercent);
            float damageBonus = Mathf.Min(bonusCap, scalingPlayers * damagePercent);
            float configuredBaseHealth = _profile.AuthoredBaseHealth > 0f
                ? MonsterMayhemConfig.GetBossConfiguredBaseHealth(_profile.PrefabId, _profile.AuthoredBaseHealth)
                : 0f;
            float healthAdjustment = configuredBaseHealth > 0f && _profile.AuthoredBaseHealth > 0f
                ? configuredBaseHealth / _profile.AuthoredBaseHealth : 1f;
            float outgoingAdjustment = MonsterMayhemConfig.GetBossConfiguredOutgoingFactor(_profile.PrefabId);
            float healthMultiplier = (1f + healthBonus / 100f)
                * BossDifficultyFactor(true) * healthAdjustment;
            float damageMultiplier = (1f + damageBonus / 100f)
                * BossDifficultyFactor(false) * outgoingAdjustment;

            float oldMaxHealth = Mathf.Max(1f, _character.GetMaxHealth());
            bool robustMutation = HasPersistedRobustMutation(zdo);
            float baseHealth = oldMaxHealth;
            // The mutation's stored base is used only while the live maximum still equals the
            // mutation's stored result, which shows that the reduction is currently applied.
            if (robustMutation)
            {
                // Scaling must operate on the authored boss maximum, not on the
                // mutation-reduced maximum.
                float persistedBaseHealth = zdo.GetFloat("BMM_MutBaseHP", 0f);
                float persistedRobustMaxHealth = zdo.GetFloat("BMM_MutScaledHP", 0f);
                if (persistedBaseHealth > 0f && persistedRobustMaxHealth > 0f &&
                    Mathf.Approximately(oldMaxHealth, persistedRobustMaxHealth))
                    baseHealth = persistedBaseHealth;
            }
            float healthFraction = Mathf.Clamp01(_character.GetHealth() / oldMaxHealth);
            float scaledMaxHealth = baseHealth * healthMultiplier;
            // The robust factor is applied after scaling. The mutation keys are rewritten so
            // mutation code sees the scaled base and result.
            float runtimeMaxHealth = robustMutation
                ? Mathf.Max(1f, scaledMaxHealth * MinorMutationService.RobustHealthFactor)
                : scaledMaxHealth;
            _character.SetMaxHealth(runtimeMaxHealth);
            _character.SetHealth(Mathf.Clamp(runtimeMaxHealth * healthFraction, 0f, runtimeMaxHealth));
            if (robustMutation)
            {
                zdo.Set("BMM_MutBaseHP", scaledMaxHealth);
                zdo.Set("BMM_MutScaledHP", runtimeMaxHealth);
            }

            // Other peers and later owners read these values. The inherited count is cleared so it
            // is used only for this one scaling.
            zdo.Set(PlayerCountKey, playerCount);
            zdo.Set(BaseMaxHealthKey, baseHealth);
            zdo.Set(ScaledMaxHealthKey, scaledMaxHealth);
            zdo.Set(DamageFactorKey, damageMultiplier);
            zdo.Set(ScaledKey, true);
            if (inheritedPlayers > 0)
                zdo.Set(InheritedPlayerCountKey, 0);
            Launch.LogDiagnostic(
                "Boss scaling initialized: " + Utils.GetPrefabName(gameObject) +
                " players=" + playerCount + " hpBonus=" + healthBonus.ToString("0.#") +
                "% damageBonus=" + damageBonus.ToString("0.#") + "%.");
        }

        /// <summary>
        /// Requires a positive mutation schema and the Robust type. A null ZDO yields false.
        /// </summary>
        private static bool HasPersistedRobustMutation(ZDO zdo)
        {
            return zdo != null && zdo.GetInt("BMM_MutSchema", 0) > 0 &&
                zdo.GetInt("BMM_MutType", 0) == (int)MinorMutationType.Robust;
        }

        /// <summary>
        /// The radius has a floor of 5 and defaults to 100. Squared distances are compared, and
        /// dead or null players are skipped.
        /// </summary>
        private int CountNearbyLivingPlayers()
        {
            float range = Mathf.Max(5f,
                MonsterMayhemConfig.BossScalingPlayerRadius != null
                    ? MonsterMayhemConfig.BossScalingPlayerRadius.Value
                    : 100f);
            float rangeSquared = range * range;
            List<Player> players = Player.GetAllPlayers();
            if (players == null)
                return 0;

            int count = 0;
            for (int i = 0; i < players.Count; i++)
            {
                Player player = players[i];
                if (player == null || player.IsDead())
                    continue;
                if ((player.transform.position - transform.position).sqrMagnitude <= rangeSquared)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// A live AI target or an alerted AI marks combat on every frame. Otherwise the throttled
        /// proximity scan runs, and a radius of zero disables that scan. One living player in range
        /// is enough.
        /// </summary>
        private void TrackVanillaEngagement()
        {
            if (_monsterAi != null)
            {
                Character target = _monsterAi.GetTargetCreature();
                if ((target != null && !target.IsDead()) || _monsterAi.IsAlerted())
                {
                    MarkCombatActivity();
                    return;
                }
            }

            float now = Time.time;
            if (now < _nextPlayerProximityCheck)
                return;
            _nextPlayerProximityCheck = now + PlayerProximityCheckInterval;

            float engageRadius = Mathf.Max(0f,
                MonsterMayhemConfig.BossRegenerationEngagementRadius != null
                    ? MonsterMayhemConfig.BossRegenerationEngagementRadius.Value
                    : 30f);
            if (engageRadius <= 0f)
                return;
            float engageRadiusSquared = engageRadius * engageRadius;
            List<Player> players = Player.GetAllPlayers();
            if (players == null)
                return;
            for (int i = 0; i < players.Count; i++)
            {
                Player player = players[i];
                if (player == null || player.IsDead())
                    continue;
                if ((player.transform.position - transform.position).sqrMagnitude <=
                    engageRadiusSquared)
                {
                    MarkCombatActivity();
                    return;
                }
            }
        }

        /// <summary>
        /// Checked once per second. Healing starts only after the configured delay since the last
        /// combat activity, and only while the boss is alive and below maximum.
        /// </summary>
        private void TickRegeneration()
        {
            if (_profile == null || !_profile.Regeneration ||
                MonsterMayhemConfig.EnableBossRegeneration == null ||
                !MonsterMayhemConfig.EnableBossRegeneration.Value)
                return;

            float now = Time.time;
            if (now < _nextRegenTick)
                return;
            float delay = Mathf.Max(0f,
                MonsterMayhemConfig.BossRegenerationDelaySeconds != null
                    ? MonsterMayhemConfig.BossRegenerationDelaySeconds.Value
                    : 15f);
            if (now - _lastCombatTime < delay)
            {
                _nextRegenTick = now + 1f;
                return;
            }

            float health = _character.GetHealth();
            float maxHealth = Mathf.Max(1f, _character.GetMaxHealth());
            if (health <= 0f || health >= maxHealth)
            {
                _nextRegenTick = now + 1f;
                return;
            }

            float percentPerSecond = Mathf.Max(0f,
                MonsterMayhemConfig.BossRegenerationPercentPerSecond != null
                    ? MonsterMayhemConfig.BossRegenerationPercentPerSecond.Value
                    : 0.15f);
            if (percentPerSecond <= 0f)
            {
                _nextRegenTick = now + 1f;
                return;
            }
            // Elapsed time since the previous scheduled check is clamped to 0.25–2 seconds. For
            // example, a 10000 max at 0.15% per second over 1 second heals 15.
            float elapsed = Mathf.Clamp(now - (_nextRegenTick - 1f), 0.25f, 2f);
            float healing = maxHealth * (percentPerSecond / 100f) * elapsed;
            _character.SetHealth(Mathf.Min(maxHealth, health + healing));
            _nextRegenTick = now + 1f;
        }
    }

    /// <summary>
    /// Static boss data. RegisterAll registers the seven editable bosses with their authored
    /// health, and the three FrozenKing forms with default profiles that have zero authored health.
    /// </summary>
    internal static class BossCombatProfileDefinitions
    {
        internal sealed class BossStatSpec
        {
            internal readonly string PrefabId;
            internal readonly string DisplayName;
            internal readonly float AuthoredHealth;
            internal readonly float DefaultOutgoingFactor;

            internal BossStatSpec(string prefabId, string displayName, float authoredHealth,
                float defaultOutgoingFactor)
            {
                PrefabId = prefabId;
                DisplayName = displayName;
                AuthoredHealth = authoredHealth;
                DefaultOutgoingFactor = defaultOutgoingFactor;
            }
        }

        /// <summary>
        /// Returns fixed health values for the seven editable boss ids. Any other id returns the
        /// authored value unchanged.
        /// </summary>
        internal static float GetApprovedBaseHp(string prefabId, float authored)
        {
            switch (prefabId)
            {
                case "Eikthyr": return 1000f;
                case "gd_king": return 4000f;
                case "Bonemass": return 8000f;
                case "Dragon": return 10000f;
                case "GoblinKing": return 15000f;
                case "SeekerQueen": return 20000f;
                case "Fader": return 30000f;
                default: return authored;
            }
        }

        /// <summary>
        /// Prefab id, display name, authored health and default outgoing factor for each editable
        /// boss.
        /// </summary>
        internal static readonly BossStatSpec[] EditableBosses =
        {
            new BossStatSpec("Eikthyr", "Eikthyr", 800f, 1.2f),
            new BossStatSpec("gd_king", "Elder", 3300f, 1.2f),
            new BossStatSpec("Bonemass", "Bonemass", 6500f, 1.2f),
            new BossStatSpec("Dragon", "Moder", 7500f, 1.15f),
            new BossStatSpec("GoblinKing", "Yagluth", 10000f, 1.15f),
            new BossStatSpec("SeekerQueen", "Queen", 12500f, 1.1f),
            new BossStatSpec("Fader", "Fader", 25000f, 1.1f)
        };

        /// <summary>
        /// Register replaces existing entries, so calling this again resets these profiles' fields
        /// to their defaults plus the authored health.
        /// </summary>
        internal static void RegisterAll()
        {
            for (int i = 0; i < EditableBosses.Length; i++)
            {
                BossStatSpec spec = EditableBosses[i];
                BossCombatProfileService.Profile profile = BossCombatProfileService.Register(spec.PrefabId);
                if (profile != null)
                    profile.AuthoredBaseHealth = spec.AuthoredHealth;
            }
            BossCombatProfileService.Register("FrozenKing");
            BossCombatProfileService.Register("FrozenKing_p2");
            BossCombatProfileService.Register("FrozenKing_p3");
        }
    }
}
