// Stand-in for the game's creature spawner (a fixed point in the world that spawns one creature
// and respawns it after a while): here it only holds its settings and spawns nothing.
using UnityEngine;

public class CreatureSpawner : MonoBehaviour
{
    public GameObject m_creaturePrefab;
    public int m_maxLevel = 1;
    public int m_minLevel = 1;
    public float m_levelupChance = 10f;
    public float m_respawnTimeMinuts = 20f;
    public float m_triggerDistance = 60f;
    public float m_triggerNoise;
    public bool m_spawnAtNight = true;
    public bool m_spawnAtDay = true;
    public bool m_requireSpawnArea;
    public bool m_spawnInPlayerBase;
    public bool m_wakeUpAnimation;
    public int m_spawnInterval = 5;
    public string m_requiredGlobalKey = "";
    public string m_blockingGlobalKey = "";
    public bool m_setPatrolSpawnPoint;
    public int m_spawnGroupID;
    public int m_maxGroupSpawned = 1;
    public float m_spawnGroupRadius;
    public float m_spawnerWeight = 1f;
}
