using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    public static partial class MonsterResistanceManager
    {
        private static void AddCoveragePreset(string id, HitData.DamageModifiers mods)
        {
            // Null, empty or already-present ids are ignored, so a later call never replaces an
            // existing preset.
            if (string.IsNullOrEmpty(id) || _presets.ContainsKey(id)) return;
            _presets[id] = mods;
        }

        /// <summary>
        /// Logs the count of authored initializer rows, before any family alias is added.
        /// </summary>
        private static void RegisterRuntimeCoverageBaseline()
        {
            Launch.LogDiagnostic("MonsterResistanceManager coverage baseline: authored-profiles=" + _presets.Count + ".");
        }
    }
}
