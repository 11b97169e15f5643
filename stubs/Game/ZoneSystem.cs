// Stand-in for the game's zone system: the world's global keys (progress flags such as bosses
// defeated) and what the ground is like at a point.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZoneSystem : MonoBehaviour
{
    private static ZoneSystem s_instance;

    public HashSet<string> m_globalKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    public static ZoneSystem instance => s_instance;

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

    public void SetGlobalKey(string name)
    {
        m_globalKeys.Add(name);
    }

    public bool GetGlobalKey(string name)
    {
        return m_globalKeys.Contains(name);
    }

    public bool GetGlobalKey(GlobalKeys key)
    {
        return m_globalKeys.Contains(key.ToString());
    }

    /// <summary>Whether the ground at the point is lava. Where there is no terrain tile the
    /// caller's default is the answer; the stand-in's tiles carry no lava, so on a tile it is
    /// not.</summary>
    public bool IsLava(Vector3 point, bool defaultIfNoHeightmap)
    {
        return Heightmap.FindHeightmap(point) == null ? defaultIfNoHeightmap : false;
    }
}
