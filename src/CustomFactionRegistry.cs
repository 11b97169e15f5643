/*
 * Keeps faction definitions and pairwise hostility, and answers whether two characters are
 * enemies. On first use, every Character.Faction enum value is registered under its enum name and
 * number. Custom factions added later are also tracked as explicit IDs. Relations are stored by
 * name pair and, when both names resolve, by packed ID pair, which the enemy checks try first.
 * Most public methods call Init first, so the enum entries exist before any lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CustomFactionRegistry {
  public sealed class FactionDefinition {
    public int ID;
    public string Name;
    public List<FactionRelation> Relations = new List<FactionRelation>();
  }

  public sealed class FactionRelation {
    public string Name;
    public bool Enemy;

    public FactionRelation(string name, bool enemy) {
      Name = name;
      Enemy = enemy;
    }
  }

  private static readonly Dictionary<string, FactionDefinition> ByName = new Dictionary<string, FactionDefinition>(StringComparer.OrdinalIgnoreCase);
  private static readonly Dictionary<int, FactionDefinition> ById = new Dictionary<int, FactionDefinition>();
  /// <summary>
  /// Case-insensitive "A-&gt;B" keys, kept even while a name has no ID.
  /// </summary>
  private static readonly Dictionary<string, bool> Relations = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
  /// <summary>
  /// ID-pair copy of Relations, rebuilt from the name keys on each registration.
  /// </summary>
  private static readonly Dictionary<ulong, bool> RelationIds = new Dictionary<ulong, bool>();
  private static readonly HashSet<int> ExplicitCustomIds = new HashSet<int>();
  private static bool _vanillaRegistered;

  public static void InitExampleRegistry() {
    Init();
  }

  public static void Init() {
    RegisterVanillaFactions();
  }

  /// <summary>
  /// Overwrites any entry with the same name or ID. It then rebuilds the ID cache, so earlier
  /// name-only relations that now resolve gain ID entries. The faction is set non-hostile to itself
  /// before its own Relations list is applied, and that list can still override it.
  /// </summary>
  public static void RegisterFaction(FactionDefinition faction) {
    Init();
    ByName[faction.Name] = faction;
    ById[faction.ID] = faction;
    ExplicitCustomIds.Add(faction.ID);
    RebuildRelationIds();
    SetRelation(faction.Name, faction.Name, false);

    foreach (var relation in faction.Relations) {
      SetRelation(faction.Name, relation.Name, relation.Enemy);
    }
  }

  /// <summary>
  /// Writes both directions. Example: SetRelation("Wolves", "Undead", true) before Wolves is
  /// registered stores only name keys; the ID entries appear when RegisterFaction later rebuilds
  /// the cache.
  /// </summary>
  public static void SetRelation(string factionA, string factionB, bool enemy) {
    Relations[Key(factionA, factionB)] = enemy;
    Relations[Key(factionB, factionA)] = enemy;
    if (TryResolveId(factionA, out int idA) && TryResolveId(factionB, out int idB)) {
      RelationIds[PairKey(idA, idB)] = enemy;
      RelationIds[PairKey(idB, idA)] = enemy;
    }
  }

  public static bool TryGetFaction(string name, out FactionDefinition faction) {
    Init();
    return ByName.TryGetValue(name, out faction);
  }

  public static Character.Faction GetFaction(string name) {
    Init();
    if (!ByName.TryGetValue(name, out FactionDefinition faction)) {
      throw new Exception("Unknown faction: " + name);
    }

    return (Character.Faction)faction.ID;
  }

  /// <summary>
  /// Unregistered values come back as their number, such as "42", which TryResolveId parses back,
  /// so numeric names work in relations.
  /// </summary>
  public static string GetFactionName(Character.Faction faction) {
    Init();
    if (ById.TryGetValue((int)faction, out FactionDefinition definition)) return definition.Name;
    return ((int)faction).ToString();
  }

  public static bool IsRegistered(Character.Faction faction) {
    Init();
    return ById.ContainsKey((int)faction);
  }

  /// <summary>
  /// Checks the ID relation first. The name relation is tried only if either ID is unregistered.
  /// Otherwise the pair is non-hostile when neither faction is custom, and hostile exactly when the
  /// IDs differ.
  /// </summary>
  public static bool AreEnemies(Character a, Character b) {
    if (a == null || b == null || a == b) return false;

    Init();
    int factionA = (int)a.m_faction;
    int factionB = (int)b.m_faction;

    if (RelationIds.TryGetValue(PairKey(factionA, factionB), out bool enemy))
      return enemy;

    if ((!ById.ContainsKey(factionA) || !ById.ContainsKey(factionB))
        && Relations.TryGetValue(Key(GetFactionName(a.m_faction), GetFactionName(b.m_faction)), out enemy))
      return enemy;

    if (!IsCustomFaction(a.m_faction) && !IsCustomFaction(b.m_faction)) return false;
    return factionA != factionB;
  }

  /// <summary>
  /// Returns false, leaving the game to decide, when nothing custom or related exists, or when this
  /// pair has no custom faction and no relation. Otherwise a character is never its own enemy, a
  /// stored relation wins, and distinct IDs are hostile.
  /// </summary>
  internal static bool TryResolveEnemyOverride(Character a, Character b, out bool enemy) {
    enemy = false;
    if (a == null || b == null) return false;

    if (!_vanillaRegistered) Init();
    if (ExplicitCustomIds.Count == 0 && Relations.Count == 0) return false;

    int factionA = (int)a.m_faction;
    int factionB = (int)b.m_faction;
    bool involvesCustomFaction = ExplicitCustomIds.Contains(factionA) || ExplicitCustomIds.Contains(factionB);
    bool hasRelation = RelationIds.TryGetValue(PairKey(factionA, factionB), out enemy);
    if (!hasRelation && (!ById.ContainsKey(factionA) || !ById.ContainsKey(factionB)))
      hasRelation = Relations.TryGetValue(Key(GetFactionName(a.m_faction), GetFactionName(b.m_faction)), out enemy);

    if (!involvesCustomFaction && !hasRelation) return false;
    if (a == b) enemy = false;
    else if (!hasRelation) enemy = factionA != factionB;
    return true;
  }

  public static bool HasExplicitRelation(Character a, Character b) {
    if (a == null || b == null) return false;
    Init();

    int factionA = (int)a.m_faction;
    int factionB = (int)b.m_faction;
    if (RelationIds.ContainsKey(PairKey(factionA, factionB))) return true;

    return (!ById.ContainsKey(factionA) || !ById.ContainsKey(factionB))
        && Relations.ContainsKey(Key(GetFactionName(a.m_faction), GetFactionName(b.m_faction)));
  }

  public static bool IsCustomFaction(Character.Faction faction) {
    Init();
    return ExplicitCustomIds.Contains((int)faction);
  }

  /// <summary>
  /// First ID goes in the high 32 bits and second in the low 32 via uint casts, so order matters
  /// and negative IDs stay in their half; PairKey(1, 2) is 0x0000000100000002.
  /// </summary>
  private static ulong PairKey(int first, int second) {
    return ((ulong)(uint)first << 32) | (uint)second;
  }

  /// <summary>
  /// Registered names give their ID; other strings count only if they parse as an integer.
  /// </summary>
  private static bool TryResolveId(string faction, out int id) {
    id = 0;
    if (string.IsNullOrEmpty(faction)) return false;
    if (ByName.TryGetValue(faction, out FactionDefinition definition)) {
      id = definition.ID;
      return true;
    }
    return int.TryParse(faction, out id);
  }

  /// <summary>
  /// Splits each key at the first "-&gt;" and keeps pairs whose sides both resolve.
  /// </summary>
  private static void RebuildRelationIds() {
    RelationIds.Clear();
    foreach (var pair in Relations) {
      int separator = pair.Key.IndexOf("->", StringComparison.Ordinal);
      if (separator < 0) continue;
      if (TryResolveId(pair.Key.Substring(0, separator), out int first)
          && TryResolveId(pair.Key.Substring(separator + 2), out int second))
        RelationIds[PairKey(first, second)] = pair.Value;
    }
  }

  private static void RegisterVanillaFactions() {
    if (_vanillaRegistered) return;

    _vanillaRegistered = true;
    var values = Enum.GetValues(typeof(Character.Faction));
    foreach (Character.Faction faction in values) {
      var definition = new FactionDefinition { ID = (int)faction, Name = faction.ToString() };
      ByName[definition.Name] = definition;
      ById[definition.ID] = definition;
    }
    RebuildRelationIds();
  }

  private static string Key(string a, string b) {
    return a + "->" + b;
  }
}
