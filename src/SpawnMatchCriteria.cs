/*
 * Optional filters that a SpawnSystem.SpawnData must all pass before a lookup may pick it. An
 * unset field or a false Match flag skips that check, so a fresh instance accepts every non-null
 * spawn. String values are trimmed and compared case-insensitively. Environment lists are compared
 * by size and membership, and the spawn interval is matched within 0.01.
 */
using System;
using System.Collections.Generic;

namespace SolriTia
{
    public sealed class SpawnMatchCriteria
    {
        public global::Heightmap.Biome? Biome;
        public bool? SpawnAtDay;
        public bool? SpawnAtNight;

        /// <summary>
        /// Each Match flag is separate from its value so a blank value can be required. With
        /// MatchRequiredGlobalKey true and RequiredGlobalKey null, both sides normalize to null, so
        /// only spawns with a blank key pass.
        /// </summary>
        public bool MatchRequiredGlobalKey;
        public string RequiredGlobalKey;

        public bool MatchRequiredPersistentEvent;
        public string RequiredPersistentEvent;

        public bool MatchRequiredEnvironments;
        public string[] RequiredEnvironments;

        public int? MaxSpawned;
        public float? SpawnInterval;

        public bool Matches(SpawnSystem.SpawnData spawn)
        {
            if (spawn == null)
                return false;

            if (Biome.HasValue && spawn.m_biome != Biome.Value)
                return false;

            if (SpawnAtDay.HasValue && spawn.m_spawnAtDay != SpawnAtDay.Value)
                return false;

            if (SpawnAtNight.HasValue && spawn.m_spawnAtNight != SpawnAtNight.Value)
                return false;

            if (MatchRequiredGlobalKey &&
                !string.Equals(
                    SpawnEntry.NormalizeName(spawn.m_requiredGlobalKey),
                    SpawnEntry.NormalizeName(RequiredGlobalKey),
                    StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // The spawn's persistent event is read through SpawnSystemCompatibility, the same
            // helper that writes it in SpawnEntry.Apply.
            if (MatchRequiredPersistentEvent &&
                !string.Equals(
                    SpawnEntry.NormalizeName(SpawnSystemCompatibility.GetRequiredPersistentEvent(spawn)),
                    SpawnEntry.NormalizeName(RequiredPersistentEvent),
                    StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (MatchRequiredEnvironments)
            {
                if (!EnvironmentSetsEqual(spawn.m_requiredEnvironments, RequiredEnvironments))
                    return false;
            }

            if (MaxSpawned.HasValue && spawn.m_maxSpawned != MaxSpawned.Value)
                return false;

            // Float tolerance check: a wanted 100 accepts 100.005 but rejects 100.02.
            if (SpawnInterval.HasValue &&
                Math.Abs(spawn.m_spawnInterval - SpawnInterval.Value) > 0.01f)
                return false;

            return true;
        }

        /// <summary>
        /// Reports whether any check in Matches would run at all.
        /// </summary>
        public bool HasAnyConstraint()
        {
            return
                Biome.HasValue ||
                SpawnAtDay.HasValue ||
                SpawnAtNight.HasValue ||
                MatchRequiredGlobalKey ||
                MatchRequiredPersistentEvent ||
                MatchRequiredEnvironments ||
                MaxSpawned.HasValue ||
                SpawnInterval.HasValue;
        }

        /// <summary>
        /// A null list counts as empty, so null and an empty list match. Counts must be equal, then
        /// each expected name must appear in current. A blank expected name never matches, because
        /// NamesEqual returns false for blank input.
        /// </summary>
        private static bool EnvironmentSetsEqual(List<string> current, string[] expected)
        {
            int currentCount = current == null ? 0 : current.Count;
            int expectedCount = expected == null ? 0 : expected.Length;

            if (currentCount != expectedCount)
                return false;

            if (expectedCount == 0)
                return true;

            for (int i = 0; i < expected.Length; i++)
            {
                string wanted = SpawnEntry.NormalizeName(expected[i]);
                bool found = false;

                for (int j = 0; j < currentCount; j++)
                {
                    if (SpawnEntry.NamesEqual(current[j], wanted))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                    return false;
            }

            return true;
        }
    }
}
