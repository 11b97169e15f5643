// Stand-in for the game's network session: one host that owns every object. It is
// single-player unless the world data says otherwise; other online players are peers the host
// lists. World time (GetTime) runs with the engine clock.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZNetPeer
{
    public long m_uid;
    public string m_playerName = "";
    public ZDOID m_characterID = ZDOID.None;
}

public class ZNet : MonoBehaviour
{
    public static ZNet instance { get; private set; }

    /// <summary>A world started alone; the host clears it for a multiplayer world.</summary>
    public static bool IsSinglePlayer { get; set; } = true;

    /// <summary>World time, in seconds, when the session started.</summary>
    public double m_worldStartSeconds;
    public bool m_isServer = true;
    public bool m_isDedicated;
    public readonly List<ZNetPeer> m_peers = new List<ZNetPeer>();

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public static long GetUID() => ZDOMan.GetSessionID();

    public bool IsServer() => m_isServer;

    public bool IsDedicated() => m_isDedicated;

    public double GetTimeSeconds() => m_worldStartSeconds + Time.time;

    public DateTime GetTime() => new DateTime(TimeSpan.FromSeconds(GetTimeSeconds()).Ticks);

    /// <summary>Players online: the peers, and the host's own player unless it is dedicated.</summary>
    public int GetNrOfPlayers() => m_peers.Count + (m_isDedicated ? 0 : 1);

    public ZNetPeer GetPeer(long uid) => m_peers.Find(p => p.m_uid == uid);
}
