/*
 * Records a baseline of health and drop rows for a fixed list of creature prefabs, applies health
 * overrides to them, and later logs where the final prefabs differ from that baseline.
 * CaptureNative fills the Native snapshot table. ApplyOwnedProfiles writes health taken from
 * ExplicitHealthOverrides, which RegisterHealthOverride fills, or from a per-definition default.
 * ValidateFinal walks only the snapshots, so it reports nothing unless CaptureNative ran on the
 * same prefab list beforehand. Overrides registered after ApplyOwnedProfiles have no effect until
 * it runs again, and Reset empties both tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    internal static class DeepNorthCreatureService
    {
        /// <summary>
        /// Pairs a prefab name with an optional built-in health. A registered explicit override
        /// wins over it, and every entry in Definitions is built without one, so at present only
        /// registered overrides change health.
        /// </summary>
        private sealed class Definition
        {
            public string Prefab;
            public float? HealthOverride;

            public Definition(string prefab, float? healthOverride = null)
            {
                Prefab = prefab;
                HealthOverride = healthOverride;
            }
        }

        /// <summary>
        /// Fixes which prefabs are audited and in what order. Names are matched ordinally and
        /// case-sensitively against prefab names, so a renamed prefab shows up as missing in
        /// CaptureNative rather than being matched loosely.
        /// </summary>
        private static readonly Definition[] Definitions =
        {
            new Definition("TrollFrost"),
            new Definition("Barka"),
            new Definition("JotunWarrior"),
            new Definition("Moose"),
            new Definition("JotunWitch"),
            new Definition("ShadowPerson"),
            new Definition("Seal"),
            new Definition("Elaking"),
            new Definition("Seal_Pup"),
            new Definition("FallenWarrior"),
            new Definition("BlobMork"),
            new Definition("BlobMorkMini"),
            new Definition("Frysling"),
            new Definition("Deer_White"),
            new Definition("ElakingMole"),
            new Definition("DvergerDeepNorth"),
            new Definition("GoblinDeepNorth"),
            new Definition("FrostWisp"),
            new Definition("Ghost_old"),
            new Definition("Tendril"),
            new Definition("Moose_calf"),
            new Definition("Moose_spiritcaller"),
            new Definition("Bjorn_spiritcaller"),
            new Definition("Boar_spiritcaller"),
            new Definition("Wolf_spiritcaller"),
            new Definition("FrozenKing")
        };

        /// <summary>
        /// DropRows counts every row, including null rows or rows without an item, while DropItems
        /// holds only the normalized names of rows that have an item prefab. DropItems.Count can
        /// therefore be smaller than DropRows.
        /// </summary>
        private sealed class NativeSnapshot
        {
            public float Health;
            public int DropRows;
            public readonly List<string> DropItems = new List<string>();
        }

        /// <summary>
        /// Baseline keyed by prefab name, with one entry for each definition found in the last
        /// CaptureNative call.
        /// </summary>
        private static readonly Dictionary<string, NativeSnapshot> Native =
            new Dictionary<string, NativeSnapshot>(StringComparer.Ordinal);

        /// <summary>
        /// Per-prefab health registered by callers; it outlives CaptureNative and is cleared only
        /// by Reset.
        /// </summary>
        private static readonly Dictionary<string, float> ExplicitHealthOverrides =
            new Dictionary<string, float>(StringComparer.Ordinal);

        /// <summary>
        /// Builds a fresh array on each call, in Definitions order, so callers may change it
        /// without affecting the audit list.
        /// </summary>
        internal static string[] GetAuditedPrefabIds()
        {
            string[] result = new string[Definitions.Length];
            for (int i = 0; i < Definitions.Length; i++)
                result[i] = Definitions[i].Prefab;
            return result;
        }

        /// <summary>
        /// Ignores empty names and zero or negative health. Registering the same prefab again
        /// replaces the value, so registering 500 and then 800 leaves 800.
        /// </summary>
        public static void RegisterHealthOverride(string prefab, float health)
        {
            if (string.IsNullOrEmpty(prefab) || health <= 0f)
                return;

            ExplicitHealthOverrides[prefab] = health;
        }

        public static void CaptureNative(IList<GameObject> prefabs)
        {
            // Cleared before the null check, so a null list leaves an empty baseline and a later
            // ValidateFinal logs no differences.
            Native.Clear();
            if (prefabs == null)
                return;

            Dictionary<string, GameObject> lookup = BuildLookup(prefabs);
            int found = 0;
            int missing = 0;

            for (int i = 0; i < Definitions.Length; i++)
            {
                Definition definition = Definitions[i];
                GameObject prefab;
                // Missing or null prefabs get no snapshot and are counted and warned about, not
                // treated as errors.
                if (!lookup.TryGetValue(definition.Prefab, out prefab) || prefab == null)
                {
                    missing++;
                    Launch.LogWarning("DeepNorthCreatureService: expected Deep North prefab not present: '" + definition.Prefab + "'. It may have been renamed in this game build.");
                    continue;
                }

                Character character = prefab.GetComponent<Character>();
                if (character == null)
                {
                    missing++;
                    Launch.LogWarning("DeepNorthCreatureService: prefab has no Character: '" + definition.Prefab + "'.");
                    continue;
                }

                NativeSnapshot snapshot = new NativeSnapshot();
                // Read before ApplyOwnedProfiles can overwrite m_health, which makes this the true
                // native value only when capture runs first.
                snapshot.Health = character.m_health;

                CharacterDrop drops = prefab.GetComponent<CharacterDrop>();
                if (drops != null && drops.m_drops != null)
                {
                    // Counts null rows too; ValidateFinal compares this raw count against the
                    // final list length.
                    snapshot.DropRows = drops.m_drops.Count;
                    for (int dropIndex = 0; dropIndex < drops.m_drops.Count; dropIndex++)
                    {
                        CharacterDrop.Drop drop = drops.m_drops[dropIndex];
                        if (drop == null || drop.m_prefab == null)
                            continue;

                        snapshot.DropItems.Add(SpawnEntry.NormalizePrefabName(drop.m_prefab.name));
                    }
                }

                Native[definition.Prefab] = snapshot;
                found++;
            }

            // found plus missing always equals Definitions.Length, because each definition takes
            // exactly one of the three branches.
            Launch.LogDiagnostic("DeepNorthCreatureService captured runtime-native baseline: found=" + found + "/" + Definitions.Length + ", missing=" + missing + ".");
        }

        /// <summary>
        /// Writes health onto the live Character components of the listed prefabs, and warns for
        /// each one that lacks an authored resistance profile. Resistances themselves are left
        /// untouched here.
        /// </summary>
        public static void ApplyOwnedProfiles(IList<GameObject> prefabs)
        {
            if (prefabs == null)
                return;

            Dictionary<string, GameObject> lookup = BuildLookup(prefabs);
            int healthOverrides = 0;
            int missingProfiles = 0;

            for (int i = 0; i < Definitions.Length; i++)
            {
                Definition definition = Definitions[i];
                GameObject prefab;
                if (!lookup.TryGetValue(definition.Prefab, out prefab) || prefab == null)
                    continue;

                Character character = prefab.GetComponent<Character>();
                if (character == null)
                    continue;

                float health;
                // Precedence is registered override first, then the definition's own
                // HealthOverride, otherwise health is left as it is.
                bool hasHealth = ExplicitHealthOverrides.TryGetValue(definition.Prefab, out health);
                if (!hasHealth && definition.HealthOverride.HasValue)
                {
                    health = definition.HealthOverride.Value;
                    hasHealth = true;
                }

                // Registered values are already positive; this check also keeps a non-positive
                // definition default from being applied.
                if (hasHealth && health > 0f)
                {
                    character.m_health = health;
                    healthOverrides++;
                }

                if (!MonsterResistanceManager.HasAuthoredProfile(definition.Prefab))
                {
                    missingProfiles++;
                    Launch.LogWarning("DeepNorthCreatureService: no explicit MM resistance profile for Deep North creature '" + definition.Prefab + "'. Runtime-native modifiers will be preserved.");
                }
            }

            Launch.LogDiagnostic("DeepNorthCreatureService final ownership pass: explicit-health-overrides=" + healthOverrides + ", missing-resistance-profiles=" + missingProfiles + ".");
        }

        public static void ValidateFinal(IList<GameObject> prefabs)
        {
            if (prefabs == null)
                return;

            Dictionary<string, GameObject> lookup = BuildLookup(prefabs);
            int healthDifferences = 0;
            int dropTableCountDifferences = 0;

            // Only prefabs captured in the baseline are checked; a prefab present now but missing
            // at capture time is not reported.
            foreach (var item in Native)
            {
                GameObject prefab;
                if (!lookup.TryGetValue(item.Key, out prefab) || prefab == null)
                    continue;

                Character character = prefab.GetComponent<Character>();
                // Mathf.Approximately tolerates float rounding. For example, a native 250 changed
                // to 400 with an override registered is silent, while 250 changed to 300 with no
                // override is logged.
                if (character != null && !Mathf.Approximately(character.m_health, item.Value.Health))
                {
                    // This is only a diagnostic. Explicit overrides are intentional; a native Deep North
                    // health change without an override is still worth logging for balance review.
                    if (!ExplicitHealthOverrides.ContainsKey(item.Key))
                    {
                        healthDifferences++;
                        Launch.LogDiagnostic("Deep North final health differs from native baseline: '" + item.Key + "' native=" + item.Value.Health + ", final=" + character.m_health + ".");
                    }
                }

                CharacterDrop drops = prefab.GetComponent<CharacterDrop>();
                // A missing CharacterDrop counts as zero rows, so a native table of 3 rows whose
                // component is gone logs native=3, final=0.
                int currentRows = drops != null && drops.m_drops != null ? drops.m_drops.Count : 0;
                if (currentRows != item.Value.DropRows)
                {
                    dropTableCountDifferences++;
                    Launch.LogDiagnostic("Deep North final drop row count differs from native baseline: '" + item.Key + "' native=" + item.Value.DropRows + ", final=" + currentRows + ". This is valid when MM/BAO migrated rules add/edit drops.");
                }
            }

            Launch.LogDiagnostic("DeepNorthCreatureService validation: health-differences=" + healthDifferences + ", drop-table-row-count-differences=" + dropTableCountDifferences + ".");
        }

        /// <summary>
        /// Linear ordinal scan of Definitions, so the case must match exactly and a null or empty
        /// name returns false.
        /// </summary>
        public static bool IsKnownDeepNorthPrefab(string prefabName)
        {
            if (string.IsNullOrEmpty(prefabName))
                return false;

            for (int i = 0; i < Definitions.Length; i++)
            {
                if (string.Equals(Definitions[i].Prefab, prefabName, StringComparison.Ordinal))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Clears registered overrides as well as the baseline, so callers must register overrides
        /// again before the next ApplyOwnedProfiles.
        /// </summary>
        public static void Reset()
        {
            Native.Clear();
            ExplicitHealthOverrides.Clear();
        }

        /// <summary>
        /// Name-to-prefab map in which the first prefab with a given name wins; later duplicates
        /// and null or nameless entries are skipped.
        /// </summary>
        private static Dictionary<string, GameObject> BuildLookup(IList<GameObject> prefabs)
        {
            Dictionary<string, GameObject> lookup =
                new Dictionary<string, GameObject>(StringComparer.Ordinal);

            for (int i = 0; i < prefabs.Count; i++)
            {
                GameObject prefab = prefabs[i];
                if (prefab == null || string.IsNullOrEmpty(prefab.name))
                    continue;

                if (!lookup.ContainsKey(prefab.name))
                    lookup.Add(prefab.name, prefab);
            }

            return lookup;
        }
    }
}
