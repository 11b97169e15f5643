/*
 * Boss enrage uses two status effects: a permanent one and a timed burst. They are registered into
 * ObjectDB and share a single start-effect VFX list that is taken from ZNetScene. The state that
 * matters lives on the boss ZDO. BeginBurst writes a wall-clock end time, and the permanent flag
 * is read through EnrageActiveKey. IsEnraged, IsBurstActive and DamageFactor work from that ZDO
 * data alone. The EnsureOwner methods then mirror the ZDO state into the boss's SEMan, but only on
 * the owning peer. RegisterStatus must run once ObjectDB is valid, and its VFX step also needs
 * ZNetScene prefabs.
 */
using System;
using SolriTia.Config;
using BepInEx.Configuration;
using UnityEngine;

namespace SolriTia;

internal static class BossPhaseStatusService
{
    internal const string PhaseKey = "BMM_BossPhase";
    internal const string EnrageActiveKey = "BMM_BossEnragePermanent";
    internal const string StatusPrefabId = "SE_BMM_BossEnrage";
    internal const string BurstStatusPrefabId = "SE_BMM_BossEnrageBurst";
    internal const string BurstEndUtcTicksKey = "BMM_BossEnrageBurstEndTicks";
    internal const string BurstPhaseKey = "BMM_BossEnrageBurstPhase";
    /// <summary>
    /// These cached ObjectDB instances get their m_startEffects replaced by ConfigureStartEffects;
    /// either stays null when its hash collides with another status.
    /// </summary>
    private static StatusEffect _permanentEffect;
    private static StatusEffect _burstEffect;
    /// <summary>
    /// Stores the hash of the last VFX name reported as missing, so the warning repeats only when
    /// the configured name changes.
    /// </summary>
    private static int _lastMissingVfxHash;
    private static bool _warnedMissingBurstStatus;
    private static bool _warnedMissingPermanentStatus;

    /// <summary>
    /// Clears the cached effects and the warning flags, so a new session logs its warnings again.
    /// </summary>
    internal static void Reset()
    {
        _permanentEffect = null;
        _burstEffect = null;
        _lastMissingVfxHash = 0;
        _warnedMissingBurstStatus = false;
        _warnedMissingPermanentStatus = false;
    }

    internal static void RegisterStatus()
    {
        if (!Launch.IsObjectDBValid() || ObjectDB.instance.m_StatusEffects == null) return;
        // A ttl of 0 is used for the permanent status, matching its tooltip's claim that it lasts
        // until death.
        _permanentEffect = RegisterOneStatus(StatusPrefabId, 0f, "Boss remains enraged until death, dealing increased damage.");
        float burstSeconds = BurstSeconds;
        _burstEffect = RegisterOneStatus(BurstStatusPrefabId, burstSeconds, "Boss deals increased damage briefly after changing phase.");
        ConfigureStartEffects();
    }

    /// <summary>
    /// An existing status with the same name is reused, and only its ttl is refreshed, so a changed
    /// burst length applies on re-registration. A hash owned by another name returns null without
    /// changing that status.
    /// </summary>
    private static StatusEffect RegisterOneStatus(string id, float ttl, string tooltip)
    {
        int hash = BrivovelHashCompat.StableHash(id);
        StatusEffect existing = ObjectDB.instance.GetStatusEffect(hash);
        if (existing != null && !string.Equals(existing.name, id, StringComparison.Ordinal))
        {
            Launch.LogWarning($"BMM_BOSS_STATUS_COLLISION: '{id}' belongs to '{existing.name}'.");
            return null;
        }
        if (existing == null)
        {
            // This is a plain StatusEffect with no stat modifiers; the damage increase comes from
            // DamageFactor reading the ZDO.
            existing = ScriptableObject.CreateInstance<StatusEffect>();
            existing.name = id;
            existing.m_nameHash = hash;
            existing.m_name = "Enrage";
            existing.m_tooltip = tooltip;
            GameObject trophy = ObjectDB.instance.GetItemPrefab("TrophyEikthyr");
            ItemDrop drop = trophy != null ? trophy.GetComponent<ItemDrop>() : null;
            if (drop != null && drop.m_itemData != null) existing.m_icon = drop.m_itemData.GetIcon();
            ObjectDB.instance.m_StatusEffects.Add(existing);
        }
        existing.m_ttl = ttl;
        return existing;
    }

    /// <summary>
    /// The value is clamped to 1 to 30 seconds, so a config of 45 gives 30 and 0.5 gives 1; when
    /// the config is missing the result is 6.
    /// </summary>
    internal static float BurstSeconds => MonsterMayhemConfig.BossEnrageBurstSeconds != null
        ? Mathf.Clamp(MonsterMayhemConfig.BossEnrageBurstSeconds.Value, 1f, 30f)
        : 6f;

    private static void ConfigureStartEffects()
    {
        if (_permanentEffect == null && _burstEffect == null) return;
        // Both lists are emptied first, so a blank or missing VFX leaves no start effect instead
        // of a stale one.
        if (_permanentEffect != null) _permanentEffect.m_startEffects = new EffectList();
        if (_burstEffect != null) _burstEffect.m_startEffects = new EffectList();
        ZNetScene scene = ZNetScene.instance;
        if (scene == null || scene.m_prefabs == null) return;
        string configuredVfx = MonsterMayhemConfig.BossEnrageVfxPrefab != null
            ? MonsterMayhemConfig.BossEnrageVfxPrefab.Value : "vfx_bmm_boss_enrage";
        configuredVfx = configuredVfx?.Trim() ?? string.Empty;
        if (configuredVfx.Length == 0) return;
        GameObject vfx = RuntimePrefabRegistry.FindExact(configuredVfx);
        if (vfx == null)
        {
            int hash = BrivovelHashCompat.StableHash(configuredVfx);
            // The missing-name hash is only stored while diagnostics are enabled, so turning
            // diagnostics on later still reports the current name.
            if (_lastMissingVfxHash != hash && MonsterMayhemConfig.DiagnosticsEnabled != null
                                             && MonsterMayhemConfig.DiagnosticsEnabled.Value)
            {
                _lastMissingVfxHash = hash;
                Launch.LogWarning($"BMM_BOSS_VFX_MISSING: '{configuredVfx}' is not registered in ZNetScene; Enrage damage remains functional.");
            }
            return;
        }
        // A single EffectList instance is assigned to both statuses, so they play the same
        // attached, following VFX.
        EffectList startEffects = new()
        {
            m_effectPrefabs =
            [
                new()
                {
                    m_prefab = vfx, m_enabled = true, m_attach = true, m_follow = true,
                    m_inheritParentScale = true
                }
            ]
        };
        if (_permanentEffect != null) _permanentEffect.m_startEffects = startEffects;
        if (_burstEffect != null) _burstEffect.m_startEffects = startEffects;
        if (MonsterMayhemConfig.DiagnosticsEnabled != null &&
            MonsterMayhemConfig.DiagnosticsEnabled.Value)
        {
            Launch.LogDiagnostic($"BMM_BOSS_ENRAGE_VFX_READY: '{configuredVfx}' -> Enrage burst/permanent m_startEffects" +
                                 (vfx.GetComponentInChildren<ZNetView>(true) != null ? " (networked)" : " (local-only)") + ".");
        }
    }

    internal static bool IsEnraged(ZDO zdo) => zdo != null && MonsterMayhemConfig.EnableBossPhases != null &&
                                               MonsterMayhemConfig.EnableBossPhases.Value &&
                                               MonsterMayhemConfig.EnableBossEnrage != null &&
                                               MonsterMayhemConfig.EnableBossEnrage.Value &&
                                               zdo.GetBool(EnrageActiveKey);

    /// <summary>
    /// Being enraged takes precedence over a burst. A ZDO with no end ticks reads as 0, which is
    /// inactive. The stored UTC ticks are compared with this peer's own clock.
    /// </summary>
    internal static bool IsBurstActive(ZDO zdo) => zdo != null && MonsterMayhemConfig.EnableBossPhases != null &&
                                                   MonsterMayhemConfig.EnableBossPhases.Value &&
                                                   MonsterMayhemConfig.EnableBossEnrage != null &&
                                                   MonsterMayhemConfig.EnableBossEnrage.Value && !IsEnraged(zdo) &&
                                                   zdo.GetLong(BurstEndUtcTicksKey) > DateTime.UtcNow.Ticks;

    /// <summary>
    /// When either state is active the percent is applied: with the default 10 the factor is 1 +
    /// 10/100 = 1.1. Negative percents clamp to 0, giving 1.0, the same as when neither state is
    /// active.
    /// </summary>
    internal static float DamageFactor(ZDO zdo)
    {
        float percent = IsEnraged(zdo) || IsBurstActive(zdo) ? Value(MonsterMayhemConfig.BossEnrageDamagePercent, 10f) : 0f;
        return 1f + (Mathf.Max(0f, percent) / 100f);
    }

    private static float Value(ConfigEntry<float> config, float fallback) => config != null ? config.Value : fallback;

    /// <summary>
    /// Only phases 2 and 3 start a burst. This method does not check EnableBossPhases, but
    /// IsBurstActive does, so the written ticks have no effect while phases are disabled.
    /// </summary>
    internal static void BeginBurst(ZDO zdo, int reachedPhase)
    {
        if (zdo == null || reachedPhase < 2 || reachedPhase > 3 ||
            MonsterMayhemConfig.EnableBossEnrage == null ||
            !MonsterMayhemConfig.EnableBossEnrage.Value) return;
        zdo.Set(BurstPhaseKey, reachedPhase);
        zdo.Set(BurstEndUtcTicksKey, DateTime.UtcNow.AddSeconds(BurstSeconds).Ticks);
    }

    /// <summary>
    /// With restart, the status is removed and added again so its ttl starts over; without restart,
    /// an already running burst is left alone.
    /// </summary>
    internal static void EnsureOwnerBurstStatus(Character boss, ZDO zdo, bool restart)
    {
        if (boss == null || boss.IsDead() || !IsBurstActive(zdo)) return;
        ZNetView nview = boss.GetComponent<ZNetView>();
        if (nview == null || !nview.IsValid() || !nview.IsOwner() || ObjectDB.instance == null) return;
        int hash = BrivovelHashCompat.StableHash(BurstStatusPrefabId);
        StatusEffect effect = ObjectDB.instance.GetStatusEffect(hash);
        if (effect == null || !string.Equals(effect.name, BurstStatusPrefabId, StringComparison.Ordinal))
        {
            if (!_warnedMissingBurstStatus)
            {
                _warnedMissingBurstStatus = true;
                Launch.LogDiagnostic("BMM_BOSS_ENRAGE_BURST_NOT_READY: ObjectDB missing 'SE_BMM_BossEnrageBurst'.");
            }
            return;
        }
        SEMan manager = boss.GetSEMan();
        if (manager == null) return;
        if (restart && manager.HaveStatusEffect(hash)) manager.RemoveStatusEffect(hash);
        if (!manager.HaveStatusEffect(hash)) manager.AddStatusEffect(hash);
    }

    /// <summary>
    /// The burst status is removed before the permanent one is added, so the two never run together
    /// on the owner. The log fires only when the permanent status is newly added.
    /// </summary>
    internal static void EnsureOwnerStatus(Character boss, ZDO zdo)
    {
        if (boss == null || boss.IsDead() || !IsEnraged(zdo)) return;
        ZNetView nview = boss.GetComponent<ZNetView>();
        if (nview == null || !nview.IsValid() || !nview.IsOwner() || ObjectDB.instance == null) return;
        int hash = BrivovelHashCompat.StableHash(StatusPrefabId);
        StatusEffect effect = ObjectDB.instance.GetStatusEffect(hash);
        if (effect == null || !string.Equals(effect.name, StatusPrefabId, StringComparison.Ordinal))
        {
            if (!_warnedMissingPermanentStatus)
            {
                _warnedMissingPermanentStatus = true;
                Launch.LogDiagnostic("BMM_BOSS_ENRAGE_STATUS_NOT_READY: ObjectDB missing 'SE_BMM_BossEnrage'.");
            }
            return;
        }
        SEMan manager = boss.GetSEMan();
        if (manager == null) return;
        int burstHash = BrivovelHashCompat.StableHash(BurstStatusPrefabId);
        if (manager.HaveStatusEffect(burstHash)) manager.RemoveStatusEffect(burstHash);
        if (manager.HaveStatusEffect(hash)) return;
        manager.AddStatusEffect(hash);
        Launch.LogDiagnostic($"BMM_BOSS_ENRAGE_APPLIED: '{boss.name}' permanent=true.");
    }

    internal static void ShowLocalEnrageMessage(Character boss)
    {
        Player local = Player.m_localPlayer;
        if (local == null || boss == null || local.IsDead()) return;
        // Compares the squared distance with 80 squared (6400), so players more than 80 units from
        // the boss see no message.
        if ((local.transform.position - boss.transform.position).sqrMagnitude > 80f * 80f) return;
        local.Message(MessageHud.MessageType.Center, "Boss is now angry");
    }
}
