/*
 * Wraps a BepInEx ConfigEntry<T> for syncing, with a flag saying whether it is synchronized and an
 * object slot for a local base value. Value reads and writes the source entry directly.
 * AssignLocalValue writes the entry while LocalBaseValue is null, and otherwise replaces only
 * LocalBaseValue.
 */
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using HarmonyLib;
using JetBrains.Annotations;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace ServerSync;

[PublicAPI]
internal abstract class OwnConfigEntryBase
{
	public object LocalBaseValue;

	public bool SynchronizedConfig = true;

	public abstract ConfigEntryBase BaseConfig { get; }
}

[PublicAPI]
internal class SyncedConfigEntry<T> : OwnConfigEntryBase
{
	public readonly ConfigEntry<T> SourceConfig;

	public SyncedConfigEntry(ConfigEntry<T> sourceConfig)
	{
		SourceConfig = sourceConfig;
	}

	public override ConfigEntryBase BaseConfig => SourceConfig;

	public T Value
	{
		get
		{
			return SourceConfig.Value;
		}
		set
		{
			SourceConfig.Value = value;
		}
	}

	public void AssignLocalValue(T value)
	{
		if (LocalBaseValue == null)
		{
			Value = value;
			return;
		}
		LocalBaseValue = value;
	}
}
