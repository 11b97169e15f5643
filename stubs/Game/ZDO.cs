// Stand-in for the game's networked object data (ZDO), its ids, the shared key hashes
// (ZDOVars) and the ZDO manager: each ZDO keeps typed values by key hash, in one process
// that owns every object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public struct ZDOID : IEquatable<ZDOID>
{
    public static readonly ZDOID None = new ZDOID(0L, 0u);

    public ZDOID(long userID, uint id)
    {
        UserID = userID;
        ID = id;
    }

    public long UserID { get; }

    public uint ID { get; }

    public bool IsNone() => UserID == 0L && ID == 0u;

    public bool Equals(ZDOID other) => UserID == other.UserID && ID == other.ID;

    public override bool Equals(object obj) => obj is ZDOID other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(UserID, ID);

    public override string ToString() => UserID + ":" + ID;
}

public class ZDO
{
    public enum ObjectType
    {
        Default,
        Prioritized,
        Terrain
    }

    public ZDOID m_uid;
    public ObjectType Type;
    public bool Persistent;
    public bool Distant;
    /// <summary>
    /// The owner is set when the ZDO is made, and nothing in this stub changes it afterwards, so
    /// IsOwner keeps the answer it had at creation. In the game, a ZDO's owner can pass from one
    /// peer to another.
    /// </summary>
    private long _owner;
    private int _prefab;
    private Vector3 _position;
    private Quaternion _rotation = Quaternion.identity;
    internal bool destroyed;

    private readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
    private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
    private readonly Dictionary<int, long> _longs = new Dictionary<int, long>();
    private readonly Dictionary<int, string> _strings = new Dictionary<int, string>();

    /// <summary>Key names seen by this ZDO, so a state printout can show them.</summary>
    private static readonly Dictionary<int, string> KeyNames = new Dictionary<int, string>();

    internal ZDO(ZDOID uid, long owner, Vector3 position, int prefab)
    {
        m_uid = uid;
        _owner = owner;
        _position = position;
        _prefab = prefab;
    }

    internal static int Hash(string name)
    {
        int hash = name.GetStableHashCode();
        KeyNames[hash] = name;
        return hash;
    }

    public static string KeyName(int hash) => KeyNames.TryGetValue(hash, out string name) ? name : hash.ToString();

    public bool IsValid() => !destroyed;

    public long GetOwner() => _owner;

    public bool IsOwner() => _owner == ZDOMan.GetSessionID();

    public int GetPrefab() => _prefab;

    public Vector3 GetPosition() => _position;

    public void SetRotation(Quaternion rotation) => _rotation = rotation;

    public int GetInt(string name, int defaultValue = 0) => GetInt(Hash(name), defaultValue);

    public int GetInt(int hash, int defaultValue = 0) => _ints.TryGetValue(hash, out int v) ? v : defaultValue;

    public float GetFloat(string name, float defaultValue = 0f) => GetFloat(Hash(name), defaultValue);

    public float GetFloat(int hash, float defaultValue = 0f) => _floats.TryGetValue(hash, out float v) ? v : defaultValue;

    public long GetLong(string name, long defaultValue = 0L) => GetLong(Hash(name), defaultValue);

    public long GetLong(int hash, long defaultValue = 0L) => _longs.TryGetValue(hash, out long v) ? v : defaultValue;

    public string GetString(string name, string defaultValue = "") => GetString(Hash(name), defaultValue);

    public string GetString(int hash, string defaultValue = "") => _strings.TryGetValue(hash, out string v) ? v : defaultValue;

    public bool GetBool(string name, bool defaultValue = false) => GetBool(Hash(name), defaultValue);

    public bool GetBool(int hash, bool defaultValue = false) => _ints.TryGetValue(hash, out int v) ? v != 0 : defaultValue;

    public void Set(string name, int value) => Set(Hash(name), value);

    public void Set(int hash, int value) => _ints[hash] = value;

    public void Set(string name, float value) => Set(Hash(name), value);

    public void Set(int hash, float value) => _floats[hash] = value;

    public void Set(string name, long value) => Set(Hash(name), value);

    public void Set(int hash, long value) => _longs[hash] = value;

    public void Set(string name, string value) => Set(Hash(name), value);

    public void Set(int hash, string value) => _strings[hash] = value ?? "";

    public void Set(string name, bool value) => Set(Hash(name), value);

    public void Set(int hash, bool value) => _ints[hash] = value ? 1 : 0;

    /// <summary>Every value this ZDO holds, by key name, for a state printout.</summary>
    public IEnumerable<KeyValuePair<string, object>> Values() =>
        _ints.Select(p => new KeyValuePair<string, object>(KeyName(p.Key), p.Value))
            .Concat(_floats.Select(p => new KeyValuePair<string, object>(KeyName(p.Key), p.Value)))
            .Concat(_longs.Select(p => new KeyValuePair<string, object>(KeyName(p.Key), p.Value)))
            .Concat(_strings.Select(p => new KeyValuePair<string, object>(KeyName(p.Key), p.Value)))
            .OrderBy(p => p.Key, StringComparer.Ordinal);
}

public static class ZDOVars
{
    public static readonly int s_health = ZDO.Hash("health");
    public static readonly int s_maxHealth = ZDO.Hash("max_health");
    public static readonly int s_level = ZDO.Hash("level");
    public static readonly int s_tamed = ZDO.Hash("tamed");
    public static readonly int s_tamedName = ZDO.Hash("TamedName");
    public static readonly int s_tameTimeLeft = ZDO.Hash("TameTimeLeft");
    public static readonly int s_tameLastFeeding = ZDO.Hash("TameLastFeeding");
    public static readonly int s_haveSaddleHash = ZDO.Hash("HaveSaddle");
    public static readonly int s_lovePoints = ZDO.Hash("lovePoints");
    public static readonly int s_pregnant = ZDO.Hash("pregnant");
    public static readonly int s_spawnTime = ZDO.Hash("spawntime");
    public static readonly int s_playerID = ZDO.Hash("playerID");
    public static readonly int s_playerName = ZDO.Hash("playerName");
    public static readonly int s_state = ZDO.Hash("state");
    public static readonly int s_creator = ZDO.Hash("creator");
}

public class ZDOMan
{
    public static ZDOMan instance { get; private set; }

    private static long _sessionId;
    private uint _nextId;
    private readonly Dictionary<ZDOID, ZDO> _objects = new Dictionary<ZDOID, ZDO>();

    public ZDOMan(long sessionId)
    {
        _sessionId = sessionId;
        instance = this;
    }

    public static long GetSessionID() => _sessionId;

    public ZDO CreateNewZDO(Vector3 position, int prefabHash)
    {
        var zdo = new ZDO(new ZDOID(_sessionId, ++_nextId), _sessionId, position, prefabHash);
        _objects[zdo.m_uid] = zdo;
        return zdo;
    }

    public ZDO GetZDO(ZDOID id) => id.IsNone() ? null : _objects.TryGetValue(id, out var zdo) ? zdo : null;

    public void DestroyZDO(ZDO zdo)
    {
        if (zdo == null) return;
        zdo.destroyed = true;
        _objects.Remove(zdo.m_uid);
    }
}
