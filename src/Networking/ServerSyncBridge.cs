/*
 * Wraps a ServerSync ConfigSync instance so config entries can be registered for server
 * synchronization. Initialize must run before either Add method, or GetSync throws
 * InvalidOperationException.
 */
using System;
using BepInEx.Configuration;

namespace SolriTia.Networking;

/// <summary>
/// Confines the external ServerSync API to one networking boundary.
/// </summary>
internal static class ServerSyncBridge
{
    private static object? _syncObject;

    internal static void Initialize(string pluginGuid, string displayName, string version)
    {
        // Setting the minimum required version equal to the current version means peers must run
        // this exact version.
        ServerSync.ConfigSync sync = new(pluginGuid)
        {
            DisplayName = displayName,
            CurrentVersion = version,
            MinimumRequiredVersion = version,
            ModRequired = true
        };
        _syncObject = sync;
    }

    internal static void AddLockingConfigEntry(ConfigEntry<bool> entry)
    {
        GetSync().AddLockingConfigEntry(entry);
    }

    internal static void AddConfigEntry<T>(ConfigEntry<T> entry)
    {
        ServerSync.SyncedConfigEntry<T> synced = GetSync().AddConfigEntry(entry);
        // Marks the registered entry as synchronized.
        synced.SynchronizedConfig = true;
    }

    internal static void Reset()
    {
        _syncObject = null;
    }

    private static ServerSync.ConfigSync GetSync()
    {
        return _syncObject as ServerSync.ConfigSync
            ?? throw new InvalidOperationException("ServerSyncBridge used before initialization.");
    }
}
