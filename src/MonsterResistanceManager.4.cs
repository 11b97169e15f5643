using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    public static partial class MonsterResistanceManager
    {
        /// <summary>
        /// Coverage presets keyed by id; an id keeps the first preset registered for it.
        /// </summary>
        private static readonly Dictionary<string, HitData.DamageModifiers> _presets;

        private static void AddCoveragePreset(string id, HitData.DamageModifiers mods)
        {
            // Null, empty or already-present ids are ignored, so a later call never replaces an
            // existing preset.
            if (string.IsNullOrEmpty(id) || _presets.ContainsKey(id)) return;
            _presets[id] = mods;
        }
    }
}
