/*
 * Carries a nullable ReadOnly flag, false by default, that is marked as used implicitly.
 */
using System;
using System.ComponentModel;
using BepInEx.Configuration;
using JetBrains.Annotations;
using Object = UnityEngine.Object;

namespace ServerSync;

internal class ConfigurationManagerAttributes
{
	[UsedImplicitly]
	public bool? ReadOnly = false;
}
