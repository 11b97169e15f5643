/*
 * Maps creature prefab names, ignoring case, to factions and writes the chosen faction onto each
 * character as it wakes. A rule either gives a fixed faction or picks one from the biome at the
 * character's position and from day or night. Faction names are turned into IDs through
 * CustomFactionRegistry, so a name it does not know leaves the character unchanged. Rules added
 * after a character wakes do not affect that character.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CreatureFactionRegistry {
  public enum Mode {
    Static,
    DynamicBiome
  }

  public enum TimeCondition {
    Any,
    Day,
    Night
  }

  public sealed class BiomeTimeFactionRule {
    public Heightmap.Biome Biome;
    public TimeCondition Time;
    public string FactionName;

    public BiomeTimeFactionRule(Heightmap.Biome biome, TimeCondition time, string factionName) {
      Biome = biome;
      Time = time;
      FactionName = factionName;
    }
  }

  public sealed class CreatureFactionRule {
    public string PrefabName;
    public string DefaultFactionName;
    public Mode Mode = Mode.Static;
    // BiomeTimeFactions is preferred and supports day/night specialized biome rows.
    // BiomeFactions remains as a lower-priority compatibility map when no time-specific row matches.
    public Dictionary<Heightmap.Biome, string> BiomeFactions = new Dictionary<Heightmap.Biome, string>();
    public List<BiomeTimeFactionRule> BiomeTimeFactions = new List<BiomeTimeFactionRule>();
  }

  private static readonly Dictionary<string, CreatureFactionRule> Rules = new Dictionary<string, CreatureFactionRule>(System.StringComparer.OrdinalIgnoreCase);
  /// <summary>
  /// Global fallback, consulted only by DynamicBiome rules whose DefaultFactionName is empty.
  /// </summary>
  private static readonly Dictionary<Heightmap.Biome, string> DefaultBiomeFactions = new Dictionary<Heightmap.Biome, string>();

  /// <summary>
  /// A later rule with the same prefab name in any casing replaces the earlier one; null rules and
  /// empty names are ignored.
  /// </summary>
  public static void RegisterCreature(CreatureFactionRule rule) {
    if (rule == null || string.IsNullOrEmpty(rule.PrefabName)) return;
    Rules[rule.PrefabName] = rule;
  }

  public static void SetBiomeFaction(Heightmap.Biome biome, string factionName) {
    DefaultBiomeFactions[biome] = factionName;
  }

  /// <summary>
  /// These names are resolved only when Apply runs. Deep North shares the mountain faction name,
  /// and calling this again overwrites any earlier SetBiomeFaction values for these biomes.
  /// </summary>
  public static void RegisterDefaultBiomeFactionMap() {
    var meadows = Heightmap.Biome.Meadows;
    var forest = Heightmap.Biome.BlackForest;
    var swamp = Heightmap.Biome.Swamp;
    var mountains = Heightmap.Biome.Mountain;
    var plains = Heightmap.Biome.Plains;
    var ocean = Heightmap.Biome.Ocean;
    var mistlands = Heightmap.Biome.Mistlands;
    var ashlands = Heightmap.Biome.AshLands;
    var deepNorth = Heightmap.Biome.DeepNorth;

    SetBiomeFaction(meadows, "AnimalsVeg");
    SetBiomeFaction(forest, "ForestMonsters");
    SetBiomeFaction(swamp, "Undead");
    SetBiomeFaction(mountains, "MountainMonsters");
    SetBiomeFaction(plains, "PlainsMonsters");
    SetBiomeFaction(ocean, "SeaMonsters");
    SetBiomeFaction(mistlands, "MistlandsMonsters");
    SetBiomeFaction(ashlands, "Demon");
    SetBiomeFaction(deepNorth, "MountainMonsters");
  }

  public static void InitExampleRegistry() {
    RegisterDefaultBiomeFactionMap();
  }

  public static void Apply(Character character) {
    if (character == null) return;

    string prefab = GetPrefabName(character.gameObject);
    // Characters without a rule keep the faction their prefab already had.
    if (!Rules.TryGetValue(prefab, out CreatureFactionRule rule)) return;

    string factionName = rule.DefaultFactionName;
    // Lookup order is a matching time row, then the rule's BiomeFactions, then the global map, the
    // last only when no default name is set. Example: with default "Undead", a Swamp spawn with no
    // rows keeps "Undead" even if the global map lists Swamp.
    if (rule.Mode == Mode.DynamicBiome) {
      Heightmap.Biome biome = GetBiome(character.transform.position);
      BiomeTimeFactionRule timedRule = FindBiomeTimeRule(rule, biome);
      if (timedRule != null) {
        factionName = timedRule.FactionName;
      } else if (rule.BiomeFactions.TryGetValue(biome, out string configuredFaction)) {
        factionName = configuredFaction;
      } else if (string.IsNullOrEmpty(factionName) && DefaultBiomeFactions.TryGetValue(biome, out string fallbackFaction)) {
        factionName = fallbackFaction;
      }
    }
    // No name, or a name the registry lacks, leaves m_faction untouched.
    if (string.IsNullOrEmpty(factionName)) return;

    if (!CustomFactionRegistry.TryGetFaction(factionName, out var faction)) return;
    // The registry ID is cast straight into the enum, so custom IDs need not be named enum values.
    character.m_faction = (Character.Faction)faction.ID;
  }

  /// <summary>
  /// An exact Day or Night row for the biome returns at once. Otherwise the last Any row seen is
  /// returned, or null. Any rows never equal the current time, which is only ever Day or Night.
  /// </summary>
  private static BiomeTimeFactionRule FindBiomeTimeRule(CreatureFactionRule rule, Heightmap.Biome biome) {
    if (rule.BiomeTimeFactions == null || rule.BiomeTimeFactions.Count == 0) return null;

    TimeCondition currentTime = IsNight() ? TimeCondition.Night : TimeCondition.Day;
    BiomeTimeFactionRule fallback = null;

    for (int index = 0; index < rule.BiomeTimeFactions.Count; index++) {
      BiomeTimeFactionRule candidate = rule.BiomeTimeFactions[index];
      if (candidate == null || candidate.Biome != biome) continue;
      if (candidate.Time == currentTime) return candidate;
      if (candidate.Time == TimeCondition.Any) fallback = candidate;
    }

    return fallback;
  }

  /// <summary>
  /// Counts as day when no environment manager exists.
  /// </summary>
  private static bool IsNight() {
    return EnvMan.instance != null && EnvMan.instance.CalculateNight();
  }

  private static Heightmap.Biome GetBiome(Vector3 position) {
    if (WorldGenerator.instance != null) {
      return WorldGenerator.instance.GetBiome(position.x, position.z, 0.02f, false);
    }
    return Heightmap.FindBiome(position);
  }

  /// <summary>
  /// Cuts at the first "(Clone)", so "Boar(Clone)" becomes "Boar".
  /// </summary>
  private static string GetPrefabName(GameObject go) {
    string name = go.name;
    const string clone = "(Clone)";
    int index = name.IndexOf(clone, System.StringComparison.Ordinal);
    if (index >= 0) name = name.Substring(0, index);
    return name;
  }
}
