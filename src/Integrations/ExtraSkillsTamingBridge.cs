/*
 * Publishes a version constant and a taming-ownership flag for another assembly, and calls that
 * assembly's taming API through reflection when it is loaded. The lookup scans the loaded
 * assemblies for one type name and caches the type and its method handles. While the type is
 * absent, it retries at most once every five seconds of unscaled time. Each wrapper returns a
 * neutral default (false, 0, 1 or nothing) when the player is null, the type or method is missing,
 * or the invocation throws.
 */
using System;
using System.Reflection;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Integrations;

/// <summary>
/// Stable boundary consumed by BrivovelExtraSkills.
/// </summary>
public static class ExtraSkillsTamingBridge
{
    /// <summary>
    /// As a public const, this value is compiled into any assembly that references it.
    /// </summary>
    public const int IntegrationApiVersion = 1;

    /// <summary>
    /// A missing config entry counts as taming enabled.
    /// </summary>
    public static bool OwnsTamingRuntime =>
        MonsterMayhemConfig.EnableTaming is null ||
        MonsterMayhemConfig.EnableTaming.Value;
}

internal static class ExtraSkillsTamingApi
{
    private const string ApiTypeName = "BrivovelExtraSkills.TamingIntegrationApi";
    private static Type? _apiType;
    /// <summary>
    /// Unscaled time before which another scan is skipped; its zero start lets the first call scan
    /// at once.
    /// </summary>
    private static float _nextResolveTime;
    private static MethodInfo? _isEnabled;
    private static MethodInfo? _getLevel;
    private static MethodInfo? _getSignedFactor;
    private static MethodInfo? _getTamingTimeMultiplier;
    private static MethodInfo? _reportProgress;
    private static MethodInfo? _reportCompletion;
    private static MethodInfo? _reportBreeding;

    internal static void Reset()
    {
        // Clearing the cache and throttle makes the next call rescan immediately.
        _apiType = null;
        _nextResolveTime = 0f;
        _isEnabled = null;
        _getLevel = null;
        _getSignedFactor = null;
        _getTamingTimeMultiplier = null;
        _reportProgress = null;
        _reportCompletion = null;
        _reportBreeding = null;
    }

    private static bool EnsureResolved()
    {
        // Once the type is found it is never scanned again, even if some of its methods were not
        // found; those handles stay null.
        if (_apiType is not null) return true;
        if (Time.unscaledTime < _nextResolveTime) return false;
        // The throttle is set before scanning, so a failed scan at t=12.0 blocks further scans
        // until t=17.0.
        _nextResolveTime = Time.unscaledTime + 5f;
        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
        for (int i = 0; i < assemblies.Length; i++)
        {
            Type? type = null;
            // Assemblies whose GetType throws are skipped, not treated as fatal.
            try { type = assemblies[i].GetType(ApiTypeName, false); } catch { }
            if (type is null) continue;
            _apiType = type;
            // Methods are matched by exact parameter list, so a signature mismatch leaves that
            // handle null and its wrapper returns its default.
            _isEnabled = type.GetMethod("IsEnabled", BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            _getLevel = type.GetMethod("GetLevel", BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(Player) }, null);
            _getSignedFactor = type.GetMethod("GetSignedFactor", BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(Player) }, null);
            _getTamingTimeMultiplier = type.GetMethod("GetTamingTimeMultiplier", BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(Player) }, null);
            _reportProgress = type.GetMethod("ReportProgress", BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(Player), typeof(float) }, null);
            _reportCompletion = type.GetMethod("ReportCompletion", BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(Player) }, null);
            _reportBreeding = type.GetMethod("ReportBreeding", BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(Player) }, null);
            return true;
        }
        return false;
    }

    internal static bool IsEnabled()
    {
        if (!EnsureResolved() || _isEnabled is null) return false;
        // Convert.ToBoolean turns a null return into false.
        try { return Convert.ToBoolean(_isEnabled.Invoke(null, null)); }
        catch { return false; }
    }

    internal static float GetLevel(Player? player)
    {
        if (player == null || !EnsureResolved() || _getLevel is null) return 0f;
        try { return Convert.ToSingle(_getLevel.Invoke(null, new object[] { player })); }
        catch { return 0f; }
    }

    internal static float GetSignedFactor(Player? player)
    {
        if (player == null || !EnsureResolved() || _getSignedFactor is null) return 0f;
        try { return Convert.ToSingle(_getSignedFactor.Invoke(null, new object[] { player })); }
        catch { return 0f; }
    }

    internal static float GetTamingTimeMultiplier(Player? player)
    {
        if (player == null || !EnsureResolved() || _getTamingTimeMultiplier is null) return 1f;
        try
        {
            float value = Convert.ToSingle(_getTamingTimeMultiplier.Invoke(null, new object[] { player }));
            // Results that are invalid or at most 0.05 fall back to 1, and others are clamped to
            // [0.1, 4]: 0.03 gives 1, 0.07 gives 0.1, 6 gives 4, 2.5 stays 2.5.
            return float.IsNaN(value) || float.IsInfinity(value) || value <= 0.05f ? 1f : Mathf.Clamp(value, 0.1f, 4f);
        }
        catch { return 1f; }
    }

    internal static void ReportProgress(Player? player, float normalizedDelta)
    {
        // Zero or negative deltas are dropped, and positive ones are capped at 1 before
        // forwarding.
        if (player == null || normalizedDelta <= 0f || !EnsureResolved() || _reportProgress is null) return;
        try { _reportProgress.Invoke(null, new object[] { player, Mathf.Clamp01(normalizedDelta) }); }
        catch { }
    }

    internal static void ReportCompletion(Player? player)
    {
        if (player == null || !EnsureResolved() || _reportCompletion is null) return;
        try { _reportCompletion.Invoke(null, new object[] { player }); }
        catch { }
    }

    internal static void ReportBreeding(Player? player)
    {
        if (player == null || !EnsureResolved() || _reportBreeding is null) return;
        try { _reportBreeding.Invoke(null, new object[] { player }); }
        catch { }
    }
}
