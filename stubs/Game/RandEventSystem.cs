// Stand-in for the game's random event system: the raids the world can start. StartRandomEvent
// picks an enabled random event whose global keys are met and whose biome holds a player, and
// starts it there; a running event announces itself to the players in its range, spawns its
// rows' creatures around its position as event creatures, and ends after its duration.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class RandEventSystem : MonoBehaviour
{
    private static RandEventSystem s_instance;

    public List<RandomEvent> m_events = new List<RandomEvent>();
    private RandomEvent m_activeEvent;
    private readonly List<float> m_rowTimers = new List<float>();

    public static RandEventSystem instance => s_instance;

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        if (s_instance == this)
        {
            s_instance = null;
        }
    }

    public RandomEvent GetActiveEvent() => m_activeEvent;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartRandomEvent()
    {
        var possible = new List<(RandomEvent evt, Vector3 pos)>();
        foreach (RandomEvent evt in m_events)
        {
            if (evt == null || !evt.m_enabled || evt.m_devDisabled || !evt.m_random || !HaveGlobalKeys(evt)) continue;
            foreach (Player player in Player.GetAllPlayers())
                if ((Heightmap.FindBiome(player.transform.position) & evt.m_biome) != 0) possible.Add((evt, player.transform.position));
        }

        if (possible.Count == 0) return;
        var pick = possible[Random.Range(0, possible.Count)];
        SetRandomEvent(pick.evt, pick.pos);
    }

    public bool HaveGlobalKeys(RandomEvent evt)
    {
        ZoneSystem zones = ZoneSystem.instance;
        foreach (string key in evt.m_requiredGlobalKeys)
            if (zones == null || !zones.GetGlobalKey(key)) return false;
        foreach (string key in evt.m_notRequiredGlobalKeys)
            if (zones != null && zones.GetGlobalKey(key)) return false;
        return true;
    }

    /// <summary>Starts the named event at the position, whatever its conditions; false when no
    /// event has that name.</summary>
    public bool SetRandomEventByName(string name, Vector3 pos)
    {
        RandomEvent evt = m_events.FirstOrDefault(e => e != null && e.m_name == name);
        if (evt == null) return false;
        SetRandomEvent(evt, pos);
        return true;
    }

    public void SetRandomEvent(RandomEvent evt, Vector3 pos)
    {
        if (m_activeEvent != null) EndActiveEvent();
        m_activeEvent = evt.Clone();
        m_activeEvent.m_pos = pos;
        m_activeEvent.m_time = 0f;
        m_rowTimers.Clear();
        m_rowTimers.AddRange(m_activeEvent.m_spawn.Select(_ => 0f));
        Announce(m_activeEvent.m_startMessage);
        SpawnRows(float.MaxValue);
    }

    private void Announce(string message)
    {
        if (string.IsNullOrEmpty(message)) return;
        foreach (Player player in Player.GetAllPlayers())
            if (Vector3.Distance(player.transform.position, m_activeEvent.m_pos) <= m_activeEvent.m_eventRange)
                player.Message(MessageHud.MessageType.Center, message);
    }

    private void EndActiveEvent()
    {
        Announce(m_activeEvent.m_endMessage);
        m_activeEvent = null;
    }

    private void Update()
    {
        if (m_activeEvent == null) return;
        m_activeEvent.m_time += Time.deltaTime;
        if (m_activeEvent.m_time >= m_activeEvent.m_duration)
        {
            EndActiveEvent();
            return;
        }

        SpawnRows(Time.deltaTime);
    }

    /// <summary>Each row spawns a group when its interval has passed and its chance rolls,
    /// while fewer than its maximum of its creatures are near the event.</summary>
    private void SpawnRows(float dt)
    {
        for (int i = 0; i < m_activeEvent.m_spawn.Count; i++)
        {
            SpawnSystem.SpawnData row = m_activeEvent.m_spawn[i];
            if (row == null || row.m_prefab == null || !row.m_enabled) continue;
            m_rowTimers[i] += dt;
            if (m_rowTimers[i] < row.m_spawnInterval) continue;
            m_rowTimers[i] = 0f;
            if (Random.value * 100f > row.m_spawnChance) continue;
            int present = SpawnSystem.GetNrOfInstances(row.m_prefab, m_activeEvent.m_pos, m_activeEvent.m_eventRange, true, false);
            int group = Random.Range(row.m_groupSizeMin, row.m_groupSizeMax + 1);
            for (int n = 0; n < group && present + n < row.m_maxSpawned; n++) SpawnEventCreature(row);
        }
    }

    private void SpawnEventCreature(SpawnSystem.SpawnData row)
    {
        Vector2 offset = Random.insideUnitCircle.normalized * Mathf.Max(row.m_spawnDistance, 10f);
        Vector3 pos = m_activeEvent.m_pos + new Vector3(offset.x, 0f, offset.y);
        GameObject go = Instantiate(row.m_prefab, pos, Quaternion.identity);
        Character character = go.GetComponent<Character>();
        int level = Random.Range(row.m_minLevel, Mathf.Max(row.m_minLevel, row.m_maxLevel) + 1);
        if (character != null && level > 1) character.SetLevel(level);
        BaseAI ai = go.GetComponent<BaseAI>();
        if (ai != null)
        {
            ai.m_eventCreature = true;
            ai.SetHuntPlayer(row.m_huntPlayer);
        }
    }
}
