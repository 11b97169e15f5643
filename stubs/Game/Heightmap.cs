// Stand-in for the game's heightmap: one square terrain tile, centred on its position, and the
// biome it lies in.
using System;
using UnityEngine;

public class Heightmap : MonoBehaviour
{
    public int m_width = 32;
    public float m_scale = 1f;
    public Biome m_biome = Biome.None;

    [Flags]
    public enum Biome
    {
        None = 0,
        Meadows = 1,
        Swamp = 2,
        Mountain = 4,
        BlackForest = 8,
        Plains = 16,
        AshLands = 32,
        DeepNorth = 64,
        Ocean = 256,
        Mistlands = 512,
        All = 895
    }

    [Flags]
    public enum BiomeArea
    {
        Edge = 1,
        Median = 2,
        Everything = 3
    }

    /// <summary>The biome of the tile under the point, None where there is no tile.</summary>
    public static Biome FindBiome(Vector3 point)
    {
        Heightmap heightmap = FindHeightmap(point);
        return heightmap != null ? heightmap.m_biome : Biome.None;
    }

    /// <summary>The live tile whose square (seen from above) holds the point, or null.</summary>
    internal static Heightmap FindHeightmap(Vector3 point)
    {
        foreach (Heightmap heightmap in UnityEngine.Object.FindObjectsByType<Heightmap>(FindObjectsSortMode.None))
        {
            float half = heightmap.m_width * heightmap.m_scale * 0.5f;
            Vector3 center = heightmap.transform.position;
            if (point.x >= center.x - half && point.x <= center.x + half && point.z >= center.z - half && point.z <= center.z + half)
            {
                return heightmap;
            }
        }

        return null;
    }
}
