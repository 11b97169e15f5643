/*
 * Keeps a static list of rules that add, edit or remove attack items in a boss prefab's Humanoid
 * default items, and that rewrite the shared item data of those attacks: AI health gate, interval,
 * range, flags, damage and spawn-on-hit. Callers create rules with Edit, Add, Remove or Register
 * and tune them with the fluent Rule methods. Apply then runs every rule in order against the
 * scene prefabs, but waits while ObjectDB is not valid; OnObjectDBReady retries on the remembered
 * ZNetScene. Original damage and spawn-on-hit values are saved per SharedData on first change so
 * ClearRules can write them back. Test overrides are stored as a ';'-separated "boss:attack"
 * config string, and for the next round they widen an added attack's HP gate to 0..1.
 */
using SolriTia.Config;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia;

/// <summary>
/// Service-based API for replacing a boss humanoid's weapon/attack for a specific late phase.
/// </summary>
public static class BossAttackPhaseService
{
    /// <summary>
    /// Edit changes an attack already in the boss's default items. Add appends the attack prefab if
    /// it is not yet there, then applies the settings. Remove drops every matching default item and
    /// ignores all other settings.
    /// </summary>
    public enum Operation
    {
        Edit,
        Add,
        Remove
    }

    /// <summary>
    /// One registered change. A nullable field without a value means the game value is left alone;
    /// only fields with a value are written. The list keeps this reference, so settings made after
    /// registration are used by the next Apply.
    /// </summary>
    public sealed class Rule
    {
        public Operation Mode;
        public string BossPrefab;
        public string AttackPrefab;
        /// <summary>
        /// Fractions of max health. ApplySharedData clamps each one to 0..1 and swaps them if min
        /// ends up above max, so 0.8 and 0.3 become 0.3..0.8.
        /// </summary>
        public float? MinHealthPercentage;
        public float? MaxHealthPercentage;
        /// <summary>
        /// When false, a rule that writes SharedData is rejected if any other Humanoid scene prefab
        /// lists an item with the same attack name, because that SharedData is seen by every holder
        /// of the item.
        /// </summary>
        public bool AllowSharedAttackMutation;
        public string SpawnOnHitPrefab;
        /// <summary>
        /// Scales all twelve damage types of the saved original damage before per-type overrides. A
        /// value approximately equal to 1 does not count as a damage change on its own.
        /// </summary>
        public float? DamageMultiplier;
        /// <summary>
        /// Absolute per-type damage; each one replaces the scaled value of its type. Every damage
        /// value must be finite and within 0..1000000, or the whole rule is skipped.
        /// </summary>
        public float? DamageGeneric, DamageBlunt, DamageSlash, DamagePierce, DamageChop,
            DamagePickaxe, DamageFire, DamageFrost, DamageLightning, DamagePoison,
            DamageSpirit, DamageNonPlayer;
        /// <summary>
        /// Lightning becomes at least LightningMinimumValue. LightningIncreaseMultiplier scales the
        /// unscaled original lightning for that comparison: minimum 20, original 15 and factor 1.5
        /// give max(20, 22.5) = 22.5.
        /// </summary>
        public float? LightningMinimumValue, LightningIncreaseMultiplier;
        public float? AttackInterval;
        public float? AttackRange;
        public float? AttackRangeMin;
        public float? AttackMaxAngle;
        public bool? Prioritized;
        public bool? PrioritizedIfAngleCheckValid;
        public bool? InvertAngleCheck;
        public bool? WhenFlying;
        public float? WhenFlyingAltitudeMin;
        public float? WhenFlyingAltitudeMax;
        public bool? WhenWalking;
        public bool? WhenSwimming;
        public bool? InDungeonOnly;
        public bool? InMistOnly;
        /// <summary>
        /// When false, the boss-not-found, not-equipped, asset-missing, registration and
        /// empty-remove warnings stay quiet. The other warnings still log.
        /// </summary>
        public bool WarnIfMissing = true;

        public Rule(Operation mode, string bossPrefab, string attackPrefab)
        {
            Mode = mode;
            BossPrefab = bossPrefab;
            AttackPrefab = attackPrefab;
        }

        /// <summary>Enables this attack only when boss HP is currently at/below max and at/above min.</summary>
        public Rule HealthRange(float min, float max)
        {
            // Values are stored raw here; clamping and ordering happen only when the rule is
            // applied.
            MinHealthPercentage = min;
            MaxHealthPercentage = max;
            return this;
        }

        public Rule DamageScale(float multiplier)
        {
            DamageMultiplier = multiplier;
            return this;
        }

        /// <summary>
        /// Assigns all twelve fields at once, so any type not passed is reset to null. A second
        /// call keeps only its own values.
        /// </summary>
        public Rule Damage(
            float? generic = null, float? blunt = null, float? slash = null,
            float? pierce = null, float? chop = null, float? pickaxe = null,
            float? fire = null, float? frost = null, float? lightning = null,
            float? poison = null, float? spirit = null, float? nonPlayer = null)
        {
            DamageGeneric = generic; DamageBlunt = blunt; DamageSlash = slash;
            DamagePierce = pierce; DamageChop = chop; DamagePickaxe = pickaxe;
            DamageFire = fire; DamageFrost = frost; DamageLightning = lightning;
            DamagePoison = poison; DamageSpirit = spirit; DamageNonPlayer = nonPlayer;
            return this;
        }

        /// <summary>
        /// The second argument multiplies the original lightning, not the DamageScale result,
        /// before the two values are compared.
        /// </summary>
        public Rule LightningMinimum(float minimum, float originalMultiplier)
        {
            LightningMinimumValue = minimum;
            LightningIncreaseMultiplier = originalMultiplier;
            return this;
        }

        /// <summary>
        /// Resolved by name at apply time. The object must also be in the scene prefab list, or the
        /// whole rule is skipped and nothing is changed.
        /// </summary>
        public Rule SpawnOnHit(string prefabId)
        {
            SpawnOnHitPrefab = prefabId;
            return this;
        }

        /// <summary>
        /// Opts out of the shared-item check in ApplyRule, so changes land on every holder of the
        /// attack item.
        /// </summary>
        public Rule AllowSharedMutation(bool allow = true)
        {
            AllowSharedAttackMutation = allow;
            return this;
        }
    }

    /// <summary>
    /// Rules are applied in registration order, so a later rule on the same attack overwrites
    /// settings written by an earlier one. Duplicates are not filtered.
    /// </summary>
    private static readonly List<Rule> Rules = new List<Rule>();
    /// <summary>
    /// Result of the most recent Apply for each rule object. A missing key means the rule has not
    /// been run, which the report shows as NOT_RUN.
    /// </summary>
    private static readonly Dictionary<Rule, bool> LastRuleApplied = new Dictionary<Rule, bool>();
    /// <summary>
    /// The damage each SharedData had before any rule touched it. ApplyDamageData always starts
    /// from this value, so a 2x multiplier applied on two Apply runs stays 2x instead of becoming
    /// 4x.
    /// </summary>
    private static readonly Dictionary<ItemDrop.ItemData.SharedData, HitData.DamageTypes>
        OriginalAttackDamage = new Dictionary<ItemDrop.ItemData.SharedData, HitData.DamageTypes>();
    /// <summary>
    /// The spawn-on-hit object each SharedData had before the first replacement. It is restored by
    /// RestoreOriginalSpawnOnHit.
    /// </summary>
    private static readonly Dictionary<ItemDrop.ItemData.SharedData, GameObject>
        OriginalSpawnOnHit = new Dictionary<ItemDrop.ItemData.SharedData, GameObject>();
    /// <summary>
    /// ZNetScene.instance as captured by the latest Apply. OnObjectDBReady only replays while this
    /// is still the current instance.
    /// </summary>
    private static ZNetScene _sceneForRegistration;
    /// <summary>
    /// Set while Apply is waiting for ObjectDB. It only limits the deferral log to once per wait.
    /// </summary>
    private static bool _waitingForObjectDB;
    /// <summary>
    /// Makes the one-line setup summary log at most once per scene instance.
    /// </summary>
    private static ZNetScene _lastSummarizedScene;

    /// <summary>
    /// Replays Apply with the remembered scene's prefab list. The scene must still be current,
    /// rules must exist and ObjectDB must be valid. An unset enable option counts as enabled; only
    /// an explicit false blocks the replay.
    /// </summary>
    internal static void OnObjectDBReady()
    {
        if (_sceneForRegistration != null && _sceneForRegistration.m_prefabs != null
            && _sceneForRegistration == ZNetScene.instance
            && Rules.Count > 0
            && Launch.IsObjectDBValid()
            && MonsterMayhemConfig.EnableBossAttackRules?.Value != false)
            Apply(_sceneForRegistration.m_prefabs);
    }

    /// <summary>
    /// Builds an Edit rule and registers it right away. The returned rule can still be tuned
    /// fluently before Apply runs.
    /// </summary>
    public static Rule Edit(string bossPrefab, string attackPrefab)
    {
        Rule rule = new Rule(Operation.Edit, bossPrefab, attackPrefab);
        Register(rule);
        return rule;
    }

    /// <summary>
    /// Builds an Add rule and registers it right away. The AI settings and damage set on it go into
    /// the added attack's SharedData.
    /// </summary>
    public static Rule Add(string bossPrefab, string attackPrefab)
    {
        Rule rule = new Rule(Operation.Add, bossPrefab, attackPrefab);
        Register(rule);
        return rule;
    }

    /// <summary>
    /// Builds a Remove rule. Only the boss and attack names matter; other settings on it are never
    /// read.
    /// </summary>
    public static Rule Remove(string bossPrefab, string attackPrefab)
    {
        Rule rule = new Rule(Operation.Remove, bossPrefab, attackPrefab);
        Register(rule);
        return rule;
    }

    /// <summary>
    /// Null rules and rules with an empty boss or attack name are dropped silently. Registering
    /// only stores the rule; nothing changes until Apply.
    /// </summary>
    public static void Register(Rule rule)
    {
        if (rule == null || string.IsNullOrEmpty(rule.BossPrefab) || string.IsNullOrEmpty(rule.AttackPrefab))
            return;
        Rules.Add(rule);
    }

    internal static int GetRegisteredRuleCount()
    {
        return Rules.Count;
    }

    /// <summary>
    /// Yields a tab-separated header and then one row per Edit rule, read from the live prefab
    /// state. Verified is true only when the last Apply marked the rule APPLIED and every check the
    /// rule asks for holds.
    /// </summary>
    internal static IEnumerable<string> GetAttackEditReportRows()
    {
        yield return "BossPrefab\tAttackPrefab\tOperation\tEquipped\tItemDropValid\tActualMinHP\tActualMaxHP\tActualLightning\tActualPoison\tActualSpawnOnHit\tExpectedSpawnOnHit\tApplied\tVerified";
        for (int i = 0; i < Rules.Count; i++)
        {
            Rule rule = Rules[i];
            if (rule == null || rule.Mode != Operation.Edit) continue;
            GameObject boss = RuntimePrefabRegistry.FindExact(rule.BossPrefab);
            Humanoid humanoid = boss != null ? boss.GetComponent<Humanoid>() : null;
            GameObject attack = humanoid != null ? FindEquippedAttack(humanoid.m_defaultItems, rule.AttackPrefab) : null;
            bool equipped = attack != null;
            ItemDrop itemDrop = attack != null ? attack.GetComponent<ItemDrop>() : null;
            ItemDrop.ItemData.SharedData shared = itemDrop != null && itemDrop.m_itemData != null ? itemDrop.m_itemData.m_shared : null;
            bool valid = shared != null;
            GameObject spawn = valid ? shared.m_spawnOnHit : null;
            string actualSpawn = spawn != null ? SpawnEntry.NormalizePrefabName(spawn.name) : "";
            bool verified = valid;
            // HP bounds count as matching within 0.0001 of the rule's clamped values.
            if (verified && rule.MinHealthPercentage.HasValue) verified = Mathf.Abs(shared.m_aiMinHealthPercentage - Mathf.Clamp01(rule.MinHealthPercentage.Value)) < 0.0001f;
            if (verified && rule.MaxHealthPercentage.HasValue) verified = Mathf.Abs(shared.m_aiMaxHealthPercentage - Mathf.Clamp01(rule.MaxHealthPercentage.Value)) < 0.0001f;
            if (verified && !string.IsNullOrEmpty(rule.SpawnOnHitPrefab)) verified = string.Equals(actualSpawn, rule.SpawnOnHitPrefab, StringComparison.Ordinal);
            if (verified && rule.DamagePoison.HasValue) verified = Mathf.Abs(shared.m_damages.m_poison - rule.DamagePoison.Value) < 0.0001f;
            // Lightning only has to reach the minimum. The small tolerance stops float rounding
            // from failing an exact match.
            if (verified && rule.LightningMinimumValue.HasValue) verified = shared.m_damages.m_lightning + 0.0001f >= rule.LightningMinimumValue.Value;
            // APPLIED or SKIPPED come from the latest Apply; NOT_RUN means the rule has never been
            // run.
            string applied = LastRuleApplied.TryGetValue(rule, out bool wasApplied) ? (wasApplied ? "APPLIED" : "SKIPPED") : "NOT_RUN";
            yield return rule.BossPrefab + "\t" + rule.AttackPrefab + "\t" + rule.Mode + "\t" + equipped + "\t" + valid
                + "\t" + (valid ? shared.m_aiMinHealthPercentage.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) : "")
                + "\t" + (valid ? shared.m_aiMaxHealthPercentage.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) : "")
                + "\t" + (valid ? shared.m_damages.m_lightning.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) : "")
                + "\t" + (valid ? shared.m_damages.m_poison.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) : "")
                + "\t" + actualSpawn + "\t" + rule.SpawnOnHitPrefab + "\t" + applied + "\t" + (applied == "APPLIED" && verified);
        }
    }

    /// <summary>
    /// Writes back the saved HP gates, damage and spawn-on-hit, then forgets the rules and scene
    /// tracking. AI fields set by rules, and default-item arrays changed by Add or Remove, have no
    /// saved copy and keep their current values.
    /// </summary>
    public static void ClearRules()
    {
        RestoreTestGates();
        RestoreOriginalAttackDamage();
        RestoreOriginalSpawnOnHit();
        Rules.Clear();
        LastRuleApplied.Clear();
        _sceneForRegistration = null;
        _waitingForObjectDB = false;
        _lastSummarizedScene = null;
    }

    /// <summary>
    /// Empties the map after restoring, so the next change saves a fresh original.
    /// </summary>
    private static void RestoreOriginalAttackDamage()
    {
        foreach (KeyValuePair<ItemDrop.ItemData.SharedData, HitData.DamageTypes> pair in OriginalAttackDamage)
        {
            if (pair.Key != null) pair.Key.m_damages = pair.Value;
        }
        OriginalAttackDamage.Clear();
    }

    /// <summary>
    /// Same restore-and-clear pattern as RestoreOriginalAttackDamage, for the spawn-on-hit object.
    /// </summary>
    private static void RestoreOriginalSpawnOnHit()
    {
        foreach (KeyValuePair<ItemDrop.ItemData.SharedData, GameObject> pair in OriginalSpawnOnHit)
        {
            if (pair.Key != null) pair.Key.m_spawnOnHit = pair.Value;
        }
        OriginalSpawnOnHit.Clear();
    }

    // Keep the authored rule intact, then temporarily expose that HP gate only for diagnostics.
    private struct TestGate { internal float Min, Max; }
    /// <summary>
    /// The HP gate each SharedData had just before the current round of test overrides widened it.
    /// </summary>
    private static readonly Dictionary<ItemDrop.ItemData.SharedData, TestGate> TestGateSnapshots =
        new Dictionary<ItemDrop.ItemData.SharedData, TestGate>();

    /// <summary>
    /// Runs at the start of each ReapplyTestOverrides. The next saved values are then the
    /// rule-applied gates, not a gate already widened to 0..1.
    /// </summary>
    private static void RestoreTestGates()
    {
        foreach (KeyValuePair<ItemDrop.ItemData.SharedData, TestGate> pair in TestGateSnapshots)
        {
            if (pair.Key == null) continue;
            pair.Key.m_aiMinHealthPercentage = pair.Value.Min;
            pair.Key.m_aiMaxHealthPercentage = pair.Value.Max;
        }
        TestGateSnapshots.Clear();
    }

    internal static string GetTestOverrideStatus()
    {
        // A null option and an empty or blank value are both reported as "none".
        string value = MonsterMayhemConfig.BossAttackTestOverrides?.Value ?? string.Empty;
        return string.IsNullOrWhiteSpace(value) ? "none" : value;
    }

    /// <summary>
    /// Only Add rules count as test attacks. Names are compared after normalization.
    /// </summary>
    private static bool IsAuthoredTestAttack(string bossId, string attackId)
    {
        for (int i = 0; i < Rules.Count; i++)
        {
            Rule rule = Rules[i];
            if (rule != null && rule.Mode == Operation.Add
                && PrefabNameEquals(rule.BossPrefab, bossId)
                && PrefabNameEquals(rule.AttackPrefab, attackId))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Checks the pair, then rewrites the config list without touching any SharedData itself.
    /// Toggling "B:y" off in "A:x; B:y" leaves "A:x", and toggling it on appends it once.
    /// </summary>
    internal static bool TrySetTestOverride(string bossId, string attackId, bool enabled, out string message)
    {
        // The default message covers the early return when the option is missing or no rules are
        // registered.
        message = "Boss attack rules are not ready. Load the world first.";
        if (MonsterMayhemConfig.BossAttackTestOverrides == null || Rules.Count == 0) return false;
        if (!IsAuthoredTestAttack(bossId, attackId))
        {
            message = "Unknown boss + custom attack pair. Use IDs registered by BossAttackDefinitions.";
            return false;
        }
        GameObject boss = RuntimePrefabRegistry.FindExact(bossId);
        GameObject attack = RuntimePrefabRegistry.FindExact(attackId);
        Humanoid humanoid = boss != null ? boss.GetComponent<Humanoid>() : null;
        // The boss needs a Humanoid that lists the attack, the attack needs an ItemDrop, and
        // ObjectDB must return that same GameObject for the attack id.
        if (humanoid == null || attack == null || attack.GetComponent<ItemDrop>() == null || !ContainsAttack(humanoid.m_defaultItems, attackId)
            || ObjectDB.instance == null || ObjectDB.instance.GetItemPrefab(attackId) != attack)
        {
            message = "Test attack not equipped or not registered in ObjectDB/ZNetScene; add the asset first.";
            return false;
        }
        // The key is built from the ids exactly as passed, without normalization.
        string testKey = bossId + ":" + attackId;
        List<string> next = new List<string>();
        string current = MonsterMayhemConfig.BossAttackTestOverrides.Value ?? string.Empty;
        foreach (string raw in current.Split(';'))
        {
            string key = raw.Trim();
            // Drops blank entries and any existing copy of this key, compared ignoring case, so
            // the key never appears twice.
            if (key.Length == 0 || string.Equals(key, testKey, StringComparison.OrdinalIgnoreCase)) continue;
            next.Add(key);
        }
        if (enabled) next.Add(testKey);
        MonsterMayhemConfig.BossAttackTestOverrides.Value = string.Join(";", next.ToArray());
        message = "Boss attack test " + (enabled ? "ON" : "OFF") + ": " + testKey
            + ". Only the HP gate is bypassed; AI cooldown/range/target conditions remain. Spawn a NEW boss to verify. Clear test overrides before publishing.";
        return true;
    }

    internal static void ClearTestOverrides()
    {
        // Empties the stored list and restores the gates at once, without waiting for the next
        // Apply.
        if (MonsterMayhemConfig.BossAttackTestOverrides != null) MonsterMayhemConfig.BossAttackTestOverrides.Value = string.Empty;
        RestoreTestGates();
    }

    /// <summary>
    /// Restores the gates, then parses each "boss:attack" entry and checks it like
    /// TrySetTestOverride. Each valid entry gets its HP gate set to 0..1, so health never blocks
    /// the attack.
    /// </summary>
    internal static void ReapplyTestOverrides()
    {
        RestoreTestGates();
        if (MonsterMayhemConfig.BossAttackTestOverrides == null
            || MonsterMayhemConfig.EnableBossAttackRules?.Value == false || Rules.Count == 0) return;
        string raw = MonsterMayhemConfig.BossAttackTestOverrides.Value;
        if (string.IsNullOrWhiteSpace(raw)) return;
        foreach (string entry in raw.Split(';'))
        {
            string keyText = entry.Trim();
            int separator = keyText.IndexOf(':');
            // A colon at the start or end, or no colon, skips the entry: ":Atk" gives separator 0,
            // and "Boss:" gives separator Length-1.
            if (separator <= 0 || separator >= keyText.Length - 1) continue;
            string bossId = keyText.Substring(0, separator).Trim();
            string attackId = keyText.Substring(separator + 1).Trim();
            if (!IsAuthoredTestAttack(bossId, attackId)) continue;
            GameObject boss = RuntimePrefabRegistry.FindExact(bossId);
            GameObject attack = RuntimePrefabRegistry.FindExact(attackId);
            Humanoid humanoid = boss != null ? boss.GetComponent<Humanoid>() : null;
            if (humanoid == null || attack == null || !ContainsAttack(humanoid.m_defaultItems, attackId)
                || ObjectDB.instance == null || ObjectDB.instance.GetItemPrefab(attackId) != attack) continue;
            ItemDrop drop = attack.GetComponent<ItemDrop>();
            ItemDrop.ItemData.SharedData shared = drop != null && drop.m_itemData != null ? drop.m_itemData.m_shared : null;
            if (shared == null) continue;
            // The gate is saved only once per SharedData, so a second entry on the same item
            // cannot save the already widened 0..1.
            if (!TestGateSnapshots.ContainsKey(shared))
                TestGateSnapshots.Add(shared, new TestGate { Min = shared.m_aiMinHealthPercentage, Max = shared.m_aiMaxHealthPercentage });
            shared.m_aiMinHealthPercentage = 0f;
            shared.m_aiMaxHealthPercentage = 1f;
        }
    }

    /// <summary>
    /// Counts rules of any operation whose normalized boss name matches. Empty input returns 0.
    /// </summary>
    internal static int GetRegisteredRuleCountForBoss(string bossPrefab)
    {
        if (string.IsNullOrEmpty(bossPrefab)) return 0;
        string normalizedBoss = SpawnEntry.NormalizePrefabName(bossPrefab);
        int count = 0;
        for (int i = 0; i < Rules.Count; i++)
        {
            Rule rule = Rules[i];
            if (rule != null && string.Equals(SpawnEntry.NormalizePrefabName(rule.BossPrefab), normalizedBoss, StringComparison.Ordinal))
                count++;
        }
        return count;
    }

    /// <summary>
    /// Remembers the scene, waits if ObjectDB is not valid, and adds the resource loader's item
    /// prefabs to the database. It then runs every rule, records each result, applies test
    /// overrides and logs counts.
    /// </summary>
    public static void Apply(IList<GameObject> scenePrefabs)
    {
        if (scenePrefabs == null) return;
        _sceneForRegistration = ZNetScene.instance;
        // Returns before any rule runs. OnObjectDBReady later calls Apply again with the
        // remembered scene's prefabs.
        if (!Launch.IsObjectDBValid())
        {
            if (!_waitingForObjectDB && MonsterMayhemConfig.DiagnosticsEnabled?.Value == true)
                Launch.LogVerbose("BMM_BOSS_ATTACK_DEFERRED: ObjectDB is not ready; attack registration will be retried on ObjectDB initialization.");
            _waitingForObjectDB = true;
            return;
        }
        _waitingForObjectDB = false;
        // Runs before the rules, because Add rules later require ObjectDB.GetItemPrefab to return
        // the same GameObject as the registry lookup.
        Launch.databaseAddMethods.AddItems(Launch.modResourceLoader.itemPrefabs);

        if (Rules.Count == 0)
        {
            Launch.LogDiagnostic("BossAttackPhaseService: no boss attack rules registered.");
            return;
        }

        int added = 0;
        int edited = 0;
        int removed = 0;
        int skipped = 0;
        HashSet<string> touchedBosses = new HashSet<string>(StringComparer.Ordinal);
        for (int i = 0; i < Rules.Count; i++)
        {
            Rule rule = Rules[i];
            bool appliedRule = ApplyRule(rule, scenePrefabs);
            LastRuleApplied[rule] = appliedRule;
            if (!appliedRule)
            {
                skipped++;
                continue;
            }
            // Bosses are counted by the rule's raw name, so two spellings that normalize alike
            // count as two.
            touchedBosses.Add(rule.BossPrefab);
            if (rule.Mode == Operation.Add) added++;
            else if (rule.Mode == Operation.Remove) removed++;
            else edited++;
        }

        // Test gates are applied after the rules, so the saved gate values are the ones the rules
        // just set.
        ReapplyTestOverrides();
        // Compared by reference: a new ZNetScene instance logs the summary again, while repeated
        // Apply calls in one scene do not.
        if (_sceneForRegistration != null && !ReferenceEquals(_lastSummarizedScene, _sceneForRegistration))
        {
            _lastSummarizedScene = _sceneForRegistration;
            Launch.LogVerbose("Boss attack setup: "
                + touchedBosses.Count + " boss prefab(s) updated, "
                + (added + edited + removed) + " rule(s) applied.");
        }
        Launch.LogDiagnostic("BossAttackPhaseService: "
            + "add=" + added
            + ", edit=" + edited
            + ", remove=" + removed
            + ", skipped=" + skipped
            + ", registered=" + Rules.Count + ".");

    }

    /// <summary>
    /// Runs every check first and returns false with the prefab untouched if one fails. Only then
    /// does it append the attack for Add, write the AI and spawn settings and the damage, and
    /// confirm the attack is equipped.
    /// </summary>
    private static bool ApplyRule(Rule rule, IList<GameObject> scenePrefabs)
    {
        GameObject boss = RuntimePrefabRegistry.FindExact(rule.BossPrefab);
        if (boss == null)
        {
            if (rule.WarnIfMissing)
                Launch.LogWarning("BossAttackPhaseService: boss prefab not found: '" + rule.BossPrefab + "'.");
            return false;
        }

        Humanoid humanoid = boss.GetComponent<Humanoid>();
        if (humanoid == null)
        {
            Launch.LogWarning("BossAttackPhaseService: boss has no Humanoid component: '" + rule.BossPrefab + "'.");
            return false;
        }

        // Remove works on the names in m_defaultItems alone and needs no attack asset.
        if (rule.Mode == Operation.Remove)
            return RemoveAttack(rule, humanoid);

        // Edit uses the object actually in the boss's list, and gets null if two different objects
        // share the name. Add resolves the name through the registry.
        GameObject attack = rule.Mode == Operation.Edit
            ? FindEquippedAttack(humanoid.m_defaultItems, rule.AttackPrefab)
            : RuntimePrefabRegistry.FindExact(rule.AttackPrefab);
        // An Add for an attack already equipped does not append a second copy, but its settings
        // are still written.
        bool alreadyEquipped = ContainsAttack(humanoid.m_defaultItems, rule.AttackPrefab);
        if (rule.Mode == Operation.Edit && !alreadyEquipped)
        {
            if (rule.WarnIfMissing)
                Launch.LogWarning("BMM_BOSS_EDIT_NOT_EQUIPPED: boss='" + rule.BossPrefab + "' attack='" + rule.AttackPrefab + "'; SKIP (not in m_defaultItems).");
            return false;
        }
        if (attack == null)
        {
            if (rule.WarnIfMissing && MonsterMayhemConfig.DiagnosticsEnabled?.Value == true)
                Launch.LogWarning("BMM_BOSS_ASSET_MISSING: boss='" + rule.BossPrefab + "' attack='" + rule.AttackPrefab + "'; SKIP (no fallback).");
            return false;
        }
        if (rule.Mode == Operation.Add)
        {
            GameObject objectDbPrefab = ObjectDB.instance != null
                ? ObjectDB.instance.GetItemPrefab(rule.AttackPrefab)
                : null;
            // Add needs ObjectDB's item for this id to be the very object found in the registry;
            // otherwise it is skipped with no replacement.
            if (objectDbPrefab == null || objectDbPrefab != attack)
            {
                if (rule.WarnIfMissing && MonsterMayhemConfig.DiagnosticsEnabled?.Value == true)
                {
                    // The reason text depends on whether ObjectDB has no entry, has a different
                    // object with the same name, or has an object with another name.
                    string reason = objectDbPrefab == null ? "ObjectDB lookup is missing (scene prefab exists)"
                        : string.Equals(objectDbPrefab.name, attack.name, StringComparison.Ordinal)
                        ? "different GameObject owns the same item ID in ObjectDB"
                        : "ObjectDB stable-hash collision with '" + objectDbPrefab.name + "'";
                    Launch.LogWarning("BMM_BOSS_ATTACK_REGISTRATION: '" + rule.AttackPrefab + "': " + reason + "; SKIP (no replacement).");
                }
                return false;
            }
        }

        ItemDrop itemDrop = attack.GetComponent<ItemDrop>();
        if (itemDrop == null || itemDrop.m_itemData == null || itemDrop.m_itemData.m_shared == null)
        {
            Launch.LogWarning("BossAttackPhaseService: attack prefab has no valid ItemDrop.SharedData: '" + rule.AttackPrefab + "'.");
            return false;
        }

        // Damage values are validated only when the rule changes damage. One bad value rejects the
        // whole rule.
        if (HasDamageMutation(rule) && !HasValidDamageSettings(rule))
        {
            Launch.LogWarning("BossAttackPhaseService: invalid damage values for boss='" + rule.BossPrefab + "' attack='" + rule.AttackPrefab + "'; EDIT skipped.");
            return false;
        }

        GameObject spawnOnHit = null;
        if (!string.IsNullOrEmpty(rule.SpawnOnHitPrefab))
        {
            spawnOnHit = RuntimePrefabRegistry.FindExact(rule.SpawnOnHitPrefab);
            // The object must be in the prefab list passed to Apply, not just found by the
            // registry.
            if (spawnOnHit == null || !scenePrefabs.Contains(spawnOnHit))
            {
                Launch.LogWarning("BMM_BOSS_SPAWN_ON_HIT_MISSING: boss='" + rule.BossPrefab + "' attack='" + rule.AttackPrefab + "' prefab='" + rule.SpawnOnHitPrefab + "'; original SpawnOnHit preserved.");
                return false;
            }
        }

        // Rules that write nothing to SharedData skip this scan, so a bare Add or Edit never
        // checks other owners.
        if (HasSharedDataMutation(rule) && !rule.AllowSharedAttackMutation)
        {
            string otherOwner;
            if (TryFindOtherAttackOwner(scenePrefabs, boss, attack, out otherOwner))
            {
                Launch.LogWarning("BossAttackPhaseService: '" + rule.AttackPrefab + "' is also used by '" + otherOwner + "'. "
                    + rule.Mode + " settings for boss '" + rule.BossPrefab + "' were rejected to avoid a global mutation. "
                    + "Use REMOVE(old) + ADD(unique custom copy), or explicitly AllowSharedMutation().");
                return false;
            }
        }

        // Appends to a new array instead of resizing the boss's existing one.
        if (rule.Mode == Operation.Add && !alreadyEquipped)
            humanoid.m_defaultItems = AddItem(humanoid.m_defaultItems, attack);

        ApplySharedData(rule, itemDrop.m_itemData.m_shared, spawnOnHit);
        ApplyDamageData(rule, itemDrop.m_itemData.m_shared);
        ItemDrop.ItemData.SharedData shared = itemDrop.m_itemData.m_shared;
        // After an Add, checks that the attack name is now in the default items.
        if (rule.Mode == Operation.Add && !ContainsAttack(humanoid.m_defaultItems, rule.AttackPrefab))
        {
            Launch.LogWarning("BMM_BOSS_ATTACK_EQUIP_FAILED: boss='" + rule.BossPrefab + "' attack='" + rule.AttackPrefab + "' not found in m_defaultItems after ADD.");
            return false;
        }
        Launch.LogVerbose("BossAttackPhaseService: "
            + rule.Mode.ToString().ToUpperInvariant()
            + " boss='" + rule.BossPrefab + "'"
            + ", attack='" + rule.AttackPrefab + "'"
            + ", actualHpRange=" + shared.m_aiMinHealthPercentage.ToString("0.###") + ".." + shared.m_aiMaxHealthPercentage.ToString("0.###")
            + ", aiInterval=" + shared.m_aiAttackInterval.ToString("0.###")
            + ", aiRange=" + shared.m_aiAttackRange.ToString("0.###")
            + ", defaultItems=" + (humanoid.m_defaultItems != null ? humanoid.m_defaultItems.Length : 0) + ".");
        return true;
    }

    /// <summary>
    /// Drops every default item whose normalized name matches, duplicates included, and keeps null
    /// entries. [A, X, null, X] minus X gives [A, null] with references=2; with no match nothing is
    /// written.
    /// </summary>
    private static bool RemoveAttack(Rule rule, Humanoid humanoid)
    {
        GameObject[] source = humanoid.m_defaultItems;
        if (source == null || source.Length == 0)
        {
            if (rule.WarnIfMissing)
                Launch.LogWarning("BossAttackPhaseService: REMOVE target boss has no default items: '" + rule.BossPrefab + "'.");
            return false;
        }

        List<GameObject> result = new List<GameObject>(source.Length);
        int removed = 0;
        for (int i = 0; i < source.Length; i++)
        {
            GameObject item = source[i];
            if (item != null && PrefabNameEquals(item.name, rule.AttackPrefab))
            {
                removed++;
                continue;
            }
            result.Add(item);
        }

        if (removed == 0)
        {
            if (rule.WarnIfMissing)
                Launch.LogWarning("BossAttackPhaseService: REMOVE target not equipped by boss '" + rule.BossPrefab + "': '" + rule.AttackPrefab + "'.");
            return false;
        }

        humanoid.m_defaultItems = result.ToArray();
        Launch.LogVerbose("BossAttackPhaseService: REMOVE boss='" + rule.BossPrefab + "', attack='" + rule.AttackPrefab + "', references=" + removed + ".");
        return true;
    }

    /// <summary>
    /// Writes only the fields the rule sets. The spawn-on-hit original is saved before its first
    /// replacement.
    /// </summary>
    private static void ApplySharedData(Rule rule, ItemDrop.ItemData.SharedData shared, GameObject spawnOnHit)
    {
        if (spawnOnHit != null)
        {
            if (!OriginalSpawnOnHit.ContainsKey(shared)) OriginalSpawnOnHit.Add(shared, shared.m_spawnOnHit);
            shared.m_spawnOnHit = spawnOnHit;
        }
        if (rule.MinHealthPercentage.HasValue || rule.MaxHealthPercentage.HasValue)
        {
            // A missing bound falls back to the current value. Min 0.5 with a current max of 0.3
            // is swapped to 0.3..0.5.
            float min = Mathf.Clamp01(rule.MinHealthPercentage ?? shared.m_aiMinHealthPercentage);
            float max = Mathf.Clamp01(rule.MaxHealthPercentage ?? shared.m_aiMaxHealthPercentage);
            if (min > max) { float t = min; min = max; max = t; }
            shared.m_aiMinHealthPercentage = min;
            shared.m_aiMaxHealthPercentage = max;
        }
        if (rule.AttackInterval.HasValue) shared.m_aiAttackInterval = rule.AttackInterval.Value;
        if (rule.AttackRange.HasValue) shared.m_aiAttackRange = rule.AttackRange.Value;
        if (rule.AttackRangeMin.HasValue) shared.m_aiAttackRangeMin = rule.AttackRangeMin.Value;
        if (rule.AttackMaxAngle.HasValue) shared.m_aiAttackMaxAngle = rule.AttackMaxAngle.Value;
        if (rule.Prioritized.HasValue) shared.m_aiPrioritized = rule.Prioritized.Value;
        if (rule.PrioritizedIfAngleCheckValid.HasValue) shared.m_aiPrioritizedIfAngleCheckValid = rule.PrioritizedIfAngleCheckValid.Value;
        if (rule.InvertAngleCheck.HasValue) shared.m_aiInvertAngleCheck = rule.InvertAngleCheck.Value;
        if (rule.WhenFlying.HasValue) shared.m_aiWhenFlying = rule.WhenFlying.Value;
        if (rule.WhenFlyingAltitudeMin.HasValue) shared.m_aiWhenFlyingAltitudeMin = rule.WhenFlyingAltitudeMin.Value;
        if (rule.WhenFlyingAltitudeMax.HasValue) shared.m_aiWhenFlyingAltitudeMax = rule.WhenFlyingAltitudeMax.Value;
        if (rule.WhenWalking.HasValue) shared.m_aiWhenWalking = rule.WhenWalking.Value;
        if (rule.WhenSwimming.HasValue) shared.m_aiWhenSwiming = rule.WhenSwimming.Value;
        if (rule.InDungeonOnly.HasValue) shared.m_aiInDungeonOnly = rule.InDungeonOnly.Value;
        if (rule.InMistOnly.HasValue) shared.m_aiInMistOnly = rule.InMistOnly.Value;
    }

    /// <summary>
    /// True when any damage field has a value, or the multiplier is not approximately 1.
    /// LightningIncreaseMultiplier alone does not count.
    /// </summary>
    private static bool HasDamageMutation(Rule rule)
    {
        return (rule.DamageMultiplier.HasValue && !Mathf.Approximately(rule.DamageMultiplier.Value, 1f))
            || rule.DamageGeneric.HasValue || rule.DamageBlunt.HasValue || rule.DamageSlash.HasValue
            || rule.DamagePierce.HasValue || rule.DamageChop.HasValue || rule.DamagePickaxe.HasValue
            || rule.DamageFire.HasValue || rule.DamageFrost.HasValue || rule.DamageLightning.HasValue
            || rule.DamagePoison.HasValue || rule.DamageSpirit.HasValue || rule.DamageNonPlayer.HasValue
            || rule.LightningMinimumValue.HasValue;
    }

    /// <summary>
    /// Null counts as valid. A value must be finite and between 0 and 1000000 inclusive.
    /// </summary>
    private static bool ValidDamageValue(float? value)
    {
        return !value.HasValue
            || (!float.IsNaN(value.Value) && !float.IsInfinity(value.Value)
                && value.Value >= 0f && value.Value <= 1000000f);
    }

    /// <summary>
    /// Also checks LightningIncreaseMultiplier, even though that field alone does not trigger a
    /// damage change.
    /// </summary>
    private static bool HasValidDamageSettings(Rule rule)
    {
        return ValidDamageValue(rule.DamageMultiplier) && ValidDamageValue(rule.DamageGeneric)
            && ValidDamageValue(rule.DamageBlunt) && ValidDamageValue(rule.DamageSlash)
            && ValidDamageValue(rule.DamagePierce) && ValidDamageValue(rule.DamageChop)
            && ValidDamageValue(rule.DamagePickaxe) && ValidDamageValue(rule.DamageFire)
            && ValidDamageValue(rule.DamageFrost) && ValidDamageValue(rule.DamageLightning)
            && ValidDamageValue(rule.DamagePoison) && ValidDamageValue(rule.DamageSpirit)
            && ValidDamageValue(rule.DamageNonPlayer) && ValidDamageValue(rule.LightningMinimumValue)
            && ValidDamageValue(rule.LightningIncreaseMultiplier);
    }

    // Preserve original vanilla/shared damage and apply controlled multipliers.
    // Optional per-type values then override specific types after scaling.
    private static void ApplyDamageData(Rule rule, ItemDrop.ItemData.SharedData shared)
    {
        // Returns early when no damage change is asked for, so no original is saved for that
        // SharedData.
        if (shared == null || !HasDamageMutation(rule)) return;

        HitData.DamageTypes original;
        // Only the first change saves the original. Later calls reuse it, so slash 40 with
        // multiplier 1.5 gives 60 on every Apply and never 90.
        if (!OriginalAttackDamage.TryGetValue(shared, out original))
        {
            original = shared.m_damages;
            OriginalAttackDamage.Add(shared, original);
        }

        HitData.DamageTypes value = original;
        float multiplier = rule.DamageMultiplier ?? 1f;
        value.m_damage *= multiplier;
        value.m_blunt *= multiplier;
        value.m_slash *= multiplier;
        value.m_pierce *= multiplier;
        value.m_chop *= multiplier;
        value.m_pickaxe *= multiplier;
        value.m_fire *= multiplier;
        value.m_frost *= multiplier;
        value.m_lightning *= multiplier;
        value.m_poison *= multiplier;
        value.m_spirit *= multiplier;
        value.m_nonPlayer *= multiplier;

        // The lightning minimum ignores the multiplier. An explicit DamageLightning, applied
        // further down, still replaces the result.
        if (rule.LightningMinimumValue.HasValue)
            value.m_lightning = Mathf.Max(rule.LightningMinimumValue.Value,
                original.m_lightning * (rule.LightningIncreaseMultiplier ?? 1f));
        if (rule.DamageGeneric.HasValue) value.m_damage = rule.DamageGeneric.Value;
        if (rule.DamageBlunt.HasValue) value.m_blunt = rule.DamageBlunt.Value;
        if (rule.DamageSlash.HasValue) value.m_slash = rule.DamageSlash.Value;
        if (rule.DamagePierce.HasValue) value.m_pierce = rule.DamagePierce.Value;
        if (rule.DamageChop.HasValue) value.m_chop = rule.DamageChop.Value;
        if (rule.DamagePickaxe.HasValue) value.m_pickaxe = rule.DamagePickaxe.Value;
        if (rule.DamageFire.HasValue) value.m_fire = rule.DamageFire.Value;
        if (rule.DamageFrost.HasValue) value.m_frost = rule.DamageFrost.Value;
        if (rule.DamageLightning.HasValue) value.m_lightning = rule.DamageLightning.Value;
        if (rule.DamagePoison.HasValue) value.m_poison = rule.DamagePoison.Value;
        if (rule.DamageSpirit.HasValue) value.m_spirit = rule.DamageSpirit.Value;
        if (rule.DamageNonPlayer.HasValue) value.m_nonPlayer = rule.DamageNonPlayer.Value;
        shared.m_damages = value;
    }

    /// <summary>
    /// True for any setting that writes into SharedData: spawn-on-hit, damage, HP range or any AI
    /// field.
    /// </summary>
    private static bool HasSharedDataMutation(Rule rule)
    {
        return !string.IsNullOrEmpty(rule.SpawnOnHitPrefab) || HasDamageMutation(rule)
            || rule.MinHealthPercentage.HasValue || rule.MaxHealthPercentage.HasValue
            || rule.AttackInterval.HasValue || rule.AttackRange.HasValue || rule.AttackRangeMin.HasValue
            || rule.AttackMaxAngle.HasValue || rule.Prioritized.HasValue || rule.PrioritizedIfAngleCheckValid.HasValue
            || rule.InvertAngleCheck.HasValue || rule.WhenFlying.HasValue || rule.WhenFlyingAltitudeMin.HasValue
            || rule.WhenFlyingAltitudeMax.HasValue || rule.WhenWalking.HasValue || rule.WhenSwimming.HasValue
            || rule.InDungeonOnly.HasValue || rule.InMistOnly.HasValue;
    }

    /// <summary>
    /// Returns an empty string when neither bound is set. Otherwise it returns text such as ",
    /// hpRange=0.5..native", where native marks a bound that is not set.
    /// </summary>
    private static string FormatHealthRange(Rule rule)
    {
        if (!rule.MinHealthPercentage.HasValue && !rule.MaxHealthPercentage.HasValue)
            return string.Empty;
        return ", hpRange=" + (rule.MinHealthPercentage.HasValue ? rule.MinHealthPercentage.Value.ToString("0.###") : "native")
            + ".." + (rule.MaxHealthPercentage.HasValue ? rule.MaxHealthPercentage.Value.ToString("0.###") : "native");
    }

    /// <summary>
    /// A null source is treated as empty, so the result is a one-item array.
    /// </summary>
    private static GameObject[] AddItem(GameObject[] source, GameObject item)
    {
        List<GameObject> result = new List<GameObject>();
        if (source != null) result.AddRange(source);
        result.Add(item);
        return result.ToArray();
    }

    /// <summary>
    /// Returns the single matching item; the same object listed twice is fine. Two different
    /// objects with the same normalized name log a warning and return null, so Edit skips instead
    /// of changing both.
    /// </summary>
    private static GameObject FindEquippedAttack(GameObject[] items, string prefabName)
    {
        if (items == null || string.IsNullOrEmpty(prefabName)) return null;
        GameObject found = null;
        for (int i = 0; i < items.Length; i++)
        {
            GameObject item = items[i];
            if (item == null || !PrefabNameEquals(item.name, prefabName)) continue;
            if (found != null && !ReferenceEquals(found, item))
            {
                Launch.LogWarning("BMM_BOSS_EDIT_AMBIGUOUS: multiple distinct defaultItems named '" + prefabName + "'; SKIP (no global mutation).");
                return null;
            }
            found = item;
        }
        return found;
    }

    /// <summary>
    /// Matches by name alone and does not check for duplicates, unlike FindEquippedAttack.
    /// </summary>
    private static bool ContainsAttack(GameObject[] items, string prefabName)
    {
        if (items == null || string.IsNullOrEmpty(prefabName)) return false;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] != null && PrefabNameEquals(items[i].name, prefabName)) return true;
        }
        return false;
    }

    private static bool PrefabNameEquals(string left, string right)
    {
        // Both names are normalized first, then compared case-sensitively.
        return string.Equals(SpawnEntry.NormalizePrefabName(left), SpawnEntry.NormalizePrefabName(right), StringComparison.Ordinal);
    }

    /// <summary>
    /// Scans the scene prefabs, skipping the intended boss by reference. It reports the first other
    /// Humanoid that lists an item with the attack's name; the match is by name, not by object.
    /// </summary>
    private static bool TryFindOtherAttackOwner(IList<GameObject> scenePrefabs, GameObject intendedBoss, GameObject attackPrefab, out string owner)
    {
        owner = null;
        if (scenePrefabs == null || attackPrefab == null) return false;
        for (int i = 0; i < scenePrefabs.Count; i++)
        {
            GameObject candidate = scenePrefabs[i];
            if (candidate == null || ReferenceEquals(candidate, intendedBoss)) continue;
            Humanoid humanoid = candidate.GetComponent<Humanoid>();
            if (humanoid == null || humanoid.m_defaultItems == null) continue;
            if (ContainsAttack(humanoid.m_defaultItems, attackPrefab.name))
            {
                owner = candidate.name;
                return true;
            }
        }
        return false;
    }
}
