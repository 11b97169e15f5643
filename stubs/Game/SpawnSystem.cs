// Stand-in for the game's spawn system: holds the spawn lists whose rows say what may spawn where,
// and counts live creatures of a prefab around a point.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpawnSystem : MonoBehaviour
{
    public List<SpawnSystemList> m_spawnLists = new List<SpawnSystemList>();

    /// <summary>One spawn rule: which prefab spawns, where, when and how many.</summary>
    [Serializable]
    public class SpawnData
    {
        public string m_name = "";
        public bool m_enabled = true;
        public bool m_devDisabled;
        public GameObject m_prefab;
        public Heightmap.Biome m_biome;
        public Heightmap.BiomeArea m_biomeArea = Heightmap.BiomeArea.Everything;
        public int m_maxSpawned = 1;
        public float m_spawnInterval = 4f;
        public float m_spawnChance = 100f;
        public float m_spawnDistance = 10f;
        public float m_spawnRadiusMin;
        public float m_spawnRadiusMax;
        public string m_requiredGlobalKey = "";
        public string m_requiredPersistentEvent = "";
        public List<string> m_requiredEnvironments = new List<string>();
        public int m_groupSizeMin = 1;
        public int m_groupSizeMax = 1;
        public float m_groupRadius = 3f;
        public bool m_spawnAtNight = true;
        public bool m_spawnAtDay = true;
        public float m_minAltitude = -1000f;
        public float m_maxAltitude = 1000f;
        public float m_minTilt;
        public float m_maxTilt = 35f;
        public bool m_inForest = true;
        public bool m_outsideForest = true;
        public bool m_inLava;
        public bool m_outsideLava = true;
        public bool m_canSpawnCloseToPlayer;
        public bool m_insidePlayerBase;
        public float m_minOceanDepth;
        public float m_maxOceanDepth;
        public bool m_huntPlayer;
        public float m_groundOffset = 0.5f;
        public float m_groundOffsetRandom;
        public float m_minDistanceFromCenter;
        public float m_maxDistanceFromCenter;
        public int m_maxLevel = 1;
        public int m_minLevel = 1;
        public float m_levelUpMinCenterDistance;
        public float m_overrideLevelupChance = -1f;
        public bool m_foldout;

        /// <summary>A member-wise copy whose lists are new lists, so editing the copy leaves
        /// this row as it was.</summary>
        public SpawnData Clone()
        {
            SpawnData copy = (SpawnData)MemberwiseClone();
            copy.m_requiredEnvironments = m_requiredEnvironments != null ? new List<string>(m_requiredEnvironments) : null;
            return copy;
        }
    }

    /// <summary>The game sets up its networking here; the stand-in has none to set up. It
    /// exists so it can be patched.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Awake()
    {
    }

    /// <summary>Counts live creatures made from the prefab (matched by name, a clone's
    /// "(Clone)" suffix ignored) within maxRange of center. With procreationOnly set, only
    /// creatures that can procreate count.</summary>
    public static int GetNrOfInstances(GameObject prefab, Vector3 center, float maxRange, bool eventCreaturesOnly, bool procreationOnly)
    {
        if (prefab == null)
        {
            return 0;
        }

        string prefabName = StripClone(prefab.name);
        int count = 0;
        foreach (Character character in UnityEngine.Object.FindObjectsByType<Character>(FindObjectsSortMode.None))
        {
            GameObject go = character.gameObject;
            if (go == prefab || !string.Equals(StripClone(go.name), prefabName, StringComparison.Ordinal))
            {
                continue;
            }

            if (Vector3.Distance(go.transform.position, center) > maxRange)
            {
                continue;
            }

            if (eventCreaturesOnly && (character.GetBaseAI() == null || !character.GetBaseAI().IsEventCreature()))
            {
                continue;
            }

            if (procreationOnly && go.GetComponent<Procreation>() == null)
            {
                continue;
            }

            count++;
        }

        return count;
    }

    private static string StripClone(string name)
    {
        const string cloneSuffix = "(Clone)";
        if (name == null)
        {
            return "";
        }

        int index = name.IndexOf(cloneSuffix, StringComparison.Ordinal);
        return index >= 0 ? name.Substring(0, index).TrimEnd() : name;
    }
}
