// Stand-in for the ServerSync library's ConfigSync and CustomSyncedValueBase, whose other
// classes are vendored in src/ServerSync. It keeps the registered entries and the lock entry;
// there is no network here to sync them over, so each entry keeps its local value.
using System;
using System.Collections.Generic;
using BepInEx.Configuration;

namespace ServerSync;

internal class ConfigSync
{
	public readonly string Name;
	public string DisplayName;
	public string CurrentVersion;
	public string MinimumRequiredVersion;
	public bool ModRequired;

	public readonly List<OwnConfigEntryBase> Entries = new();
	public readonly List<CustomSyncedValueBase> CustomValues = new();
	public OwnConfigEntryBase LockEntry;

	public ConfigSync(string name)
	{
		Name = name;
	}

	public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
	{
		foreach (OwnConfigEntryBase existing in Entries)
			if (existing.BaseConfig == configEntry) return (SyncedConfigEntry<T>)existing;
		var synced = new SyncedConfigEntry<T>(configEntry);
		Entries.Add(synced);
		return synced;
	}

	public OwnConfigEntryBase AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig) where T : IConvertible
	{
		if (LockEntry != null) throw new InvalidOperationException("Cannot initialize locking ConfigEntry twice");
		LockEntry = AddConfigEntry(lockingConfig);
		return LockEntry;
	}
}

internal abstract class CustomSyncedValueBase
{
	public readonly string Identifier;
	public readonly Type Type;
	public readonly int Priority;
	public object LocalBaseValue;
	protected bool localIsOwner = true;
	private object _boxedValue;

	protected CustomSyncedValueBase(ConfigSync configSync, string identifier, Type type, int priority)
	{
		Identifier = identifier;
		Type = type;
		Priority = priority;
		configSync.CustomValues.Add(this);
	}

	public object BoxedValue
	{
		get => _boxedValue;
		set => _boxedValue = value;
	}
}
