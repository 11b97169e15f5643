/*
 * Maps a creature prefab, by its name and optionally its Character component, to a CreatureRole,
 * and groups roles for callers. Resolve first normalizes the name and looks it up in a
 * case-insensitive table of exact names. It then tries ordered name patterns, then the character's
 * boss flag, and otherwise falls back to WorldCreature. Two predicates then sort a resolved role
 * into gameplay roles or unused and diagnostic ones.
 */
namespace SolriTia;

internal static class CreatureRoleRegistry
{
    /// <summary>
    /// Exact names win over every pattern rule below, so an entry here overrides what a substring
    /// would imply. For example, FrozenKing_p2 returns BossPhase before the boss-flag check could
    /// make it Boss. Keys match ignoring case.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, CreatureRole> Explicit =
        new(System.StringComparer.OrdinalIgnoreCase)
        {
            { "FrozenKing", CreatureRole.Boss },
            { "FrozenKing_p2", CreatureRole.BossPhase },
            { "FrozenKing_p3", CreatureRole.BossPhase },

            { "Hive", CreatureRole.Unused },
            { "TheHive", CreatureRole.Unused },
            { "TrainingDummy", CreatureRole.Dummy },
            { "TrainingDummy2", CreatureRole.Dummy },

            { "TrollFrost", CreatureRole.WorldCreature },

            { "FallenWarrior", CreatureRole.EventOnly },

            { "TentaRoot", CreatureRole.Summon },
            { "staff_greenroots_tentaroot", CreatureRole.Summon },
            { "TentaRoot_wild", CreatureRole.WorldCreature },
            { "BlobAspect", CreatureRole.Summon },
            { "Skeleton_aspect", CreatureRole.Summon },
            { "Skeleton_Friendly", CreatureRole.Summon },

            { "Placeable_HardRock", CreatureRole.Helper },
            { "Goblin_Gem", CreatureRole.Helper },

            { "tentacle_plant_bal", CreatureRole.WorldCreature },

            { "RuneBear_bal", CreatureRole.Unused },
            { "Ghost_old", CreatureRole.Unused },
            { "Ghost_Void", CreatureRole.Unused },
            { "GoblinCheftain_bal", CreatureRole.Unused },
            { "SeekerDrone_bal", CreatureRole.WorldCreature },
            { "SeekerMatriarch_bal", CreatureRole.Unused },
            { "Worg_bal", CreatureRole.Unused },
            { "Wyvern_bal", CreatureRole.Unused },
            { "Varsvin_bal", CreatureRole.Unused },
            { "Varsvin_Brute_bal", CreatureRole.Unused },
            { "Varsvin_Hunter_bal", CreatureRole.Unused },
            { "DragonLord_bal", CreatureRole.Unused }
        };
    internal static CreatureRole Resolve(UnityEngine.GameObject prefab)
    {
        // A missing prefab is classed as Helper, as is an empty normalized name in the string
        // overload.
        if (prefab == null) return CreatureRole.Helper;
        return Resolve(prefab.name, prefab.GetComponent<Character>());
    }
    internal static CreatureRole Resolve(string prefabId, Character character = null)
    {
        string key = SpawnEntry.NormalizePrefabName(prefabId);
        if (string.IsNullOrEmpty(key)) return CreatureRole.Helper;
        if (Explicit.TryGetValue(key, out var explicitRole)) return explicitRole;

        if (key.IndexOf("TrainingDummy", System.StringComparison.OrdinalIgnoreCase) >= 0)
            return CreatureRole.Dummy;
        if (key.StartsWith("Skeleton_Friendly_Variant_", System.StringComparison.OrdinalIgnoreCase) ||
            key.StartsWith("Skeleton_aspect_Variant_", System.StringComparison.OrdinalIgnoreCase))
            return CreatureRole.Summon;
        if (key.IndexOf("spiritcaller", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
            key.IndexOf("_Summoned", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
            key.IndexOf("_summon", System.StringComparison.OrdinalIgnoreCase) >= 0)
            return CreatureRole.Summon;
        // The trailing "Mini" is matched ignoring case, so GoblinMini and Goblinmini are both
        // Minion.
        if (key.IndexOf("_minion", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
            key.EndsWith("Mini", System.StringComparison.OrdinalIgnoreCase))
            return CreatureRole.Minion;
        // Rule order settles overlaps: a name like Aspect_minion hits the minion rule and returns
        // Minion before this prefix rule is reached.
        if (key.StartsWith("Aspect_", System.StringComparison.OrdinalIgnoreCase))
            return CreatureRole.Summon;
        // The boss flag is read only after every name rule, so a boss whose name matches a pattern
        // keeps that pattern's role. Without a Character, any unmatched name ends as
        // WorldCreature.
        if (character != null && character.IsBoss())
            return CreatureRole.Boss;

        return CreatureRole.WorldCreature;
    }
    /// <summary>
    /// Five roles count as gameplay, while Minion, Summon, EliteGuardian, Support, Scouting and
    /// Utility are in neither this group nor the unused one.
    /// </summary>
    internal static bool IsGameplayCreature(CreatureRole role) =>
        role is CreatureRole.WorldCreature or CreatureRole.Boss or CreatureRole.BossPhase
                or CreatureRole.LocationOnly or CreatureRole.EventOnly;
    internal static bool IsUnusedOrDiagnosticOnly(CreatureRole role) =>
        role is CreatureRole.Unused or CreatureRole.Dummy or CreatureRole.Helper;
}

internal enum CreatureRole
{
    /// <summary>
    /// As the first member, WorldCreature has value 0, so a default CreatureRole equals
    /// WorldCreature, the same role Resolve falls back to.
    /// </summary>
    WorldCreature,
    // An ordinary creature of the world: the same role as WorldCreature.
    Normal = WorldCreature,
    Boss,
    BossPhase,
    EliteGuardian,
    EventOnly,
    LocationOnly,
    Minion,
    Summon,
    Helper,
    Support,
    Scouting,
    Utility,
    Dummy,
    Unused
}
