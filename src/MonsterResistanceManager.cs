/*
 * Holds shared static state for a partial class: string-keyed damage-modifier presets and two
 * string sets.
 */
using System.Collections.Generic;
using HarmonyLib;

namespace SolriTia
{
    public static partial class MonsterResistanceManager
    {
        /// <summary>
        /// Readonly fixes only the reference; entries can still change.
        /// </summary>
        private static readonly Dictionary<string, HitData.DamageModifiers> _presets;
        private static readonly HashSet<string> GeneratedCoverage;
        private static readonly HashSet<string> IntentionalNativeProfiles;
    }
}
