// Stand-in for the game's world generator: answers which biome lies at a map position. The
// stand-in generates no terrain of its own; it reads the terrain tiles placed in the scene.
using UnityEngine;

public class WorldGenerator
{
    private static WorldGenerator s_instance;

    public WorldGenerator()
    {
        s_instance = this;
    }

    public static WorldGenerator instance => s_instance;

    /// <summary>The biome at the map position, from the terrain tile there; None where there is
    /// no tile. The stand-in's tiles hold no heights, so the ocean level and water flags do not
    /// change the answer.</summary>
    public Heightmap.Biome GetBiome(float x, float z, float oceanLevel, bool waterAlwaysOcean)
    {
        return Heightmap.FindBiome(new Vector3(x, 0f, z));
    }
}
