/*
 * Defines weather hazard spawn rows for three prefabs and a status line that reports whether those
 * prefabs are registered in the running ZNetScene. Append builds four rows, two of which share the
 * lightning prefab with separate land and ocean biomes. Each row is tied to named environments
 * through RequiredEnvironments. SetCommon fills the fields all four rows share and takes only the
 * ground offset and its random part. Append and the status report both use the same prefab
 * constants, so they always name the same prefabs.
 */
using System.Collections.Generic;

namespace SolriTia
{
    internal static class WeatherHazardSpawnDefinitions
    {
        internal const string LightningPrefab = "LightningStrike_bal";
        internal const string HailPrefab = "HailProjectile_bal";
        internal const string SporePrefab = "SporeCloud_bal";

        /// <summary>
        /// Returns a single line of text. If ZNetScene.instance is null, it returns a fixed message
        /// without checking any prefab. For example, with only the hail prefab registered, the line
        /// starts "[MM Weather] LightningStrike_bal=MISSING; HailProjectile_bal=REGISTERED;
        /// SporeCloud_bal=MISSING."
        /// </summary>
        internal static string DescribePrefabReadiness()
        {
            ZNetScene scene = ZNetScene.instance;
            if (scene == null) return "[MM Weather] ZNetScene is not ready; /other prefab status unknown.";
            return "[MM Weather] " + DescribePrefab(scene, LightningPrefab) + "; " + DescribePrefab(scene, HailPrefab) + "; " + DescribePrefab(scene, SporePrefab) + ". These are SpawnData targets, not Weather/EnvMan assets. Verify exact BAO environment IDs separately and inspect rows with mm_spawn.";
        }

        private static string DescribePrefab(ZNetScene scene, string prefabId)
        {
            // Reports REGISTERED when GetPrefab returns non-null and MISSING otherwise. The scene
            // must not be null, which the only caller checks first.
            return prefabId + "=" + (scene.GetPrefab(prefabId) != null ? "REGISTERED" : "MISSING");
        }

        internal static void Append(List<SpawnEntry> entries)
        {
            if (entries == null) return;

            // Land lightning uses a mask of seven biomes, a 240 second interval and a chance of 6.
            // It only applies under the three listed environments.
            entries.Add(SpawnEntry.Add(LightningPrefab, "projectile_ashlandmeteor", "Meteor").With(e =>
            {
                e.SpawnName = "BMM Weather - Lightning Land";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Meadows | Heightmap.Biome.Swamp | Heightmap.Biome.Mountain | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains | Heightmap.Biome.DeepNorth | Heightmap.Biome.Mistlands;
                e.MaxSpawned = 1;
                e.SpawnInterval = 240f;
                e.SpawnChance = 6f;
                e.SpawnRadiusMin = 12f;
                e.SpawnRadiusMax = 45f;
                e.RequiredGlobalKey = null;
                e.RequiredPersistentEvent = null;
                e.RequiredEnvironments = new[] { "ThunderStorm", "Mistlands_thunder", "BrivovelBiomes_Darklands_BlackStorm" };
                // SetCommon runs last in each callback, so it would overwrite any field it shares
                // with the lines above. At present none overlap.
                SetCommon(e, 70f, 30f);
            }));

            // This row uses the same prefab over Ocean, with a 360 second interval and a chance of
            // 4 in place of 240 and 6.
            entries.Add(SpawnEntry.Add(LightningPrefab, "projectile_ashlandmeteor", "Meteor").With(e =>
            {
                e.SpawnName = "BMM Weather - Lightning Ocean";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Ocean;
                e.MaxSpawned = 1;
                e.SpawnInterval = 360f;
                e.SpawnChance = 4f;
                e.SpawnRadiusMin = 12f;
                e.SpawnRadiusMax = 45f;
                e.RequiredGlobalKey = null;
                e.RequiredPersistentEvent = null;
                e.RequiredEnvironments = new[] { "ThunderStorm", "BrivovelBiomes_Graushore_SeaSquall" };
                SetCommon(e, 70f, 30f);
            }));

            entries.Add(SpawnEntry.Add(HailPrefab, "CinderSky", "CinderSky CinderRain").With(e =>
            {
                e.SpawnName = "BMM Weather - Hail";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.DeepNorth;
                e.MaxSpawned = 2;
                e.SpawnInterval = 40f;
                e.SpawnChance = 15f;
                e.SpawnRadiusMin = 5f;
                e.SpawnRadiusMax = 40f;
                e.RequiredGlobalKey = null;
                e.RequiredPersistentEvent = null;
                e.RequiredEnvironments = new[] { "BAO_DeepNorth_Hail" };
                SetCommon(e, 90f, 25f);
            }));

            entries.Add(SpawnEntry.Add(SporePrefab, "CinderSky", "CinderSky CinderRain").With(e =>
            {
                e.SpawnName = "BMM Weather - Spore Cloud";
                e.Enabled = true;
                e.DevDisabled = false;
                e.Biome = Heightmap.Biome.Mistlands;
                e.MaxSpawned = 1;
                e.SpawnInterval = 360f;
                e.SpawnChance = 5f;
                e.SpawnRadiusMin = 15f;
                e.SpawnRadiusMax = 45f;
                e.RequiredGlobalKey = null;
                e.RequiredPersistentEvent = null;
                e.RequiredEnvironments = new[] { "BrivovelBiomes_SporeRain" };
                SetCommon(e, 18f, 8f);
            }));
        }

        /// <summary>
        /// Sets the shared fields: group size 1 with zero radius, day and night, altitude from
        /// -1000 to 1000, MaxTilt 90, forest and open ground but not lava, spawning near players
        /// allowed, and level fixed at 1. Only the ground offset pair differs per caller, for
        /// example 70 and 30 for lightning and 90 and 25 for hail.
        /// </summary>
        private static void SetCommon(SpawnEntry e, float groundOffset, float groundOffsetRandom)
        {
            e.GroupSizeMin = 1;
            e.GroupSizeMax = 1;
            e.GroupRadius = 0f;
            e.SpawnAtDay = true;
            e.SpawnAtNight = true;
            e.MinAltitude = -1000f;
            e.MaxAltitude = 1000f;
            e.MaxTilt = 90f;
            e.InLava = false;
            e.OutsideLava = true;
            e.InForest = true;
            e.OutsideForest = true;
            e.CanSpawnCloseToPlayer = true;
            e.InsidePlayerBase = false;
            e.HuntPlayer = false;
            e.MinLevel = 1;
            e.MaxLevel = 1;
            e.GroundOffset = groundOffset;
            e.GroundOffsetRandom = groundOffsetRandom;
            // This clears WarnIfTargetPrefabMissing, which is a different flag from the
            // WarnIfTemplateMissing that the creature rows set to true.
            e.WarnIfTargetPrefabMissing = false;
        }
    }
}
