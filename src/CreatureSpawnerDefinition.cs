/*
 * Describes one creature spawner, keyed by its creature prefab name. It also holds optional
 * overrides, where null means "not set", and a Configure callback that receives a GameObject and
 * its CreatureSpawner. Only the creature name is fixed at construction, and callers assign
 * everything else.
 */
using System;
using UnityEngine;

namespace SolriTia
{
    public sealed class CreatureSpawnerDefinition
    {
        public readonly string CreaturePrefabName;

        public string TemplateSpawnerName;
        public string SpawnerPrefabName;

        public Nullable<int> MaxLevel;
        public Nullable<int> MinLevel;
        public Nullable<float> LevelupChance;
        public Nullable<float> RespawnTimeMinutes;

        public Nullable<float> TriggerDistance;
        public Nullable<float> TriggerNoise;

        public Nullable<bool> SpawnAtNight;
        public Nullable<bool> SpawnAtDay;
        public Nullable<bool> RequireSpawnArea;
        public Nullable<bool> SpawnInPlayerBase;
        public Nullable<bool> WakeUpAnimation;

        public Nullable<int> SpawnInterval;
        public string RequiredGlobalKey;
        public string BlockingGlobalKey;

        public Nullable<bool> SetPatrolSpawnPoint;
        public Nullable<int> SpawnGroupID;
        public Nullable<int> MaxGroupSpawned;
        public Nullable<float> SpawnGroupRadius;
        public Nullable<float> SpawnerWeight;

        public Action<GameObject, CreatureSpawner> Configure;

        public CreatureSpawnerDefinition(string creaturePrefabName)
        {
            CreaturePrefabName = creaturePrefabName;
        }

        /// <summary>
        /// An explicit SpawnerPrefabName wins. Otherwise the name is derived, so creature "Boar"
        /// gives "Spawner_Boar". When there is no creature name, the result is an empty string.
        /// </summary>
        public string GetSpawnerPrefabName()
        {
            if (!string.IsNullOrEmpty(SpawnerPrefabName))
            {
                return SpawnerPrefabName;
            }

            if (string.IsNullOrEmpty(CreaturePrefabName))
            {
                return string.Empty;
            }

            return "Spawner_" + CreaturePrefabName;
        }
    }
}
