/*
 * Coordinates file-based diagnostic reports over a scene's lifetime and keeps per-scene state so
 * automatic reports are written at most once per scene. CaptureSceneBaseline spots a new ZNetScene
 * by reference and clears the cached spawn system, the manual summary, the AI audit state and both
 * written flags. The two finalize hooks then write scene and spawn reports when diagnostics and
 * world-load reports are enabled. RunManual writes every report on demand and records a one-line
 * summary. Reset clears all of it, including the identity and AI audit services.
 */
using BepInEx;
using SolriTia.Config;

namespace SolriTia.Diagnostics;

/// <summary>Shared, idempotent hooks for file-based runtime diagnostics.</summary>
internal static class MonsterDiagnosticsCoordinator
{
    private static ZNetScene? _lastScene;
    private static SpawnSystem? _lastSpawnSystem;
    private static bool _sceneReportsWritten;
    private static bool _spawnReportsWritten;

    internal static SpawnSystem? LastSpawnSystem => _lastSpawnSystem;
    internal static bool SceneReportsWritten => _sceneReportsWritten;
    internal static bool SpawnReportsWritten => _spawnReportsWritten;
    internal static string? LastManualSummary { get; private set; }

    internal static void CaptureSceneBaseline(ZNetScene? scene)
    {
        // A null scene leaves all cached state untouched.
        if (scene == null) return;
        // A different scene instance means a new world load, so state from the previous scene is
        // dropped before capturing.
        if (!ReferenceEquals(_lastScene, scene))
        {
            _lastScene = scene;
            _lastSpawnSystem = null;
            LastManualSummary = null;
            AiRuntimeAuditService.Reset();
            _sceneReportsWritten = false;
            _spawnReportsWritten = false;
        }

        // With diagnostics off, captured identity data is cleared rather than left stale for a
        // later run.
        if (DiagnosticsEnabled())
        {
            PrefabIdentityAuditService.Capture(scene);
        }
        else
        {
            PrefabIdentityAuditService.Reset();
        }
    }

    internal static void OnSceneFinalized(ZNetScene? scene, string reason)
    {
        if (scene == null) return;
        if (!DiagnosticsEnabled()) return;

        // A missing config entry counts as strict auditing on, the same default RunManual uses.
        if (MonsterMayhemConfig.StrictIdentityAudit == null ||
            MonsterMayhemConfig.StrictIdentityAudit.Value)
        {
            PrefabIdentityAuditService.ValidateAndWrite(scene);
        }

        if (!AutoReportsEnabled() || _sceneReportsWritten) return;
        // The flag is set only when the write succeeds, so a failed write is tried again on the
        // next finalize call for the same scene.
        _sceneReportsWritten = MonsterRuntimeReportService.WriteSceneReports(scene, reason);
    }

    internal static void OnSpawnSystemFinalized(SpawnSystem? spawnSystem, ZNetScene? scene, string reason)
    {
        // The spawn system is recorded even when diagnostics are off, so a later RunManual can
        // still report on it.
        _lastSpawnSystem = spawnSystem;
        if (!DiagnosticsEnabled() || !AutoReportsEnabled() || _spawnReportsWritten) return;
        _spawnReportsWritten = MonsterRuntimeReportService.WriteSpawnReports(spawnSystem, scene, reason);
    }

    internal static bool RunManual(string reason)
    {
        if (!DiagnosticsEnabled()) return false;
        ZNetScene? scene = ZNetScene.instance;
        if (scene == null || scene.m_prefabs == null) return false;

        bool sceneOk = MonsterRuntimeReportService.WriteSceneReports(scene, reason);
        SpawnSystem? spawnSystem = LastSpawnSystem;
        // A spawn system cached for an earlier scene is ignored, and spawn is reported as
        // not-ready.
        if (!ReferenceEquals(_lastScene, scene)) spawnSystem = null;
        bool spawnReady = spawnSystem != null;
        // Short-circuiting keeps WriteSpawnReports from being called with a null spawn system.
        bool spawnOk = spawnReady && MonsterRuntimeReportService.WriteSpawnReports(spawnSystem!, scene, reason);
        bool aiOk = AiRuntimeAuditService.TryWriteSnapshot(reason, out string aiSummary);
        bool audioOk = AudioRoutingService.TryWriteDiagnosticReport(reason, out string audioSummary);
        bool strictIdentity = MonsterMayhemConfig.StrictIdentityAudit == null || MonsterMayhemConfig.StrictIdentityAudit.Value;
        bool identityOk = strictIdentity && PrefabIdentityAuditService.ValidateAndWrite(scene);
        // Example: with no spawn system yet and strict identity on, the summary starts
        // "scene=written, spawn=not-ready, identity=checked"; the curse count is printed against a
        // fixed denominator of 7.
        LastManualSummary =
            "scene=" + (sceneOk ? "written" : "failed") +
            ", spawn=" + (!spawnReady ? "not-ready" : spawnOk ? "written" : "failed") +
            ", identity=" + (!strictIdentity ? "disabled" : identityOk ? "checked" : "NOT_CAPTURED_OR_FAILED") +
            ", ai=" + (aiOk ? "written" : "failed") +
            ", audio=" + (audioOk ? "written" : "failed") +
            ", bossBattleCurses=" + BossBattleCurseService.RegisteredCount + "/7" +
            ", tauntSpawnerPrefabs=" + (BossEncounterEventService.IsReady ? "ready" : "partial-or-unavailable") +
            ", battleCurses=" + (MonsterMayhemConfig.EnableBossBattleCurses != null && MonsterMayhemConfig.EnableBossBattleCurses.Value ? "enabled" : "disabled");
        // Overall success requires a ready spawn system, while a disabled identity audit never
        // causes failure.
        return sceneOk && spawnReady && spawnOk && aiOk && audioOk && (!strictIdentity || identityOk);
    }

    internal static void Reset()
    {
        _lastScene = null;
        _lastSpawnSystem = null;
        _sceneReportsWritten = false;
        _spawnReportsWritten = false;
        LastManualSummary = null;
        PrefabIdentityAuditService.Reset();
        AiRuntimeAuditService.Reset();
    }

    private static bool DiagnosticsEnabled()
    {
        // Unlike StrictIdentityAudit, a missing entry here counts as disabled.
        return MonsterMayhemConfig.DiagnosticsEnabled != null && MonsterMayhemConfig.DiagnosticsEnabled.Value;
    }

    private static bool AutoReportsEnabled()
    {
        return MonsterMayhemConfig.WriteReportsOnWorldLoad != null && MonsterMayhemConfig.WriteReportsOnWorldLoad.Value;
    }
}
