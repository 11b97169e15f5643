/*
 * Binds the mod's gameplay and diagnostic settings through BepInEx into static fields that other
 * code reads directly, and registers most of them with the server-sync bridge. Initialize must run
 * before any reader. It binds the lock entry first, then the synced entries section by section,
 * builds per-boss health and damage entries from the boss definitions list, and subscribes change
 * handlers that push live toggles into runtime services. The two boss getters read those per-boss
 * entries and fall back to authored values when no entry exists. Reset detaches the handlers,
 * clears the per-boss maps and nulls the entry fields it names, so readers must tolerate null.
 */
using BepInEx.Configuration;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SolriTia.Config;

/// <summary>
/// Static holder that the rest of the mod queries for settings. Fields stay null until Initialize
/// binds them and become null again after Reset. Any reader that can run outside that window should
/// null-check, as the handlers at the bottom do.
/// </summary>
internal static class MonsterMayhemConfig
{
    /// <summary>
    /// Bound without Sync. Initialize hands it to the bridge as its locking entry instead of as an
    /// ordinary synced value.
    /// </summary>
    internal static ConfigEntry<bool> LockConfiguration;
    internal static ConfigEntry<bool> EnableCreatureRules;
    internal static ConfigEntry<bool> EnableResistanceOverhaul;
    internal static ConfigEntry<bool> EnableSpawnOverhaul;
    internal static ConfigEntry<bool> EnableEventOverhaul;
    internal static ConfigEntry<bool> EnableBossAttackRules;
    internal static ConfigEntry<bool> EnableGeneratedCreatureSpawners;
    internal static ConfigEntry<bool> EnableEggHatching;
    internal static ConfigEntry<bool> EnableGrowth;
    /// <summary>
    /// Integer entry limited to 1..20 by its AcceptableValueRange. BepInEx clamps out-of-range
    /// values read from the .cfg to those bounds.
    /// </summary>
    internal static ConfigEntry<int> MinimumPlayersForRaids;
    internal static ConfigEntry<bool> EnableBossCombatProfiles;
    internal static ConfigEntry<bool> EnableBossGroupScaling;
    internal static ConfigEntry<float> BossHealthPerExtraPlayerPercent;
    internal static ConfigEntry<float> BossDamagePerExtraPlayerPercent;
    internal static ConfigEntry<float> BossScalingMaxBonusPercent;
    internal static ConfigEntry<float> BossScalingPlayerRadius;
    internal static ConfigEntry<bool> EnableBossRegeneration;
    internal static ConfigEntry<float> BossRegenerationPercentPerSecond;
    internal static ConfigEntry<float> BossRegenerationDelaySeconds;
    internal static ConfigEntry<float> BossRegenerationEngagementRadius;
    internal static ConfigEntry<bool> EnableBossPhases;
    internal static ConfigEntry<bool> EnableBossEnrage;
    internal static ConfigEntry<float> BossEnrageDamagePercent;
    internal static ConfigEntry<float> BossEnrageBurstSeconds;
    /// <summary>
    /// Holds an exact prefab ID string. Nothing in this class checks that the ID exists.
    /// </summary>
    internal static ConfigEntry<string> BossEnrageVfxPrefab;
    /// <summary>
    /// Cleared to empty during every Initialize, so a value left in the .cfg never survives a
    /// restart.
    /// </summary>
    internal static ConfigEntry<string> BossAttackTestOverrides;
    internal static ConfigEntry<bool> EnableBossBattleCurses;
    /// <summary>
    /// Constrained by an AcceptableValueList to three exact strings. It is compared as a string
    /// elsewhere, so the spelling and case of the list entries matter.
    /// </summary>
    internal static ConfigEntry<string> BossDifficulty;

    /// <summary>
    /// Maps a boss prefab ID to its editable base-HP entry. The ordinal comparer makes lookups
    /// exact and case-sensitive, so "Eikthyr" and "eikthyr" are different keys. BindBossStatTuning
    /// fills it and Reset empties it.
    /// </summary>
    private static readonly Dictionary<string, ConfigEntry<float>> BossBaseHealthOverrides =
        new Dictionary<string, ConfigEntry<float>>(StringComparer.Ordinal);

    /// <summary>
    /// Maps a boss prefab ID to its outgoing-damage multiplier entry. It uses the same exact
    /// ordinal matching and has the same fill and clear lifecycle as the base-HP map above.
    /// </summary>
    private static readonly Dictionary<string, ConfigEntry<float>> BossOutgoingDamageOverrides =
        new Dictionary<string, ConfigEntry<float>>(StringComparer.Ordinal);

    /// <summary>
    /// Returns the configured base HP for a boss, or the caller's authored value when there is no
    /// override. Examples: a null or empty prefabId returns authoredBaseHealth; an ID missing from
    /// the map, or any call after Reset has cleared it, also returns authoredBaseHealth. When an
    /// entry exists, its Value has already been clamped by BepInEx to 1..500000, so a hand-edited 0
    /// in the .cfg reads as 1.
    /// </summary>
    internal static float GetBossConfiguredBaseHealth(string prefabId, float authoredBaseHealth)
    {
        // Short-circuit order matters. IsNullOrEmpty runs first because Dictionary.TryGetValue
        // throws ArgumentNullException on a null key.
        return !string.IsNullOrEmpty(prefabId) &&
               BossBaseHealthOverrides.TryGetValue(prefabId, out ConfigEntry<float> entry) && entry != null
            ? entry.Value
            : authoredBaseHealth;
    }

    /// <summary>
    /// Returns the per-boss outgoing damage factor. With no prefab ID, no map entry or a cleared
    /// map, it returns 1f. A caller that multiplies damage by this value therefore leaves an
    /// unlisted boss unchanged: 40 damage times 1f stays 40. A bound entry is clamped to 0.1..5, so
    /// 40 damage can range from 4 to 200.
    /// </summary>
    internal static float GetBossConfiguredOutgoingFactor(string prefabId)
    {
        return !string.IsNullOrEmpty(prefabId) &&
               BossOutgoingDamageOverrides.TryGetValue(prefabId, out ConfigEntry<float> entry) && entry != null
            ? entry.Value
            : 1f;
    }

    /// <summary>
    /// Creates two synced entries per editable boss in section "21 - Boss Base Stats": a base-HP
    /// entry and an outgoing-damage multiplier entry. It stores each entry under the boss prefab ID
    /// for the getters above. Initialize calls it once, between the Boss Difficulty and Boss Health
    /// Phases bindings.
    /// </summary>
    private static void BindBossStatTuning(Launch plugin)
    {
        // Emptying both maps first means a second call does not hit Dictionary.Add's duplicate-key
        // exception for bosses already stored.
        BossBaseHealthOverrides.Clear();
        BossOutgoingDamageOverrides.Clear();
        // Each PrefabId in EditableBosses must be unique. A repeated ID would make Add throw
        // part-way through the loop and leave later bosses unbound.
        foreach (BossCombatProfileDefinitions.BossStatSpec boss in BossCombatProfileDefinitions.EditableBosses)
        {
            // The .cfg key is built from DisplayName, while the map key is PrefabId. The default
            // comes from GetApprovedBaseHp rather than straight from AuthoredHealth. BepInEx
            // applies the default only when the .cfg has no value for this key, so changing it
            // does not alter existing servers' settings.
            BossBaseHealthOverrides.Add(boss.PrefabId, Sync(plugin.Config.Bind(
                "21 - Boss Base Stats",
                $"{boss.DisplayName} Base HP",
                BossCombatProfileDefinitions.GetApprovedBaseHp(boss.PrefabId, boss.AuthoredHealth),
                new ConfigDescription(
                    "Authored level-one base HP from MM_Creatures.tsv. Changes affect only newly initialized boss instances; levels, Robust mutation, nearby players and difficulty still apply.",
                    new AcceptableValueRange<float>(1f, 500000f)))));

            // The default is the boss's own DefaultOutgoingFactor. Values read from the .cfg are
            // clamped to 0.1..5, so a boss can never be scaled to zero damage through this entry.
            BossOutgoingDamageOverrides.Add(boss.PrefabId, Sync(plugin.Config.Bind(
                "21 - Boss Base Stats",
                $"{boss.DisplayName} Outgoing Damage Multiplier",
                boss.DefaultOutgoingFactor,
                new ConfigDescription(
                    "Multiplier for damage attributed to this boss, including native attacks and BMM attacks. Composes once with group scaling, Enrage and mutation, without editing shared ItemDrop/Projectile prefabs. Affects only newly initialized boss instances.",
                    new AcceptableValueRange<float>(0.1f, 5f)))));
        }
    }
    /// <summary>
    /// Taming toggles and tuning. EnableTaming, the fear-stabilization toggle and the three species
    /// toggles all route their SettingChanged events to OnTamingChanged, which Initialize
    /// subscribes after every one of them is bound.
    /// </summary>
    internal static ConfigEntry<bool> EnableTaming;
    internal static ConfigEntry<bool> EnableContainerFeeding;
    internal static ConfigEntry<bool> EnableJuvenileGrowthPause;
    /// <summary>
    /// Has no dedicated handler. It shares OnTamingChanged with the other taming toggles.
    /// </summary>
    internal static ConfigEntry<bool> EnableTamedMonsterCommandFearStabilization;
    internal static ConfigEntry<float> ContainerSearchRange;
    internal static ConfigEntry<float> ContainerInteractRange;
    internal static ConfigEntry<float> ContainerSearchInterval;
    internal static ConfigEntry<float> UntamedFeedTamingBonusSeconds;
    internal static ConfigEntry<float> TamedRetaliationSeconds;
    internal static ConfigEntry<float> DefensiveRetaliationRadius;
    internal static ConfigEntry<float> FollowDistance;
    /// <summary>
    /// Defaults to false, unlike most toggles in this class. The two tuning entries below it are
    /// bound whatever its value.
    /// </summary>
    internal static ConfigEntry<bool> EnableSafeTransportStallRecovery;
    internal static ConfigEntry<float> SafeTransportStallSeconds;
    internal static ConfigEntry<float> SafeTransportRetryPauseSeconds;
    internal static ConfigEntry<float> FollowCombatRadius;
    internal static ConfigEntry<float> GuardRadius;
    internal static ConfigEntry<float> GuardPursuitRadius;
    internal static ConfigEntry<float> ProtectCombatRadius;
    /// <summary>
    /// Its SettingChanged handler passes the current bool to the door sensor service, so both
    /// enabling and disabling reach that service.
    /// </summary>
    internal static ConfigEntry<bool> EnableMonsterDoorInteraction;
    /// <summary>
    /// Its handler acts only on disable, resetting both the climbing state and the ledge-descent
    /// state.
    /// </summary>
    internal static ConfigEntry<bool> EnableMonsterClimbing;
    internal static ConfigEntry<float> MonsterClimbCheckInterval;
    /// <summary>
    /// Defaults to false. Its handler resets the path recovery service only when the option is
    /// turned off.
    /// </summary>
    internal static ConfigEntry<bool> EnableMonsterPathRecovery;
    internal static ConfigEntry<bool> EnableSafeLedgeDescent;
    internal static ConfigEntry<bool> EnableConservativeTargetHysteresis;
    internal static ConfigEntry<bool> EnableDestructibleObstacleTargeting;
    internal static ConfigEntry<bool> EnableProceduralMinibosses;
    internal static ConfigEntry<string> MinibossPrefabIds;
    internal static ConfigEntry<float> MinibossChancePercent;
    internal static ConfigEntry<int> MinibossMinLevel;
    internal static ConfigEntry<float> MinibossMinimumSeparation;
    internal static ConfigEntry<float> MinibossMinimumDistanceFromCenter;
    internal static ConfigEntry<float> MinibossExtraVisualScalePercent;
    /// <summary>
    /// The three optimization toggles share OnCreatureOptimizationChanged. The distance and
    /// interval entries around them have no handler of their own.
    /// </summary>
    internal static ConfigEntry<bool> EnableTamedCreatureOptimization;
    internal static ConfigEntry<bool> EnableIdleTamedCreatureRest;
    internal static ConfigEntry<float> CreatureOptimizationRestPlayerDistance;
    internal static ConfigEntry<float> CreatureOptimizationIdleSeconds;
    internal static ConfigEntry<float> CreatureOptimizationRestAiInterval;
    internal static ConfigEntry<bool> EnableFarTamedCreatureThrottling;
    internal static ConfigEntry<float> CreatureOptimizationFarDistance;
    internal static ConfigEntry<float> CreatureOptimizationFarAiInterval;
    /// <summary>
    /// Per-species deer, hare and seal entries. Each group is bound on a single line in Initialize.
    /// Hare and seal each add a grow-time entry that deer lacks.
    /// </summary>
    internal static ConfigEntry<bool> EnableDeerTaming;
    internal static ConfigEntry<string> DeerFoods;
    internal static ConfigEntry<float> DeerTamingTime;
    internal static ConfigEntry<float> DeerFedDuration;
    internal static ConfigEntry<int> DeerMaxCreatures;
    internal static ConfigEntry<float> DeerPregnancyChance;
    internal static ConfigEntry<float> DeerPregnancyDuration;
    internal static ConfigEntry<bool> EnableHareTaming;
    internal static ConfigEntry<string> HareFoods;
    internal static ConfigEntry<float> HareTamingTime;
    internal static ConfigEntry<float> HareFedDuration;
    internal static ConfigEntry<int> HareMaxCreatures;
    internal static ConfigEntry<float> HarePregnancyChance;
    internal static ConfigEntry<float> HarePregnancyDuration;
    internal static ConfigEntry<float> HareGrowTime;
    internal static ConfigEntry<bool> EnableSealTaming;
    internal static ConfigEntry<string> SealFoods;
    internal static ConfigEntry<float> SealTamingTime;
    internal static ConfigEntry<float> SealFedDuration;
    internal static ConfigEntry<int> SealMaxCreatures;
    internal static ConfigEntry<float> SealPregnancyChance;
    internal static ConfigEntry<float> SealPregnancyDuration;
    internal static ConfigEntry<float> SealGrowTime;
    internal static ConfigEntry<bool> EnableBuildableKvastur;
    internal static ConfigEntry<float> KvasturHealth;
    internal static ConfigEntry<float> KvasturDamageMultiplier;
    internal static ConfigEntry<float> KvasturRoamRange;
    internal static ConfigEntry<float> KvasturRetaliationSeconds;
    /// <summary>
    /// Mutation entries. None of them has a SettingChanged handler in this class, so a live edit
    /// triggers no reapply from here.
    /// </summary>
    internal static ConfigEntry<bool> EnableMinorMutations;
    internal static ConfigEntry<float> MutationBaseChancePercent;
    internal static ConfigEntry<float> MutationChancePerStarPercent;
    internal static ConfigEntry<bool> MutationsAffectBosses;
    internal static ConfigEntry<bool> EnableRobustMutation;
    internal static ConfigEntry<float> MutationRobustHealthPercent;
    internal static ConfigEntry<bool> EnableFerociousMutation;
    internal static ConfigEntry<float> MutationFerociousDamagePercent;
    internal static ConfigEntry<bool> EnableSwiftMutation;
    internal static ConfigEntry<float> MutationSwiftSpeedPercent;
    internal static ConfigEntry<bool> EnableResistantMutation;
    internal static ConfigEntry<float> MutationVisualScalePercent;
    internal static ConfigEntry<string> MutationExcludedPrefabs;
    /// <summary>
    /// Diagnostics entries are bound without Sync, so each machine keeps its own local values for
    /// them.
    /// </summary>
    internal static ConfigEntry<bool> DiagnosticsEnabled;
    internal static ConfigEntry<bool> WriteReportsOnWorldLoad;
    internal static ConfigEntry<bool> StrictIdentityAudit;
    internal static ConfigEntry<bool> IncludeUnmanagedCreaturesInReports;
    internal static ConfigEntry<bool> VerboseDiagnosticLogging;
    internal static ConfigEntry<string> DiagnosticPrefabFilter;

    /// <summary>
    /// Must run once before any field is read and before either boss getter is expected to see
    /// overrides. Each call subscribes the change handlers again, so Reset has to run between two
    /// Initialize calls or each handler would fire twice per change. The binding order below also
    /// decides the order of sections and keys that BepInEx writes to the .cfg file.
    /// </summary>
    internal static void Initialize(Launch plugin)
    {
        // BepInEx reads any persisted value from the .cfg when binding, so the true default here
        // applies only to a fresh config file.
        LockConfiguration = plugin.Config.Bind(
            "00 - Server",
            "Lock Configuration",
            true,
            "When enabled, Monster Mayhem gameplay configuration is authoritative on the server.");
        // Registered as the locking entry before any Sync call, so the bridge has its lock switch
        // before gameplay entries are added.
        SolriTia.Networking.ServerSyncBridge.AddLockingConfigEntry(LockConfiguration);

        // The Sync pattern wraps Bind inline. Bind creates or loads the entry, Sync registers it
        // with the bridge and returns the same object, which the field keeps.
        EnableCreatureRules = Sync(plugin.Config.Bind(
            "10 - Creature Systems",
            "Enable Monster Stat and Drop Rules",
            true,
            "Apply Monster Mayhem and migrated BAO creature health/stat/drop rules. Requires a full game/server restart after changing."));

        EnableResistanceOverhaul = Sync(plugin.Config.Bind(
            "10 - Creature Systems",
            "Enable Resistance Overhaul",
            true,
            "Apply Monster Mayhem as the final creature DamageModifiers/Spirit authority. Requires a full game/server restart after changing."));

        // Only the entry is stored here. Its description warns that changes need a full restart,
        // because the value is consumed elsewhere at startup.
        EnableSpawnOverhaul = Sync(plugin.Config.Bind(
            "10 - Creature Systems",
            "Enable Spawn Overhaul",
            true,
            "Apply the Monster Mayhem Golden Master to global SpawnSystem lists. Existing vanilla rows are edited in place and new rows are append-only. Requires a full game/server restart after changing."));

        EnableEventOverhaul = Sync(plugin.Config.Bind(
            "10 - Creature Systems",
            "Enable Random Event Overhaul",
            true,
            "Apply Monster Mayhem RandomEvent edits/additions. PersistentEvent and AltBiome data remain native/audited. Requires a full game/server restart after changing."));

        EnableBossAttackRules = Sync(plugin.Config.Bind(
            "10 - Creature Systems",
            "Enable Boss Attack Rules",
            true,
            "Apply BossAttackDefinitions ADD/EDIT/REMOVE rules and native HP phase gates. Requires a full game/server restart after changing."));

        EnableGeneratedCreatureSpawners = Sync(plugin.Config.Bind(
            "10 - Creature Systems",
            "Enable Generated CreatureSpawner Prefabs",
            true,
            "Register Monster Mayhem generated CreatureSpawner prefabs. Requires a full game/server restart after changing."));

        EnableEggHatching = Sync(plugin.Config.Bind(
            "10 - Creature Systems",
            "Enable Egg Hatching",
            true,
            "Apply Monster Mayhem egg hatch mappings. Requires a full game/server restart after changing."));

        EnableGrowth = Sync(plugin.Config.Bind(
            "10 - Creature Systems",
            "Enable Young Creature Growth",
            true,
            "Apply Monster Mayhem Growup mappings for young creatures. Requires a full game/server restart after changing."));

        // The upper bound of 20 is enforced by clamping when the .cfg is read. A stored 0 becomes
        // 1, which its description treats as the minimum number of connected players.
        MinimumPlayersForRaids = Sync(plugin.Config.Bind(
            "10 - Creature Systems",
            "Minimum Players For Random Events",
            2,
            new ConfigDescription(
                "Minimum connected players required before a multiplayer RandomEvent may start. Single-player is never blocked.",
                new AcceptableValueRange<int>(1, 20))));


        // First entry of the "20 - Boss Combat" section. The per-boss stat entries go under a
        // separate "21 - Boss Base Stats" section that BindBossStatTuning creates.
        EnableBossCombatProfiles = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Enable Boss Combat Profiles",
            true,
            "Enable MM's owner-authoritative boss runtime layer: modest group scaling and disengaged regeneration. Does not replace resistance/drop/spawn systems."));

        EnableBossGroupScaling = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Enable Nearby Player Scaling",
            true,
            "Scale each boss once from the number of living players near it. The scale is snapshotted in the boss ZDO and does not rebuild prefab stats."));

        // The default of 10 and its 0..20 range are the only limits set here. How the percentage
        // combines with the player count and the cap below is decided by the code that reads it.
        BossHealthPerExtraPlayerPercent = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Health Per Extra Player Percent",
            10f,
            new ConfigDescription(
                "Additional boss max health per nearby player after the first. Intentionally modest.",
                new AcceptableValueRange<float>(0f, 20f))));

        // Same 0..20 range as the health percentage, with a lower default of 5.
        BossDamagePerExtraPlayerPercent = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Damage Per Extra Player Percent",
            5f,
            new ConfigDescription(
                "Additional boss outgoing damage per nearby player after the first.",
                new AcceptableValueRange<float>(0f, 20f))));

        // Upper bound of 20 matches the per-player entries. Even a large player count cannot push
        // this cap entry itself above 20 percent.
        BossScalingMaxBonusPercent = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Maximum Group Scaling Bonus Percent",
            20f,
            new ConfigDescription(
                "Maximum total health and damage bonus produced by MM group scaling.",
                new AcceptableValueRange<float>(0f, 20f))));

        // Radius in the range 10..250, default 100. Only the value is held here; the player
        // counting happens in the boss runtime code.
        BossScalingPlayerRadius = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Player Count Radius",
            100f,
            new ConfigDescription(
                "Radius around a boss used to snapshot living players for MM group scaling.",
                new AcceptableValueRange<float>(10f, 250f))));

        // Toggle for regeneration, paired with the three numeric entries that follow: rate, delay
        // and engagement radius.
        EnableBossRegeneration = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Enable Disengaged Regeneration",
            true,
            "Allow damaged bosses to regenerate only after combat engagement has ended. Any target, nearby living player or new damage stops the regeneration timer."));

        // A fractional percent with a 0..2 range. The 0.15 default is far below the upper bound.
        BossRegenerationPercentPerSecond = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Regeneration Percent Per Second",
            0.15f,
            new ConfigDescription(
                "Percent of current boss max health restored per second while fully disengaged.",
                new AcceptableValueRange<float>(0f, 2f))));

        // A value of 0 is allowed by the range, which removes any delay after disengagement.
        BossRegenerationDelaySeconds = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Regeneration Delay Seconds",
            15f,
            new ConfigDescription(
                "Seconds after the last combat engagement before boss regeneration may start.",
                new AcceptableValueRange<float>(0f, 120f))));

        // A value of 0 is allowed, so the radius check can be set to cover no area at all.
        BossRegenerationEngagementRadius = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Regeneration Engagement Radius",
            30f,
            new ConfigDescription(
                "A living player inside this radius keeps regeneration stopped even when vanilla AI temporarily has no target.",
                new AcceptableValueRange<float>(0f, 100f))));

        // Bound before Boss Difficulty, although Reset nulls it alongside the phase toggle.
        EnableBossBattleCurses = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Enable Boss Battle Curses",
            true,
            "Once per boss encounter at 50% HP, apply 20-second boss battle curses to players within 60m. Separate from Forsaken Power Curses; does not affect FrozenKing."));


        // AcceptableValueList makes BepInEx replace any value outside the list with the list's
        // first element. A misspelled value in the .cfg therefore becomes "Accessible", and
        // reordering this list would change that fallback.
        BossDifficulty = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Boss Difficulty",
            "Standard",
            new ConfigDescription(
                "Accessible, Standard or Challenge. Applies a modest boss health/damage factor; chosen at boss initialization.",
                new AcceptableValueList<string>("Accessible", "Standard", "Challenge"))));

        // Binding the per-boss entries here, inside Initialize, fills the override maps before any
        // boss initialization can query them. Until this runs, both getters return authored values
        // and 1f.
        BindBossStatTuning(plugin);
        EnableBossPhases = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Enable Boss Health Phases",
            true,
            "Persist highest reached phase at 75/50/25% HP. New attacks unlock at 75/50%; Enrage for 6 seconds at 75/50%, permanent at 25%. Phases do not regress."));

        // Stored as one free-form string. This class does not parse or validate its
        // BossPrefab:AttackPrefab format.
        BossAttackTestOverrides = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "DEV Boss Attack Test Overrides",
            string.Empty,
            "DEV ONLY. Temporary HP-gate overrides formatted BossPrefab:AttackPrefab;... . Used by host mm_boss_test before spawning a boss; synchronized to clients (including AI owners). Clear after testing. Changes do not force AI cooldown/range/target behavior."));
        // Wipes a persisted override on every startup so old test gates never carry over into a
        // new session.
        if (!string.IsNullOrEmpty(BossAttackTestOverrides.Value))
        {
            // The subscription below is added after this assignment. Clearing the value here
            // therefore raises SettingChanged with no handler attached and does not call
            // ReapplyTestOverrides.
            BossAttackTestOverrides.Value = string.Empty;
        }
        // From here on, every change to the string, including a synced change arriving later,
        // calls BossAttackPhaseService.ReapplyTestOverrides.
        BossAttackTestOverrides.SettingChanged += OnBossAttackTestOverridesChanged;

        EnableBossEnrage = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Enable Enrage On Phase Change",
            true,
            "Apply a timed Enrage on reaching 75% and 50% HP, then permanent Enrage from 25% HP until death. FrozenKing uses its authored final phase."));

        // Range 0..100 percent. The default of 10 applies to both the timed and the permanent
        // Enrage, per its description.
        BossEnrageDamagePercent = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Enrage Damage Percent",
            10f,
            new ConfigDescription(
                "Extra outgoing damage while a six-second or permanent Enrage is active.",
                new AcceptableValueRange<float>(0f, 100f))));

        // Range 1..30 seconds. A value of 0 is impossible, so a timed Enrage always lasts at least
        // one second.
        BossEnrageBurstSeconds = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Enrage Burst Duration Seconds",
            6f,
            new ConfigDescription(
                "Duration of Enrage at 75% and 50% HP. At 25% the effect is permanent.",
                new AcceptableValueRange<float>(1f, 30f))));

        // A plain string default. It is not checked against the prefab list here, and its
        // description calls a missing VFX diagnostic-only.
        BossEnrageVfxPrefab = Sync(plugin.Config.Bind(
            "20 - Boss Combat",
            "Enrage VFX Prefab ID",
            "vfx_bmm_boss_enrage",
            "Optional exact ZNetScene VFX prefab ID. Shared by the timed and permanent Enrage StatusEffects. Use a looping attached effect whose lifetime is controlled by the status (not fixed TimedDestruction). Missing VFX is diagnostic-only."));

        // Its handler is attached near the end of Initialize, together with the other taming
        // toggles, not right after this bind.
        EnableTaming = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Enabled",
            true,
            "Enable vanilla Tameable mechanics configured by Monster Mayhem: feeding, capability-based stances, breeding and growth integration. This is not a player skill. Runtime stance/feeding gates stop immediately when disabled; structural tame/breeding changes require a full game/server restart."));

        // The description string is built from three literals joined with +, which the compiler
        // folds into one constant.
        EnableTamedMonsterCommandFearStabilization = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Stabilize Tamed MonsterAI Stay Follow Fear",
            true,
            "Owner-only, per-native-AI-tick suppression of non-environmental flee decisions for tamed MonsterAI " +
            "in Stay/Follow. Flags are restored immediately after the tick; fire/lava/water avoidance, wild AI, " +
            "bosses and OdinHorse remain unchanged."));

        // Bound and synced but, unlike the toggles around it, given no SettingChanged handler in
        // this class.
        EnableJuvenileGrowthPause = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Enable Juvenile Growth Pause",
            true,
            "Allow players to pause or resume growth of tamed juveniles with vanilla Growup via Ctrl+Alt+Use. " +
            "The state and pause interval are saved in ZDO; only the creature's authenticated network owner can change it."));

        // Unlike the taming toggles, this one subscribes its own handler immediately after
        // binding.
        EnableContainerFeeding = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Enable Animal Container Feeding",
            true,
            "Allow tameable creatures to consume valid food from explicitly enabled normal containers."));
        // Any change, on or off, calls AnimalFeedRuntime.ReconcileContainerFeeding, which works
        // out the new state itself.
        EnableContainerFeeding.SettingChanged += OnContainerFeedingChanged;

        // Search range 2..100, default 12. It is kept well above the interaction range of 0.75..10
        // below, so an animal finds a container before it is close enough to take food.
        ContainerSearchRange = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Container Feeding Search Range",
            12f,
            new ConfigDescription(
                "Maximum search distance for feeding containers.",
                new AcceptableValueRange<float>(2f, 100f))));

        ContainerInteractRange = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Container Feeding Interaction Range",
            2.25f,
            new ConfigDescription(
                "Direct access distance required before food is removed.",
                new AcceptableValueRange<float>(0.75f, 10f))));

        // The 0.5 second floor limits how often each animal can search, whatever is written to the
        // .cfg.
        ContainerSearchInterval = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Container Feeding Search Interval",
            3f,
            new ConfigDescription(
                "Seconds between container searches per animal.",
                new AcceptableValueRange<float>(0.5f, 60f))));

        // 0 is within range and, per the description, turns the bonus off entirely.
        UntamedFeedTamingBonusSeconds = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Successful Feeding Progress Bonus",
            5f,
            new ConfigDescription(
                "Additional vanilla taming progress in seconds per successful container feeding. 0 disables.",
                new AcceptableValueRange<float>(0f, 120f))));

        // 0 is allowed and gives a retaliation window of zero seconds.
        TamedRetaliationSeconds = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Defensive Retaliation Time",
            10f,
            new ConfigDescription(
                "Seconds a Roam/Stay/Follow tame may retaliate against its direct attacker.",
                new AcceptableValueRange<float>(0f, 60f))));

        DefensiveRetaliationRadius = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Defensive Retaliation Radius",
            8f,
            new ConfigDescription(
                "Maximum local pursuit distance for defensive retaliation in Roam/Stay.",
                new AcceptableValueRange<float>(2f, 40f))));

        FollowDistance = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Follow Distance",
            3.2f,
            new ConfigDescription(
                "Preferred distance from the player while using Follow or Protect.",
                new AcceptableValueRange<float>(1f, 12f))));

        // Defaults to false. The two entries after it are bound and synced whatever its value.
        EnableSafeTransportStallRecovery = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Enable Safe Transport Stall Recovery",
            false,
            "Experimental: for non-combat/juvenile Follow using MM's manual movement, pause briefly after a prolonged lack of movement rather than retry MoveTo every AI tick. No teleport, path override, new AI or extra ZDO state. Disabled by default until multiplayer testing."));

        // 2..20 seconds of standing still before a stuck transport is paused.
        SafeTransportStallSeconds = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Transport Stall Detection Seconds",
            5f,
            new ConfigDescription(
                "Stationary time before MM pauses a stuck safe transport request.",
                new AcceptableValueRange<float>(2f, 20f))));

        // 0.25..5 second pause before the retry. Its default of 1 sits near the low end.
        SafeTransportRetryPauseSeconds = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Transport Retry Pause Seconds",
            1f,
            new ConfigDescription(
                "Short owner-side pause before retrying the existing vanilla route.",
                new AcceptableValueRange<float>(0.25f, 5f))));

        FollowCombatRadius = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Follow Retaliation Radius",
            10f,
            new ConfigDescription(
                "Maximum distance from the followed player for defensive retaliation in Follow.",
                new AcceptableValueRange<float>(3f, 40f))));

        // Detection radius 3..50, default 12. It pairs with the pursuit radius below (5..80,
        // default 20), but the ranges overlap, so nothing here stops pursuit being set smaller
        // than detection.
        GuardRadius = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Guard Detection Radius",
            12f,
            new ConfigDescription(
                "Radius around the Guard anchor in which combat-capable tames may proactively acquire enemies.",
                new AcceptableValueRange<float>(3f, 50f))));

        GuardPursuitRadius = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Guard Pursuit Radius",
            20f,
            new ConfigDescription(
                "Maximum distance from the Guard anchor a tame may pursue an enemy before returning.",
                new AcceptableValueRange<float>(5f, 80f))));

        ProtectCombatRadius = Sync(plugin.Config.Bind(
            "30 - Creature Taming",
            "Protect Combat Radius",
            20f,
            new ConfigDescription(
                "Maximum distance from the protected player for Protect combat targets.",
                new AcceptableValueRange<float>(5f, 80f))));

        // The description says enabling needs a world reload. The handler still passes the new
        // value to the door sensor service at once.
        EnableMonsterDoorInteraction = Sync(plugin.Config.Bind(
            "12 - Monster AI",
            "Enable Monster Door Interaction",
            true,
            "Restore owner-authoritative door sensors for supported humanoid monsters. Only configured doors and creatures may interact; respects wards and keyed doors. Requires world reload after enabling."));
        // Passes the new value straight through, so the handler reacts to both enabling and
        // disabling.
        EnableMonsterDoorInteraction.SettingChanged += OnMonsterDoorInteractionChanged;

        EnableMonsterClimbing = Sync(plugin.Config.Bind(
            "12 - Monster AI",
            "Enable Monster Climbing (BMM)",
            true,
            "Owner-authoritative obstacle/ledge assistance managed exclusively by BMM. Synchronized by BMM ServerSync; disabled when this option is false."));
        // Only a switch to false does anything. Switching back on leaves the services to resume on
        // their own.
        EnableMonsterClimbing.SettingChanged += OnMonsterClimbingChanged;

        // Probe interval 0.05..0.75 seconds. It is read by the climbing code, and no handler here
        // reacts to its changes.
        MonsterClimbCheckInterval = Sync(plugin.Config.Bind(
            "12 - Monster AI",
            "Monster Climbing Check Interval",
            0.15f,
            new ConfigDescription(
                "Seconds between conditional obstacle physics probes.",
                new AcceptableValueRange<float>(0.05f, 0.75f))));

        EnableMonsterPathRecovery = Sync(plugin.Config.Bind(
            "12 - Monster AI",
            "Enable Conservative Path Recovery",
            false,
            "Experimental: owner-only brief side-step after a grounded MonsterAI repeatedly stalls or native FindPath fails. No target or path overrides; excluded for bosses, tames and event/hunt creatures."));
        // Handler resets the path recovery service state only when the option is turned off.
        EnableMonsterPathRecovery.SettingChanged += OnMonsterPathRecoveryChanged;

        EnableSafeLedgeDescent = Sync(plugin.Config.Bind(
            "12 - Monster AI",
            "Enable Safe Ledge Descent (BMM)",
            true,
            "After a successful BMM climb, attempt a bounded descent to the remembered takeoff ground only if stranded. Owner-side, no teleport and no boss/tame/hunt/event AI changes."));
        // Handler resets descent state only when turned off. The climbing handler also resets it
        // when climbing is turned off.
        EnableSafeLedgeDescent.SettingChanged += OnSafeLedgeDescentChanged;

        EnableConservativeTargetHysteresis = Sync(plugin.Config.Bind(
            "12 - Monster AI",
            "Enable Conservative Target Hysteresis",
            true,
            "Owner-only target stability for ordinary wild MonsterAI. Retain a recently sensed living enemy if within 20% of the nearest new target. Bosses, tames, hunts and event creatures are excluded; native detection still runs."));

        EnableDestructibleObstacleTargeting = Sync(plugin.Config.Bind(
            "12 - Monster AI",
            "Enable Destructible Obstacle Targeting",
            true,
            "Owner-only: when an ordinary wild MonsterAI is stuck pursuing a nearby player, temporarily prioritize an actually blocking destructible Piece/StaticTarget. Uses native attacks; excludes bosses, events, tames and OdinHorse."));

        // Carries no handler. Per its description, changes take effect only after a restart.
        EnableProceduralMinibosses = Sync(plugin.Config.Bind(
            "13 - Procedural Minibosses",
            "Enable Procedural Minibosses",
            true,
            "Promote eligible wild MonsterAI by three levels (up to level 7), boss HUD, two distinct mandatory mutations. Configurable outdoor visual bonus; no BMM visual increase in high-altitude dungeons. Requires restart."));

        // A single comma-separated string of exact IDs. Splitting and matching happen in the code
        // that reads it, not here.
        MinibossPrefabIds = Sync(plugin.Config.Bind(
            "13 - Procedural Minibosses",
            "Eligible Prefab IDs",
            "Greydwarf_Elite,Troll,TrollOutcast_bal,TrollBrute_bal,TrollUndead_bal,Draugr_Elite,SkeletonElite_bal,Skeleton_Poison,Abomination,Fenring,StoneGolem,Bjorn,GoblinBrute,GoblinShaman,SeekerBrute,Serpent,SerpentBlood_bal,DeepSeaSerpent_bal,Frostbjorn_bal,Wraith,Greydwarf_Shaman,Hatchling,Wolf,Ulv,Fenring_Cultist,Fenring_Brute_bal,Goleming_bal,CorpseCollector_bal,Habrok_bal,Greydwarf_Crusher_bal,Greydwarf_Frozen_bal,Greydwarf_Moss_bal,Greydwarf_Scorched_bal,GreylingElite_bal,BullFrog_bal,Unbjorn,PolarBear_bal,BonemawSerpent,FallenValkyrie,Charred_Twitcher,Charred_Mage,Charred_Melee,Lox,Asksvin",
            "Exact comma-separated vanilla/BMM prefab IDs allowed to become minibosses. No per-prefab cloning."));

        // Only the range 0..20 and default 1 are enforced here. The per-star scaling stated in the
        // description is computed elsewhere.
        MinibossChancePercent = Sync(plugin.Config.Bind(
            "13 - Procedural Minibosses",
            "Promotion Chance Percent",
            1f,
            new ConfigDescription(
                "Per-star miniboss chance: level 2=1%, level 3=2%, level 4=3%, etc. Level 1 never qualifies. Existing server .cfg values override this default.",
                new AcceptableValueRange<float>(0f, 20f))));

        // The integer range 2..7 makes a level-1 creature unable to meet the minimum through
        // configuration.
        MinibossMinLevel = Sync(plugin.Config.Bind(
            "13 - Procedural Minibosses",
            "Minimum Creature Level",
            2,
            new ConfigDescription(
                "Minimum level for promotion, at least 2 (one star).",
                new AcceptableValueRange<int>(2, 7))));

        MinibossMinimumSeparation = Sync(plugin.Config.Bind(
            "13 - Procedural Minibosses",
            "Minimum Nearby Separation",
            80f,
            new ConfigDescription(
                "Best-effort distance to other loaded minibosses when a promotion rolls; not a cross-zone global cap.",
                new AcceptableValueRange<float>(20f, 300f))));

        // Range 0..10000. A value of 0 removes the exclusion zone around the origin.
        MinibossMinimumDistanceFromCenter = Sync(plugin.Config.Bind(
            "13 - Procedural Minibosses",
            "Minimum Distance From World Center",
            1000f,
            new ConfigDescription(
                "No new miniboss promotions within this horizontal XZ radius from world origin (0,0). Evaluated only on the original owner promotion roll; persisted minibosses are unaffected by later config changes. Requires restart for new instances.",
                new AcceptableValueRange<float>(0f, 10000f))));

        // Range 0..50 percent, default 25.
        MinibossExtraVisualScalePercent = Sync(plugin.Config.Bind(
            "13 - Procedural Minibosses",
            "Outdoor Visual Size Bonus Percent",
            25f,
            new ConfigDescription(
                "Additional cosmetic size above vanilla LevelEffects: 0..50%. NEVER applied to minibosses spawned at Y >= 2000 (dungeon altitude). Does not change collider or root; takes effect on new runtime instances.",
                new AcceptableValueRange<float>(0f, 50f))));

        // Toggle for the whole optimization feature. It and the two sub-toggles below share one
        // handler that calls ReapplyConfiguration.
        EnableTamedCreatureOptimization = Sync(plugin.Config.Bind(
            "35 - Creature Performance",
            "Enable Tamed Creature Optimization",
            true,
            "Throttle owner-side BaseAI.UpdateAI for safe idle/far MM tame states. If anwo.IdleBeasts is installed, Monster Mayhem yields this feature completely and does not patch BaseAI.UpdateAI."));
        // Attached right after binding, so any live edit of this toggle reapplies the optimization
        // service configuration.
        EnableTamedCreatureOptimization.SettingChanged += OnCreatureOptimizationChanged;

        EnableIdleTamedCreatureRest = Sync(plugin.Config.Bind(
            "35 - Creature Performance",
            "Rest Idle Tamed Creatures",
            true,
            "Allow managed land tames in Roam/Stay to enter a low-frequency AI rest state when idle and no player is nearby. Follow/Protect never rest; Guard never rests."));
        // Same handler as the master toggle, so changing either one re-evaluates the whole
        // optimization configuration.
        EnableIdleTamedCreatureRest.SettingChanged += OnCreatureOptimizationChanged;

        // A Roam/Stay tame rests only if every living player is farther than this distance. Range
        // 5..100, default 20.
        CreatureOptimizationRestPlayerDistance = Sync(plugin.Config.Bind(
            "35 - Creature Performance",
            "Rest Player Distance",
            20f,
            new ConfigDescription(
                "A Roam/Stay tame may rest only when every living player is farther than this distance.",
                new AcceptableValueRange<float>(5f, 100f))));

        CreatureOptimizationIdleSeconds = Sync(plugin.Config.Bind(
            "35 - Creature Performance",
            "Idle Seconds Before Rest",
            5f,
            new ConfigDescription(
                "Seconds without combat/feeding/follow activity before a safe Roam/Stay tame may rest.",
                new AcceptableValueRange<float>(1f, 120f))));

        // Rest interval 0.25..5 seconds. The far interval below is 0.05..2, so a resting tame
        // updates less often than a far one at their defaults of 1 and 0.25.
        CreatureOptimizationRestAiInterval = Sync(plugin.Config.Bind(
            "35 - Creature Performance",
            "Rest AI Interval",
            1f,
            new ConfigDescription(
                "Seconds between BaseAI.UpdateAI turns while a tame is resting. Periodic turns preserve danger/food checks.",
                new AcceptableValueRange<float>(0.25f, 5f))));

        EnableFarTamedCreatureThrottling = Sync(plugin.Config.Bind(
            "35 - Creature Performance",
            "Throttle Far Tamed Creatures",
            true,
            "Reduce owner-side BaseAI.UpdateAI frequency for safe managed land tames far from every player. Follow/Protect remain full-speed."));
        // Third toggle sharing OnCreatureOptimizationChanged. The distance and interval entries
        // after it do not trigger a reapply when edited.
        EnableFarTamedCreatureThrottling.SettingChanged += OnCreatureOptimizationChanged;

        // Far distance 20..200, default 50. Its floor equals the rest distance's default of 20.
        CreatureOptimizationFarDistance = Sync(plugin.Config.Bind(
            "35 - Creature Performance",
            "Far Distance",
            50f,
            new ConfigDescription(
                "Distance from every living player before safe tames may use Far AI throttling.",
                new AcceptableValueRange<float>(20f, 200f))));

        CreatureOptimizationFarAiInterval = Sync(plugin.Config.Bind(
            "35 - Creature Performance",
            "Far AI Interval",
            0.25f,
            new ConfigDescription(
                "Seconds between BaseAI.UpdateAI turns for far safe tames.",
                new AcceptableValueRange<float>(0.05f, 2f))));
        // All seven deer entries are bound on this one line in the order toggle, foods, taming
        // time, fed duration, population limit, pregnancy chance, pregnancy duration. The
        // pregnancy chance is a 0..1 fraction, not a percent, so the default 0.33 means 33
        // percent.
        EnableDeerTaming = Sync(plugin.Config.Bind("31 - Deer", "Enable Deer Taming", true, "Make vanilla Deer tameable and breedable. Deer + Stag_bal produce DeerFawn_bal; DeerFawn growth resolves to Deer/Stag through Monster Mayhem growth rules.")); DeerFoods = Sync(plugin.Config.Bind("31 - Deer", "Deer Food Prefabs", "Raspberry,Blueberries,Carrot,Turnip,Mushroom,Cloudberry,Onion", "Comma-separated item prefab IDs accepted by Deer.")); DeerTamingTime = Sync(plugin.Config.Bind("31 - Deer", "Deer Taming Time", 1500f, new ConfigDescription("Vanilla tame progress time in seconds.", new AcceptableValueRange<float>(1f, 20000f)))); DeerFedDuration = Sync(plugin.Config.Bind("31 - Deer", "Deer Fed Duration", 600f, new ConfigDescription("Fed duration in seconds.", new AcceptableValueRange<float>(1f, 10000f)))); DeerMaxCreatures = Sync(plugin.Config.Bind("31 - Deer", "Deer Breeding Population Limit", 6, new ConfigDescription("Maximum nearby deer-family creatures for breeding checks.", new AcceptableValueRange<int>(1, 50)))); DeerPregnancyChance = Sync(plugin.Config.Bind("31 - Deer", "Deer Pregnancy Chance", 0.33f, new ConfigDescription("Pregnancy chance per vanilla breeding check.", new AcceptableValueRange<float>(0f, 1f)))); DeerPregnancyDuration = Sync(plugin.Config.Bind("31 - Deer", "Deer Pregnancy Duration", 180f, new ConfigDescription("Pregnancy duration in seconds.", new AcceptableValueRange<float>(1f, 10000f))));
        // Hare uses the same layout as deer plus a final grow-time entry (1..30000 seconds,
        // default 2500). Its pregnancy chance default of 0.4 is also a 0..1 fraction.
        EnableHareTaming = Sync(plugin.Config.Bind("32 - Hare", "Enable Hare Taming", true, "Make vanilla Hare tameable and breedable. Hare produces Bunny_bal; Bunny_bal grows into Hare.")); HareFoods = Sync(plugin.Config.Bind("32 - Hare", "Hare Food Prefabs", "Carrot,Turnip,Mushroom,MushroomYellow,Cloudberry,Onion", "Comma-separated item prefab IDs accepted by Hare.")); HareTamingTime = Sync(plugin.Config.Bind("32 - Hare", "Hare Taming Time", 1200f, new ConfigDescription("Vanilla tame progress time in seconds.", new AcceptableValueRange<float>(1f, 20000f)))); HareFedDuration = Sync(plugin.Config.Bind("32 - Hare", "Hare Fed Duration", 450f, new ConfigDescription("Fed duration in seconds.", new AcceptableValueRange<float>(1f, 10000f)))); HareMaxCreatures = Sync(plugin.Config.Bind("32 - Hare", "Hare Breeding Population Limit", 12, new ConfigDescription("Maximum nearby Hare/Bunny family creatures for breeding checks.", new AcceptableValueRange<int>(1, 50)))); HarePregnancyChance = Sync(plugin.Config.Bind("32 - Hare", "Hare Pregnancy Chance", 0.4f, new ConfigDescription("Pregnancy chance per vanilla breeding check.", new AcceptableValueRange<float>(0f, 1f)))); HarePregnancyDuration = Sync(plugin.Config.Bind("32 - Hare", "Hare Pregnancy Duration", 120f, new ConfigDescription("Pregnancy duration in seconds.", new AcceptableValueRange<float>(1f, 10000f)))); HareGrowTime = Sync(plugin.Config.Bind("32 - Hare", "Bunny Grow Time", 2500f, new ConfigDescription("Seconds for Bunny_bal to grow into Hare.", new AcceptableValueRange<float>(1f, 30000f))));
        // Seal uses the same layout as hare, including a grow-time entry with default 3000. The
        // food list default is one comma-separated string of exact item IDs.
        EnableSealTaming = Sync(plugin.Config.Bind("33 - Seal", "Enable Seal Taming", true, "Enable vanilla Tameable/breeding mechanics for Seal / Seal_Pup when those prefabs are available from Absolute Overhaul/Valheim content.")); SealFoods = Sync(plugin.Config.Bind("33 - Seal", "Seal Food Prefabs", "Fish1,Fish2,Fish3,Fish4,Fish5,Fish6,Fish7,Fish8,Fish9,Fish10,Fish11,Fish12,FishRaw", "Comma-separated item prefab IDs accepted by Seal.")); SealTamingTime = Sync(plugin.Config.Bind("33 - Seal", "Seal Taming Time", 1800f, new ConfigDescription("Vanilla tame progress time in seconds.", new AcceptableValueRange<float>(1f, 20000f)))); SealFedDuration = Sync(plugin.Config.Bind("33 - Seal", "Seal Fed Duration", 600f, new ConfigDescription("Fed duration in seconds.", new AcceptableValueRange<float>(1f, 10000f)))); SealMaxCreatures = Sync(plugin.Config.Bind("33 - Seal", "Seal Breeding Population Limit", 5, new ConfigDescription("Maximum nearby seals for breeding checks.", new AcceptableValueRange<int>(1, 50)))); SealPregnancyChance = Sync(plugin.Config.Bind("33 - Seal", "Seal Pregnancy Chance", 0.33f, new ConfigDescription("Pregnancy chance per breeding check.", new AcceptableValueRange<float>(0f, 1f)))); SealPregnancyDuration = Sync(plugin.Config.Bind("33 - Seal", "Seal Pregnancy Duration", 120f, new ConfigDescription("Pregnancy duration in seconds.", new AcceptableValueRange<float>(1f, 10000f)))); SealGrowTime = Sync(plugin.Config.Bind("33 - Seal", "Seal Pup Grow Time", 3000f, new ConfigDescription("Seconds for Seal_Pup to grow into Seal.", new AcceptableValueRange<float>(1f, 30000f))));
        // Bound and synced but has no handler. Its description says a full restart is needed after
        // a change.
        EnableBuildableKvastur = Sync(plugin.Config.Bind(
            "34 - Kvastur",
            "Enable Buildable Kvastur",
            true,
            "Expose MM-owned Kvastur_bal in the Hammer. The build cost prefers BAO KvasturCharm_bal x1 when available and otherwise falls back to Wood x1; no crafting station is required. The network prefab is always registered for existing-world/save compatibility. Requires a full game/server restart after changing."));
        KvasturHealth = Sync(plugin.Config.Bind(
            "34 - Kvastur",
            "Kvastur Health",
            100f,
            new ConfigDescription(
                "Base health of the decorative Kvastur_bal.",
                new AcceptableValueRange<float>(1f, 1000f))));
        // Range 0..1, so this entry can only reduce or zero Kvastur damage, never raise it. The
        // default of 0.15 keeps 15 percent.
        KvasturDamageMultiplier = Sync(plugin.Config.Bind(
            "34 - Kvastur",
            "Kvastur Damage Multiplier",
            0.15f,
            new ConfigDescription(
                "Multiplier applied to all outgoing Kvastur_bal damage. The vanilla source attack prefab is never modified.",
                new AcceptableValueRange<float>(0f, 1f))));
        KvasturRoamRange = Sync(plugin.Config.Bind(
            "34 - Kvastur",
            "Kvastur Roam Range",
            5f,
            new ConfigDescription(
                "Local random-wander range around its placement/spawn point.",
                new AcceptableValueRange<float>(0.5f, 20f))));
        // 0 is allowed and, per its description, disables retaliation.
        KvasturRetaliationSeconds = Sync(plugin.Config.Bind(
            "34 - Kvastur",
            "Kvastur Retaliation Time",
            8f,
            new ConfigDescription(
                "Seconds after being damaged during which Kvastur_bal may fight only its attacker. 0 disables retaliation.",
                new AcceptableValueRange<float>(0f, 60f))));
        // All thirteen mutation entries are bound on this one line, in the same order as their
        // fields. The per-star percent adds to the base percent in whole percentage points; the
        // description's own example gives 5 + 5 × 5 = 30 percent at five stars.
        EnableMinorMutations = Sync(plugin.Config.Bind("40 - Minor Mutations", "Enabled", true, "Enable lightweight per-instance creature mutations. Mutation rolls are owner-authoritative, persisted in ZDO and never create or rename prefabs. Existing rolled state is not rerolled. Restart recommended after changing mutation settings.")); MutationBaseChancePercent = Sync(plugin.Config.Bind("40 - Minor Mutations", "Base Mutation Chance Percent", 5f, new ConfigDescription("Base chance that a newly resolved creature instance receives one mutation.", new AcceptableValueRange<float>(0f, 100f)))); MutationChancePerStarPercent = Sync(plugin.Config.Bind("40 - Minor Mutations", "Mutation Chance Per Star Percent", 5f, new ConfigDescription("Additional percentage points per displayed star (Character level above 1). Example: 5 stars with defaults = 5% + 25% = 30%.", new AcceptableValueRange<float>(0f, 100f)))); MutationsAffectBosses = Sync(plugin.Config.Bind("40 - Minor Mutations", "Allow Boss Mutations After First Defeat", true, "Bosses can roll mutations only after this boss encounter was defeated at least once in the current world. First progression kill remains mutation-free.")); EnableRobustMutation = Sync(plugin.Config.Bind("40 - Minor Mutations", "Enable Robust", true, "Allow Robust mutation.")); MutationRobustHealthPercent = Sync(plugin.Config.Bind("40 - Minor Mutations", "Robust Max Health Percent", 20f, new ConfigDescription("Maximum-health bonus for Robust creatures.", new AcceptableValueRange<float>(0f, 200f)))); EnableFerociousMutation = Sync(plugin.Config.Bind("40 - Minor Mutations", "Enable Ferocious", true, "Allow Ferocious mutation.")); MutationFerociousDamagePercent = Sync(plugin.Config.Bind("40 - Minor Mutations", "Ferocious Damage Percent", 10f, new ConfigDescription("Outgoing-damage bonus for Ferocious creatures.", new AcceptableValueRange<float>(0f, 100f)))); EnableSwiftMutation = Sync(plugin.Config.Bind("40 - Minor Mutations", "Enable Swift", true, "Allow Swift mutation.")); MutationSwiftSpeedPercent = Sync(plugin.Config.Bind("40 - Minor Mutations", "Swift Movement Speed Percent", 5f, new ConfigDescription("Movement-speed bonus for Swift creatures. Applies to ground, swim and flight speed fields on the spawned instance only.", new AcceptableValueRange<float>(0f, 50f)))); EnableResistantMutation = Sync(plugin.Config.Bind("40 - Minor Mutations", "Enable Resistant", true, "Allow Resistant mutation. It selects exactly one currently Normal damage modifier and raises only that modifier to SlightlyResistant. If none are Normal, a different mutation is selected.")); MutationVisualScalePercent = Sync(plugin.Config.Bind("40 - Minor Mutations", "Mutated Visual Scale Percent", 5f, new ConfigDescription("Subtle scale increase applied only to the child hierarchy object named Visual. Root transform, colliders, navmesh and physics are never scaled.", new AcceptableValueRange<float>(0f, 20f)))); MutationExcludedPrefabs = Sync(plugin.Config.Bind("40 - Minor Mutations", "Excluded Prefab IDs", string.Empty, "Optional comma-separated exact prefab IDs that must never receive MM mutations. Intended for compatibility with external affix/mutation systems. No external mod is guessed automatically."));
        // The diagnostics group starts here. None of these binds goes through Sync, so these
        // entries never reach the bridge and each client or server keeps its own debug settings.
        DiagnosticsEnabled = plugin.Config.Bind("90 - Diagnostics", "Debug Mode", false, "Enable read-only Monster Mayhem runtime diagnostics and terminal dump commands. Does not change gameplay data.");
        WriteReportsOnWorldLoad = plugin.Config.Bind("90 - Diagnostics", "Write Reports On World Load", false, "When Debug Mode is enabled, automatically write creature/drop/event reports after the final MM lifecycle and spawn reports after SpawnSystem processing.");
        // Defaults to true, unlike the other diagnostics toggles. Only the flag is stored here;
        // the audit it enables runs elsewhere.
        StrictIdentityAudit = plugin.Config.Bind("90 - Diagnostics", "Strict Prefab Identity Audit", true, "Verify that every pre-existing ZNetScene prefab keeps the same object reference, list index, GameObject.name, stable prefab hash and named-prefab mapping after MM edits.");
        IncludeUnmanagedCreaturesInReports = plugin.Config.Bind("90 - Diagnostics", "Include Unmanaged Creatures", true, "Include vanilla/other-mod Character prefabs that have no explicit MM resistance profile in creature reports.");
        VerboseDiagnosticLogging = plugin.Config.Bind("90 - Diagnostics", "Verbose Diagnostic Logging", false, "Mirror additional diagnostic summaries to the BepInEx log. Full data is always written to reports when requested.");
        // An empty string is the default. This class attaches no meaning to its contents.
        DiagnosticPrefabFilter = plugin.Config.Bind("90 - Diagnostics", "Prefab Filter", string.Empty, "Optional case-insensitive substring used by manual diagnostic commands/reports. Empty means all prefabs.");

        // These five subscriptions come last, after every toggle they observe is bound. All five
        // share OnTamingChanged, so a change to any of them runs a full TamingRuntimeService
        // reapply.
        EnableTaming.SettingChanged += OnTamingChanged;
        EnableTamedMonsterCommandFearStabilization.SettingChanged += OnTamingChanged;
        EnableDeerTaming.SettingChanged += OnTamingChanged;
        EnableHareTaming.SettingChanged += OnTamingChanged;
        EnableSealTaming.SettingChanged += OnTamingChanged;
    }

    /// <summary>
    /// Ignores sender and event args. The reconcile call works from the current config values, so
    /// the same work runs whichever way the toggle moved.
    /// </summary>
    private static void OnContainerFeedingChanged(
        object sender,
        EventArgs eventArgs)
    {
        SolriTia.Features.Taming.AnimalFeedRuntime
            .ReconcileContainerFeeding();
    }

    /// <summary>
    /// Fires on every change to the test-override string after startup and delegates the whole
    /// reapply to BossAttackPhaseService.
    /// </summary>
    private static void OnBossAttackTestOverridesChanged(object sender, EventArgs eventArgs)
    {
        BossAttackPhaseService.ReapplyTestOverrides();
    }

    /// <summary>
    /// Shared by five entries. It does not know which toggle changed and always triggers a full
    /// taming reapply.
    /// </summary>
    private static void OnTamingChanged(object sender, EventArgs eventArgs)
    {
        SolriTia.Features.Taming.TamingRuntimeService
            .ReapplyConfiguration();
    }

    /// <summary>
    /// Reads the field again, not the sender. After Reset has nulled the field, a late event passes
    /// false to the door service instead of throwing.
    /// </summary>
    private static void OnMonsterDoorInteractionChanged(object sender, EventArgs eventArgs)
    {
        SolriTia.Features.AI.MonsterDoorSensorService
            .ReconcileRuntimeConfiguration(EnableMonsterDoorInteraction != null &&
                                           EnableMonsterDoorInteraction.Value);
    }

    /// <summary>
    /// Null counts as disabled, so a late event after Reset also clears state. Turning climbing off
    /// resets both the climbing state and the safe-ledge-descent state in that order.
    /// </summary>
    private static void OnMonsterClimbingChanged(object sender, EventArgs eventArgs)
    {
        if (EnableMonsterClimbing == null || !EnableMonsterClimbing.Value)
        {
            SolriTia.Features.AI.MonsterTraversalService
                .MonsterClimbing.Reset();
            SolriTia.Features.AI.MonsterSafeLedgeDescentService.Reset();
        }
    }

    /// <summary>
    /// Reset runs only on disable or after the field is null. Enabling does nothing here.
    /// </summary>
    private static void OnMonsterPathRecoveryChanged(object sender, EventArgs eventArgs)
    {
        if (EnableMonsterPathRecovery == null || !EnableMonsterPathRecovery.Value)
            SolriTia.Features.AI.MonsterPathRecoveryService.Reset();
    }

    /// <summary>
    /// Same null-as-disabled rule as the climbing handler. This is the second of two paths that can
    /// reset descent state.
    /// </summary>
    private static void OnSafeLedgeDescentChanged(object sender, EventArgs eventArgs)
    {
        if (EnableSafeLedgeDescent == null || !EnableSafeLedgeDescent.Value)
            SolriTia.Features.AI.MonsterSafeLedgeDescentService.Reset();
    }

    /// <summary>
    /// Shared by the three optimization toggles. It always calls ReapplyConfiguration, which works
    /// from the current values instead of the changed entry.
    /// </summary>
    private static void OnCreatureOptimizationChanged(object sender, EventArgs eventArgs)
    {
        SolriTia.Features.Optimization.CreatureUpdateOptimizationService
            .ReapplyConfiguration();
    }

    /// <summary>
    /// Registers an entry with the server-sync bridge and returns the same instance, so a Bind call
    /// can be wrapped inline and assigned in one statement. Entries that skip this wrapper, such as
    /// the diagnostics group and the lock entry, are not added through AddConfigEntry.
    /// </summary>
    private static ConfigEntry<T> Sync<T>(ConfigEntry<T> entry)
    {
        SolriTia.Networking.ServerSyncBridge.AddConfigEntry(entry);
        return entry;
    }

    /// <summary>
    /// Detaches every handler Initialize attached, then drops the stored entries so a later
    /// Initialize can rebind from scratch. The null checks let it run before Initialize or twice in
    /// a row without throwing.
    /// </summary>
    internal static void Reset()
    {
        // Unsubscribing has to come before the fields are nulled below. Afterwards there would be
        // no reference left to remove the handler from, and the entry would keep calling into this
        // class.
        if (BossAttackTestOverrides != null)
            BossAttackTestOverrides.SettingChanged -= OnBossAttackTestOverridesChanged;
        if (EnableContainerFeeding != null)
            EnableContainerFeeding.SettingChanged -= OnContainerFeedingChanged;

        // All five taming subscriptions are removed one by one, matching the five += lines at the
        // end of Initialize.
        if (EnableTaming != null)
            EnableTaming.SettingChanged -= OnTamingChanged;
        if (EnableTamedMonsterCommandFearStabilization != null)
            EnableTamedMonsterCommandFearStabilization.SettingChanged -= OnTamingChanged;
        if (EnableDeerTaming != null) EnableDeerTaming.SettingChanged -= OnTamingChanged;
        if (EnableHareTaming != null) EnableHareTaming.SettingChanged -= OnTamingChanged;
        if (EnableSealTaming != null) EnableSealTaming.SettingChanged -= OnTamingChanged;
        if (EnableMonsterDoorInteraction != null)
            EnableMonsterDoorInteraction.SettingChanged -=
                OnMonsterDoorInteractionChanged;
        if (EnableMonsterClimbing != null)
            EnableMonsterClimbing.SettingChanged -= OnMonsterClimbingChanged;
        if (EnableMonsterPathRecovery != null)
            EnableMonsterPathRecovery.SettingChanged -= OnMonsterPathRecoveryChanged;
        if (EnableSafeLedgeDescent != null)
            EnableSafeLedgeDescent.SettingChanged -= OnSafeLedgeDescentChanged;
        // The three optimization toggles each get their own -=, since each was subscribed
        // separately.
        if (EnableTamedCreatureOptimization != null)
            EnableTamedCreatureOptimization.SettingChanged -= OnCreatureOptimizationChanged;
        if (EnableIdleTamedCreatureRest != null)
            EnableIdleTamedCreatureRest.SettingChanged -= OnCreatureOptimizationChanged;
        if (EnableFarTamedCreatureThrottling != null)
            EnableFarTamedCreatureThrottling.SettingChanged -= OnCreatureOptimizationChanged;

        // Chained assignment sets several fields of the same entry type to null in one statement.
        // Each chain stays within one generic type: bool entries with bool entries, float with
        // float.
        LockConfiguration = EnableCreatureRules = EnableResistanceOverhaul = null;
        EnableSpawnOverhaul = EnableEventOverhaul = EnableBossAttackRules = null;
        EnableGeneratedCreatureSpawners = EnableEggHatching = EnableGrowth = null;
        MinimumPlayersForRaids = null; EnableBossCombatProfiles = null;
        EnableBossGroupScaling = null; BossHealthPerExtraPlayerPercent = BossDamagePerExtraPlayerPercent = null;
        BossScalingMaxBonusPercent = BossScalingPlayerRadius = null;
        EnableBossRegeneration = null; BossRegenerationPercentPerSecond = BossRegenerationDelaySeconds = null;
        BossRegenerationEngagementRadius = null; EnableBossPhases = EnableBossBattleCurses = null; BossDifficulty = null;
        // Clearing the maps makes both boss getters fall back to authored HP and a 1f damage
        // factor until BindBossStatTuning runs again.
        BossBaseHealthOverrides.Clear(); BossOutgoingDamageOverrides.Clear();
        EnableBossEnrage = null; BossEnrageDamagePercent = BossEnrageBurstSeconds = null;
        // Nulled only after the test-override handler has been removed at the top of Reset.
        BossEnrageVfxPrefab = BossAttackTestOverrides = null;
        EnableTaming = EnableTamedMonsterCommandFearStabilization = EnableContainerFeeding = null;
        ContainerSearchRange = ContainerInteractRange = ContainerSearchInterval = null;
        UntamedFeedTamingBonusSeconds = TamedRetaliationSeconds = null;
        DefensiveRetaliationRadius = FollowDistance = null;
        EnableSafeTransportStallRecovery = null; SafeTransportStallSeconds =
            SafeTransportRetryPauseSeconds = null;
        FollowCombatRadius = GuardRadius = GuardPursuitRadius = ProtectCombatRadius = null;
        EnableMonsterDoorInteraction = EnableMonsterClimbing = null;
        MonsterClimbCheckInterval = null;
        EnableMonsterPathRecovery = EnableSafeLedgeDescent =
            EnableConservativeTargetHysteresis = EnableDestructibleObstacleTargeting = null;
        EnableProceduralMinibosses = null; MinibossPrefabIds = null;
        MinibossChancePercent = null;
        MinibossMinLevel = null; MinibossMinimumSeparation = MinibossMinimumDistanceFromCenter = null; MinibossExtraVisualScalePercent = null;
        EnableTamedCreatureOptimization = EnableIdleTamedCreatureRest = null;
        CreatureOptimizationRestPlayerDistance = CreatureOptimizationIdleSeconds = null;
        CreatureOptimizationRestAiInterval = null;
        EnableFarTamedCreatureThrottling = null;
        CreatureOptimizationFarDistance = CreatureOptimizationFarAiInterval = null;
        EnableDeerTaming = null; DeerFoods = null;
        DeerTamingTime = DeerFedDuration = null;
        DeerMaxCreatures = null;
        DeerPregnancyChance = DeerPregnancyDuration = null;
        EnableHareTaming = null; HareFoods = null;
        HareTamingTime = HareFedDuration = null;
        HareMaxCreatures = null;
        HarePregnancyChance = HarePregnancyDuration = HareGrowTime = null;
        EnableSealTaming = null; SealFoods = null;
        SealTamingTime = SealFedDuration = null;
        SealMaxCreatures = null;
        SealPregnancyChance = SealPregnancyDuration = SealGrowTime = null;
        EnableBuildableKvastur = null;
        KvasturHealth = KvasturDamageMultiplier = KvasturRoamRange =
            KvasturRetaliationSeconds = null;
        EnableMinorMutations = null; MutationBaseChancePercent = null;
        MutationChancePerStarPercent = null;
        MutationsAffectBosses = null;
        EnableRobustMutation = null; MutationRobustHealthPercent = null;
        EnableFerociousMutation = null; MutationFerociousDamagePercent = null;
        EnableSwiftMutation = null; MutationSwiftSpeedPercent = null;
        EnableResistantMutation = null; MutationVisualScalePercent = null;
        MutationExcludedPrefabs = null;
        // Diagnostics entries are nulled here too, although they were never registered through
        // Sync.
        DiagnosticsEnabled = WriteReportsOnWorldLoad =
            StrictIdentityAudit = IncludeUnmanagedCreaturesInReports = null;
        VerboseDiagnosticLogging = null; DiagnosticPrefabFilter = null;
    }
}
