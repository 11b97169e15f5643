/*
 * A typed wrapper over CustomSyncedValueBase whose Value casts the boxed value to T.
 * AssignLocalValue writes Value directly when the local side is the owner, and otherwise only
 * stores the value as LocalBaseValue.
 */
using BepInEx.Configuration;
using HarmonyLib;
using JetBrains.Annotations;

namespace ServerSync;

[PublicAPI]
internal sealed class CustomSyncedValue<T> : CustomSyncedValueBase
{
	public T Value
	{
		get
		{
			return (T)BoxedValue;
		}
		set
		{
			BoxedValue = value;
		}
	}

	public CustomSyncedValue(ConfigSync configSync, string identifier, T value = default(T), int priority = 0)
		: base(configSync, identifier, typeof(T), priority)
	{
		Value = value;
	}

	public void AssignLocalValue(T value)
	{
		if (localIsOwner)
		{
			Value = value;
			return;
		}
		LocalBaseValue = value;
	}
}
