// Stand-in for the game's random event: one raid, with the conditions that allow it and the
// spawn rows it brings.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RandomEvent
{
    public string m_name = "";
    public bool m_enabled = true;
    public bool m_devDisabled;
    public bool m_random = true;
    public float m_duration = 60f;
    public bool m_nearBaseOnly = true;
    public bool m_pauseIfNoPlayerInArea = true;
    public float m_eventRange = 96f;
    public float m_spawnerDelay;
    public Heightmap.Biome m_biome;
    public List<string> m_requiredGlobalKeys = new List<string>();
    public List<string> m_notRequiredGlobalKeys = new List<string>();
    public List<string> m_altRequiredPlayerKeysAny = new List<string>();
    public List<string> m_altRequiredPlayerKeysAll = new List<string>();
    public List<string> m_altNotRequiredPlayerKeys = new List<string>();
    public List<ItemDrop> m_altRequiredKnownItems = new List<ItemDrop>();
    public List<ItemDrop> m_altRequiredNotKnownItems = new List<ItemDrop>();
    public string m_startMessage = "";
    public string m_endMessage = "";
    public string m_forceMusic = "";
    public string m_forceEnvironment = "";
    public List<SpawnSystem.SpawnData> m_spawn = new List<SpawnSystem.SpawnData>();

    /// <summary>Where a running copy of the event takes place, and how long it has run.</summary>
    [NonSerialized]
    public Vector3 m_pos;

    [NonSerialized]
    public float m_time;

    /// <summary>A member-wise copy with new lists; the spawn rows are cloned too, so editing
    /// the copy leaves this event as it was.</summary>
    public RandomEvent Clone()
    {
        RandomEvent copy = (RandomEvent)MemberwiseClone();
        copy.m_requiredGlobalKeys = CopyList(m_requiredGlobalKeys);
        copy.m_notRequiredGlobalKeys = CopyList(m_notRequiredGlobalKeys);
        copy.m_altRequiredPlayerKeysAny = CopyList(m_altRequiredPlayerKeysAny);
        copy.m_altRequiredPlayerKeysAll = CopyList(m_altRequiredPlayerKeysAll);
        copy.m_altNotRequiredPlayerKeys = CopyList(m_altNotRequiredPlayerKeys);
        copy.m_altRequiredKnownItems = CopyList(m_altRequiredKnownItems);
        copy.m_altRequiredNotKnownItems = CopyList(m_altRequiredNotKnownItems);
        if (m_spawn != null)
        {
            copy.m_spawn = new List<SpawnSystem.SpawnData>(m_spawn.Count);
            foreach (SpawnSystem.SpawnData spawn in m_spawn)
            {
                copy.m_spawn.Add(spawn != null ? spawn.Clone() : null);
            }
        }

        return copy;
    }

    private static List<T> CopyList<T>(List<T> list)
    {
        return list != null ? new List<T>(list) : null;
    }
}
