/*
 * Tells whether a creature belongs to the NorseDemigods assembly so it can be left alone.
 * Installation is found by one scan of the loaded assemblies, plus an AssemblyLoad hook that
 * catches later loads. For each creature, a few prefab names are decided outright. The rest are
 * decided by looking for any component whose type comes from that assembly, and that answer is
 * cached per GameObject and refreshed at most every half second of unscaled time.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SolriTia.Compatibility;

/// <summary>
/// Prevent MM from throttling NorseDemigods-owned allied creatures.
/// Detection is lazy so MM's Awake can run before NorseDemigods has loaded.
/// </summary>
internal static class NorseDemigodsCompatibility
{
    /// <summary>
    /// Measured against Time.unscaledTime, so pausing or changing the time scale does not stretch
    /// the cache lifetime.
    /// </summary>
    private const float OwnershipRefreshSeconds = 0.5f;

    private static bool _scanned;
    /// <summary>
    /// Volatile because the AssemblyLoad handler may set it from whichever thread loads the
    /// assembly; once true it is never cleared.
    /// </summary>
    private static volatile bool _detected;

    private sealed class OwnershipSnapshot
    {
        internal float NextRefresh;
        internal bool Owned;
    }

    /// <summary>
    /// Caches the ownership result per creature and refreshes it periodically.
    /// </summary>
    private static ConditionalWeakTable<GameObject, OwnershipSnapshot> OwnershipByCreature = new();

    /// <summary>
    /// The static constructor runs before any member of the class is used, so the hook is already
    /// subscribed when IsInstalled first scans.
    /// </summary>
    static NorseDemigodsCompatibility()
    {
        AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;
    }

    private static void OnAssemblyLoad(object sender, AssemblyLoadEventArgs args)
    {
        // Catches the NorseDemigods assembly if it loads after the initial scan.
        if (args.LoadedAssembly != null &&
            string.Equals(args.LoadedAssembly.GetName().Name, "NorseDemigods", StringComparison.OrdinalIgnoreCase))
            _detected = true;
    }

    private static bool IsInstalled()
    {
        if (_detected) return true;
        // The full scan runs only once; after that, only the load hook can turn a negative answer
        // into a positive one.
        if (_scanned) return false;

        _scanned = true;
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (!string.Equals(assembly.GetName().Name, "NorseDemigods",
                StringComparison.OrdinalIgnoreCase))
                continue;

            _detected = true;
            break;
        }

        return _detected;
    }

    internal static void ResetOwnershipCache()
    {
        // Swapping in a new table drops every snapshot, so each creature is reevaluated on its
        // next call.
        OwnershipByCreature = new ConditionalWeakTable<GameObject, OwnershipSnapshot>();
    }

    internal static bool OwnsCreature(Tameable? tameable) =>
        tameable != null && OwnsCreature(tameable.gameObject);

    internal static bool OwnsCreature(GameObject? creature)
    {
        if (creature == null || !IsInstalled()) return false;

        // Summoned minions are never treated as owned.
        var prefab = Utils.GetPrefabName(creature);
        if (string.Equals(prefab, "Ulv_minion", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(prefab, "Charred_Twitcher_minion", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(prefab, "tentacle_minion", StringComparison.OrdinalIgnoreCase)) return false;

        // Friendly wolves and ulvs are always owned.
        if (string.Equals(prefab, "Wolf_Friendly", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(prefab, "Ulv_Friendly", StringComparison.OrdinalIgnoreCase)) return true;

        // A new snapshot has NextRefresh 0, so its first lookup always computes. For example, a
        // result computed at unscaledTime 10.0 is reused until 10.5.
        var snapshot = OwnershipByCreature.GetValue(creature, _ => new OwnershipSnapshot());
        var now = Time.unscaledTime;
        if (now < snapshot.NextRefresh) return snapshot.Owned;

        snapshot.NextRefresh = now + OwnershipRefreshSeconds;
        snapshot.Owned = HasNorseDriver(creature);
        return snapshot.Owned;
    }

    private static bool HasNorseDriver(GameObject creature)
    {
        foreach (var component in creature.GetComponents<Component>())
        {
            if (component == null) continue;
            var type = component.GetType();
            var assemblyName = type.Assembly.GetName().Name;
            if (string.Equals(assemblyName, "NorseDemigods", StringComparison.OrdinalIgnoreCase))
                return true;
        }

        return false;
    }
}
