/*
 * Decides which creatures may become procedural minibosses and records each promotion in the
 * creature's ZDO, so the result is stored on the networked object rather than in local fields.
 * Eligibility checks read config and a case-insensitive allowlist that is rebuilt from a
 * comma-separated config string only when that string changes. TryCommitOwnerPromotion writes two
 * mutations, a promoted level, a rolled name, a dungeon flag and the type key, while the caller
 * writes SchemaKey afterwards. IsMiniboss needs both SchemaKey 1 and the procedural type. Names
 * come from per-family forename and epithet tables chosen by matching text in the prefab id.
 */
using System.Collections.Generic;
using SolriTia.Compatibility;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia;

internal static class ProceduralMinibossService
{
    /// <summary>
    /// IsMiniboss accepts only the value 1 here, and TryForcePromoteForDebug refuses any creature
    /// whose value is already nonzero.
    /// </summary>
    internal const string SchemaKey = "BMM_MiniSchema";
    /// <summary>
    /// Holds the int value of MiniBossType; 0, the default read value, means the creature is not a
    /// miniboss.
    /// </summary>
    internal const string TypeKey = "BMM_MiniType";
    internal const string NameKey = "BMM_MiniName";
    internal const string LevelKey = "BMM_MiniLevel";
    internal const string SecondaryMutationKey = "BMM_MiniMut2Type";
    internal const string SecondaryResistanceKey = "BMM_MiniMut2Resist";
    internal const string SecondaryMutationSchemaKey = "BMM_MiniMut2Schema";
    /// <summary>
    /// Upper bound applied by CalculatePromotedLevel, so no promoted creature is stored above this
    /// level.
    /// </summary>
    internal const int MaximumPromotedLevel = 7;
    /// <summary>
    /// Written as 1 or 0 at promotion, from IsDungeonHeight on the position the creature had at
    /// that moment.
    /// </summary>
    internal const string DungeonScaleKey = "BMM_MiniDungeonScale";
    /// <summary>
    /// World height at or above which IsDungeonHeight counts a position as a dungeon.
    /// </summary>
    internal const float DungeonAltitude = 2000f;
    internal const string BaseHpKey = "BMM_MiniBaseHP";
    internal const string ScaledHpKey = "BMM_MiniScaledHP";

    /// <summary>
    /// The config string that Allowed was last built from; null forces the next RefreshAllowlist to
    /// rebuild the set.
    /// </summary>
    private static string _lastAllowlist;
    /// <summary>
    /// Lookups ignore case, so "troll" and "Troll" in config or in a prefab id match each other.
    /// </summary>
    private static readonly HashSet<string> Allowed = new(System.StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Levels below 1 are treated as 1, then 3 is added and the result is capped; level 1 gives 4,
    /// level 3 gives 6, and level 5 gives 8, which is capped to 7.
    /// </summary>
    internal static int CalculatePromotedLevel(int originalLevel)
    {
        return Mathf.Min(MaximumPromotedLevel, Mathf.Max(1, originalLevel) + 3);
    }

    /// <summary>
    /// The configured value is a percent per level above 1; with the default of 1 used when the
    /// entry is missing, level 3 gives 1 * 2 / 100 = 0.02, and a setting of 60 at level 3 gives
    /// 1.2, clamped to 1.
    /// </summary>
    internal static float GetPromotionChance01(int level)
    {
        // Level 0 and level 1 creatures never get a chance.
        if (level < 2)
        {
            return 0f;
        }

        float configured = MonsterMayhemConfig.MinibossChancePercent != null
            ? MonsterMayhemConfig.MinibossChancePercent.Value
            : 1f;
        // Negative settings are raised to 0 before scaling, so the result stays in 0..1.
        return Mathf.Clamp01(Mathf.Max(0f, configured) * (level - 1) / 100f);
    }

    internal static bool IsDungeonHeight(Vector3 position)
    {
        // Only the height is tested; x and z play no part.
        return position.y >= DungeonAltitude;
    }

    /// <summary>
    /// The percent setting is clamped to 0..50 and added to 1, so the default of 25 gives 1.25, and
    /// a setting of 80 gives 1.5.
    /// </summary>
    internal static float ExtraVisualFactor
    {
        get
        {
            float configured = MonsterMayhemConfig.MinibossExtraVisualScalePercent != null
                ? MonsterMayhemConfig.MinibossExtraVisualScalePercent.Value
                : 25f;
            return 1f + Mathf.Clamp(configured, 0f, 50f) / 100f;
        }
    }

    /// <summary>
    /// Checks run in order and the first match wins, so combined cases such as undead trolls,
    /// shamans and Fenring cultists must stay above their general families. Null becomes an empty
    /// id, which ends at "Other". Every value returned here must be a key in both Forenames and
    /// Epithets, because RollName indexes them directly.
    /// </summary>
    internal static string NameFamily(string prefabId)
    {
        string id = prefabId ?? string.Empty;
        // This precedes the plain Troll test, which would otherwise catch undead troll ids first.
        if (id.IndexOf("Troll", System.StringComparison.OrdinalIgnoreCase) >= 0 &&
            id.IndexOf("Undead", System.StringComparison.OrdinalIgnoreCase) >= 0) return "UndeadTroll";
        if (id.IndexOf("Troll", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Troll";
        if (id.IndexOf("Greydwarf", System.StringComparison.OrdinalIgnoreCase) >= 0 &&
            id.IndexOf("Shaman", System.StringComparison.OrdinalIgnoreCase) >= 0) return "GreydwarfShaman";
        // Ids containing "Greyling" share the Greydwarf tables.
        if (id.IndexOf("Greydwarf", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
            id.IndexOf("Greyling", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Greydwarf";
        if (id.IndexOf("Draugr", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Draugr";
        if (id.IndexOf("Skeleton", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Skeleton";
        // This follows the Draugr and Skeleton tests, so those ids get their own tables rather
        // than the general undead one.
        if (id.IndexOf("Undead", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Undead";
        if ((id.IndexOf("Goblin", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
             id.IndexOf("Fuling", System.StringComparison.OrdinalIgnoreCase) >= 0) &&
            id.IndexOf("Shaman", System.StringComparison.OrdinalIgnoreCase) >= 0) return "GoblinShaman";
        if (id.IndexOf("Goblin", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
            id.IndexOf("Fuling", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Goblin";
        if (id.IndexOf("Bjorn", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
            id.IndexOf("Bear", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Bear";
        if (id.IndexOf("Serpent", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Serpent";
        if (id.IndexOf("Golem", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Golem";
        if (id.IndexOf("Seeker", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Seeker";
        if (id.IndexOf("Fenring", System.StringComparison.OrdinalIgnoreCase) >= 0 &&
            id.IndexOf("Cultist", System.StringComparison.OrdinalIgnoreCase) >= 0) return "FenringCultist";
        // Exact match only, so longer ids that merely contain these letters fall through to later
        // tests.
        if (id.Equals("Ulv", System.StringComparison.OrdinalIgnoreCase)) return "Ulv";
        // Accepts "Wolf" itself or ids starting with "Wolf_"; other ids that contain "Wolf"
        // elsewhere do not land here.
        if (id.Equals("Wolf", System.StringComparison.OrdinalIgnoreCase) ||
            id.StartsWith("Wolf_", System.StringComparison.OrdinalIgnoreCase)) return "Wolf";
        if (id.IndexOf("Fenring", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Fenring";
        if (id.IndexOf("Abomination", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Abomination";
        if (id.IndexOf("Wraith", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Wraith";
        // "Hatchling" must match exactly, while any id containing "Drake" matches.
        if (id.Equals("Hatchling", System.StringComparison.OrdinalIgnoreCase) ||
            id.IndexOf("Drake", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Drake";
        if (id.IndexOf("Habrok", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Bird";
        if (id.IndexOf("Frog", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Frog";
        if (id.IndexOf("CorpseCollector", System.StringComparison.OrdinalIgnoreCase) >= 0) return "CorpseCollector";
        if (id.IndexOf("Valkyrie", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Valkyrie";
        if (id.Equals("Lox", System.StringComparison.OrdinalIgnoreCase)) return "Lox";
        if (id.IndexOf("Asksvin", System.StringComparison.OrdinalIgnoreCase) >= 0) return "Asksvin";
        if (id.IndexOf("Charred_Twitcher", System.StringComparison.OrdinalIgnoreCase) >= 0) return "CharredTwitcher";
        if (id.IndexOf("Charred_Mage", System.StringComparison.OrdinalIgnoreCase) >= 0) return "CharredMage";
        if (id.IndexOf("Charred_Melee", System.StringComparison.OrdinalIgnoreCase) >= 0) return "CharredWarrior";
        return "Other";
    }

    /// <summary>
    /// Both fields must be cleared together. If only Allowed were emptied, the next refresh would
    /// see an unchanged config string and keep the set empty.
    /// </summary>
    internal static void Reset()
    {
        Allowed.Clear();
        _lastAllowlist = null;
    }

    /// <summary>
    /// False when the config entry is missing.
    /// </summary>
    internal static bool Enabled => MonsterMayhemConfig.EnableProceduralMinibosses != null &&
                                    MonsterMayhemConfig.EnableProceduralMinibosses.Value;

    /// <summary>
    /// Decides whether a creature gets the miniboss runtime component. A creature that is already a
    /// miniboss keeps it whenever it has a MonsterAI, even if the feature is disabled or its prefab
    /// has left the allowlist. Other creatures need the feature enabled, an allowlisted prefab and
    /// a MonsterAI.
    /// </summary>
    internal static bool ShouldAttachRuntime(Character character)
    {
        // Players and creatures claimed by the OdinHorse compatibility layer are never given the
        // runtime.
        if (character == null || character is Player ||
            OdinHorseCompatibility.OwnsCreature(character.gameObject))
        {
            return false;
        }

        string prefabId = MinorMutationService.GetPrefabId(character);
        // Ids starting with "FrozenKing" are excluded before any other test.
        if (string.IsNullOrEmpty(prefabId) ||
            prefabId.StartsWith("FrozenKing", System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Checked before Enabled, so existing minibosses keep working after the feature is turned
        // off.
        if (IsMiniboss(character))
        {
            return character.GetComponent<MonsterAI>() != null;
        }

        if (!Enabled)
        {
            return false;
        }

        RefreshAllowlist();
        return Allowed.Contains(prefabId) && character.GetComponent<MonsterAI>() != null;
    }

    /// <summary>
    /// Measures horizontal distance from the world origin using x and z only, and compares squared
    /// values so no square root is needed. With the default radius of 1000, a creature at (600, y,
    /// 800) is exactly 1000 away and counts as outside. A negative setting becomes 0, which puts
    /// every position outside.
    /// </summary>
    internal static bool IsOutsideCenterSafeZone(Vector3 position)
    {
        float configuredRadius = MonsterMayhemConfig.MinibossMinimumDistanceFromCenter != null
            ? MonsterMayhemConfig.MinibossMinimumDistanceFromCenter.Value
            : 1000f;
        float radius = Mathf.Max(0f, configuredRadius);
        return position.x * position.x + position.z * position.z >= radius * radius;
    }

    /// <summary>
    /// Returns a new sorted list, so callers can change it without touching Allowed.
    /// </summary>
    internal static List<string> GetConfiguredPrefabIds()
    {
        RefreshAllowlist();
        List<string> ids = new(Allowed);
        ids.Sort(System.StringComparer.OrdinalIgnoreCase);
        return ids;
    }

    internal static bool IsConfiguredPrefabId(string prefabId)
    {
        // Null or empty ids are rejected before the set is refreshed.
        if (string.IsNullOrEmpty(prefabId))
        {
            return false;
        }

        RefreshAllowlist();
        return Allowed.Contains(prefabId);
    }

    /// <summary>
    /// Promotes one creature on demand and writes a readable outcome to reason. It applies the same
    /// exclusions as IsEligible except the center safe zone, and it skips the chance roll and the
    /// nearby-miniboss check. It needs local ownership of the ZDO because it writes to it.
    /// </summary>
    internal static bool TryForcePromoteForDebug(Character character, out string reason)
    {
        reason = "Unable to make miniboss.";
        // Bosses, dead, tamed and player characters, and creatures claimed by OdinHorse, are
        // rejected with the generic reason.
        if (character == null || character.IsPlayer() || character.IsBoss() || character.IsDead() ||
            character.IsTamed() || OdinHorseCompatibility.OwnsCreature(character.gameObject))
        {
            return false;
        }

        string prefabId = MinorMutationService.GetPrefabId(character);
        if (!IsConfiguredPrefabId(prefabId) ||
            prefabId.StartsWith("FrozenKing", System.StringComparison.OrdinalIgnoreCase) ||
            CreatureRoleRegistry.Resolve(prefabId, character) != CreatureRole.Normal ||
            MinorMutationService.IsExcluded(prefabId))
        {
            return false;
        }

        MonsterAI monsterAi = character.GetComponent<MonsterAI>();
        // Event creatures and creatures whose AI is set to hunt the player are left alone.
        if (monsterAi == null || monsterAi.IsEventCreature() || monsterAi.HuntPlayer())
        {
            return false;
        }

        Humanoid humanoid = character as Humanoid;
        // A nonempty defeat global key marks a humanoid whose death sets world progress, so it is
        // kept out.
        if (humanoid != null && !string.IsNullOrEmpty(humanoid.m_defeatSetGlobalKey))
        {
            return false;
        }

        ZNetView view = character.m_nview;
        // ZDO writes below need this client to own the object, so a missing, invalid or remote
        // view fails here with a specific reason.
        if (view == null || !view.IsValid() || !view.IsOwner())
        {
            reason = "Unable to make miniboss: the newly spawned creature has no local ZDO authority.";
            return false;
        }

        ZDO zdo = view.GetZDO();
        // Any nonzero SchemaKey means the creature was already processed, so it is not promoted a
        // second time.
        if (zdo == null || zdo.GetInt(SchemaKey, 0) != 0)
        {
            return false;
        }

        // A creature that belongs to a Path of Valheiman encounter is left to that mod.
        if (PathOfValheimanCompatibility.OwnsEncounterCreature(zdo))
        {
            reason = "Unable to make miniboss: Path of Valheiman already owns this encounter creature.";
            return false;
        }

        // The level is raised to 2 before the commit, so the promoted level is computed from at
        // least 2. A level 1 creature becomes level 2, and CalculatePromotedLevel turns that into
        // 5.
        if (character.GetLevel() < 2)
        {
            character.SetLevel(2);
        }

        // The commit writes nothing when no mutation can be chosen, so a failure here leaves the
        // ZDO without promotion keys.
        if (!TryCommitOwnerPromotion(character, zdo))
        {
            reason = "Unable to make miniboss: no valid mandatory mutation is available.";
            return false;
        }

        // SchemaKey is written only after the commit succeeds, because IsMiniboss needs both this
        // key and TypeKey.
        zdo.Set(SchemaKey, 1);
        ProceduralMinibossRuntime runtime = character.GetComponent<ProceduralMinibossRuntime>();
        if (runtime == null)
        {
            runtime = character.gameObject.AddComponent<ProceduralMinibossRuntime>();
        }

        if (runtime != null)
        {
            // Runs after every key, including SchemaKey, is in the ZDO.
            runtime.ApplyPromotedStateNow();
        }

        // Reads the keys back through IsMiniboss to confirm the promotion before reporting
        // success.
        if (!IsMiniboss(character))
        {
            return false;
        }

        // The level in the message is read from the ZDO, so it shows the promoted level rather
        // than the creature's original level.
        reason = "Spawned miniboss " + GetName(character) + " (" + prefabId + ", level " +
                 zdo.GetInt(LevelKey, 1) + ", two mutations).";
        return true;
    }

    /// <summary>
    /// Chooses the primary and secondary mutations before writing anything, so any failure returns
    /// false and leaves the ZDO unchanged. On success it writes the mutation keys, both level keys,
    /// the name, the dungeon flag and TypeKey. SchemaKey is not set here and must be written by the
    /// caller.
    /// </summary>
    internal static bool TryCommitOwnerPromotion(Character character, ZDO zdo)
    {
        // A creature owned by a Path of Valheiman encounter is left unpromoted, and nothing is
        // written.
        if (character == null || zdo == null || PathOfValheimanCompatibility.OwnsEncounterCreature(zdo))
        {
            return false;
        }

        // Reuse an already stored primary mutation rather than rerolling it;
        // only roll a new one when none is stored yet.
        var primary = (MinorMutationType)zdo.GetInt("BMM_MutType", 0);
        var primaryResistance = (MinorMutationResistance)zdo.GetInt("BMM_MutResist", 0);
        if (primary == MinorMutationType.None &&
            !MinorMutationService.TryChooseMutation(character, out primary, out primaryResistance))
        {
            return false;
        }

        // The secondary is chosen with the primary passed in. Failing here aborts the promotion
        // even when a primary was already stored.
        if (!MinorMutationService.TryChooseMutation(
                character, primary, out MinorMutationType secondary,
                out MinorMutationResistance secondaryResistance))
        {
            return false;
        }

        // The level is computed from the creature's current level. A level 2 creature gives 5,
        // which is written both as the mutation level and as the miniboss level.
        int promotedLevel = CalculatePromotedLevel(character.GetLevel());
        zdo.Set("BMM_MutType", (int)primary);
        zdo.Set("BMM_MutResist", (int)primaryResistance);
        zdo.Set("BMM_MutLevel", promotedLevel);
        // A mutation chance of 1 is stored for the promoted creature.
        zdo.Set("BMM_MutChance", 1f);
        zdo.Set(MinorMutationService.SchemaKey, MinorMutationService.SchemaVersion);
        zdo.Set(SecondaryMutationKey, (int)secondary);
        zdo.Set(SecondaryResistanceKey, (int)secondaryResistance);
        zdo.Set(SecondaryMutationSchemaKey, 1);
        zdo.Set(NameKey, RollName(MinorMutationService.GetPrefabId(character)));
        zdo.Set(LevelKey, promotedLevel);
        // Captures whether the creature stood at dungeon height when promoted; later movement does
        // not change the stored flag.
        zdo.Set(DungeonScaleKey, IsDungeonHeight(character.transform.position) ? 1 : 0);
        zdo.Set(TypeKey, (int)MiniBossType.ProceduralMiniBoss);
        return true;
    }

    /// <summary>
    /// Adds a secondary mutation to a ZDO that has a primary but no secondary schema marker. If the
    /// marker is already nonzero, the primary is None, or no secondary can be chosen, it returns
    /// without writing, leaving the marker at 0 so a later call can try again.
    /// </summary>
    internal static void EnsureSecondMutation(ZDO zdo, Character creature)
    {
        if (zdo == null || creature == null || zdo.GetInt(SecondaryMutationSchemaKey, 0) != 0)
        {
            return;
        }

        var primary = (MinorMutationType)zdo.GetInt("BMM_MutType", 0);
        if (primary == MinorMutationType.None ||
            !MinorMutationService.TryChooseMutation(
                creature, primary, out MinorMutationType secondary,
                out MinorMutationResistance secondaryResistance))
        {
            return;
        }

        zdo.Set(SecondaryMutationKey, (int)secondary);
        zdo.Set(SecondaryResistanceKey, (int)secondaryResistance);
        zdo.Set(SecondaryMutationSchemaKey, 1);
    }

    /// <summary>
    /// Full eligibility test for natural promotion. Cheap checks on the character run first, then
    /// prefab, role, exclusion and safe-zone tests, then the AI and humanoid checks, with the
    /// allowlist lookup last. Level, promotion chance and nearby minibosses are not checked here.
    /// </summary>
    internal static bool IsEligible(Character character)
    {
        if (character == null || character.IsPlayer() || character.IsBoss() ||
            character.IsTamed() || character.IsDead() ||
            OdinHorseCompatibility.OwnsCreature(character.gameObject))
        {
            return false;
        }

        string prefabId = MinorMutationService.GetPrefabId(character);
        // Only creatures whose resolved role is Normal qualify, and the center safe zone is
        // enforced here.
        if (string.IsNullOrEmpty(prefabId) ||
            prefabId.StartsWith("FrozenKing", System.StringComparison.OrdinalIgnoreCase) ||
            CreatureRoleRegistry.Resolve(prefabId, character) != CreatureRole.Normal ||
            MinorMutationService.IsExcluded(prefabId) ||
            !IsOutsideCenterSafeZone(character.transform.position))
        {
            return false;
        }

        MonsterAI monsterAi = character.GetComponent<MonsterAI>();
        if (monsterAi == null || monsterAi.IsEventCreature() || monsterAi.HuntPlayer())
        {
            return false;
        }

        // Keep story and possession-gated humanoids out of the pool.
        Humanoid humanoid = character as Humanoid;
        if (humanoid != null && !string.IsNullOrEmpty(humanoid.m_defeatSetGlobalKey))
        {
            return false;
        }

        RefreshAllowlist();
        return Allowed.Contains(prefabId);
    }

    /// <summary>
    /// Rebuilds Allowed only when the config string differs by ordinal comparison from the one last
    /// used, so even a whitespace change in the setting triggers a rebuild. A missing config entry
    /// is read as "", which produces an empty set.
    /// </summary>
    private static void RefreshAllowlist()
    {
        string configured = MonsterMayhemConfig.MinibossPrefabIds != null
            ? MonsterMayhemConfig.MinibossPrefabIds.Value
            : "";
        if (string.Equals(configured, _lastAllowlist, System.StringComparison.Ordinal))
        {
            return;
        }

        Allowed.Clear();
        foreach (string item in configured.Split(','))
        {
            // Entries are trimmed and kept only if 1 to 99 characters long. "Troll, Draugr,,Goblin
            // " yields Troll, Draugr and Goblin, and entries that differ only in case collapse
            // into one.
            string prefab = item.Trim();
            if (prefab.Length > 0 && prefab.Length < 100)
            {
                Allowed.Add(prefab);
            }
        }

        _lastAllowlist = configured;
    }

    /// <summary>
    /// Needs a valid network view and ZDO, SchemaKey equal to 1 and TypeKey equal to
    /// ProceduralMiniBoss. A ZDO with schema 1 but type 0 is not a miniboss.
    /// </summary>
    internal static bool IsMiniboss(Character character)
    {
        if (character == null || character.m_nview == null || !character.m_nview.IsValid())
        {
            return false;
        }

        ZDO zdo = character.m_nview.GetZDO();
        return zdo != null && zdo.GetInt(SchemaKey, 0) == 1 &&
               zdo.GetInt(TypeKey, 0) == (int)MiniBossType.ProceduralMiniBoss;
    }

    /// <summary>
    /// Returns null for creatures that are not minibosses, and an empty string for a miniboss with
    /// no stored name.
    /// </summary>
    internal static string GetName(Character character)
    {
        if (!IsMiniboss(character))
        {
            return null;
        }

        ZDO zdo = character.m_nview.GetZDO();
        return zdo != null ? zdo.GetString(NameKey, "") : null;
    }

    // Forename and epithet are drawn independently; this rejects an epithet
    // that repeats part of the forename.
    private static bool NameOverlaps(string name, string title)
    {
        // Both strings are lowercased, so the checks below ignore case.
        string lowerName = name.ToLowerInvariant();
        string lowerTitle = title.ToLowerInvariant();
        // Shared five-letter run.
        for (int i = 0; i + 5 <= lowerName.Length; i++)
        {
            // Names shorter than five letters skip this loop. "Frostpelt" against "the Frost
            // Runner" shares "frost" and is rejected here.
            if (lowerTitle.Contains(lowerName.Substring(i, 5)))
            {
                return true;
            }
        }

        // Synonym groups with no shared characters.
        string[][] englishSynonyms =
        {
            new[] { "grave", "tomb", "crypt" },
            new[] { "frost", "rime", "ice", "winter" },
            new[] { "bone", "skull", "marrow" },
            new[] { "rot", "corpse", "dead" },
            new[] { "storm", "thunder", "lightning" },
            new[] { "flame", "fire", "cinder", "ember" }
        };
        // A group matches when the name has any of its terms and the title has any of them,
        // whether or not it is the same term. "Rimefang" against "the Hoarfrost" matches through
        // "rime" and "frost". Terms are plain substrings, so "rot" also matches inside longer
        // words.
        foreach (string[] group in englishSynonyms)
        {
            bool nameHas = false;
            bool titleHas = false;
            foreach (string term in group)
            {
                nameHas |= lowerName.Contains(term);
                titleHas |= lowerTitle.Contains(term);
            }

            if (nameHas && titleHas)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Scans every live AI instance for another miniboss within the configured separation, which
    /// defaults to 80. Distance is measured in 3D, so creatures at dungeon height are far from
    /// surface creatures below them. A creature exactly on the radius counts as nearby. self must
    /// not be null, because its transform is read for each candidate.
    /// </summary>
    internal static bool HasNearbyMiniboss(Character self)
    {
        float configuredRadius = MonsterMayhemConfig.MinibossMinimumSeparation != null
            ? MonsterMayhemConfig.MinibossMinimumSeparation.Value
            : 80f;
        float radius = configuredRadius;
        float radiusSqr = radius * radius;
        List<BaseAI> instances = BaseAI.m_instances;
        for (int i = 0; i < instances.Count; i++)
        {
            BaseAI monster = instances[i];
            // Skips null entries, the creature itself and dead creatures, so a dead miniboss does
            // not block new ones.
            if (monster == null || monster.m_character == null || monster.m_character == self ||
                monster.m_character.IsDead())
            {
                continue;
            }

            // The cheap distance test comes before IsMiniboss, which reads the ZDO.
            if ((monster.m_character.transform.position - self.transform.position).sqrMagnitude <= radiusSqr &&
                IsMiniboss(monster.m_character))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Picks a forename uniformly, then starts at a random epithet and walks the list cyclically
    /// until one does not overlap the forename. With 8 epithets and a start of 6, the order tried
    /// is 6, 7, 0, 1 and so on. If every epithet overlaps, the first random pick is kept.
    /// </summary>
    internal static string RollName(string prefabId)
    {
        string family = NameFamily(prefabId);
        // Indexing throws if NameFamily returns a key missing from either table.
        string[] forenames = Forenames[family];
        string[] epithets = Epithets[family];
        // The integer overload of Unity's Random.Range excludes its upper bound, so every index
        // stays within the array.
        string forename = forenames[UnityEngine.Random.Range(0, forenames.Length)];
        int first = UnityEngine.Random.Range(0, epithets.Length);
        string epithet = epithets[first];
        for (int offset = 0; offset < epithets.Length; offset++)
        {
            string candidate = epithets[(first + offset) % epithets.Length];
            if (!NameOverlaps(forename, candidate))
            {
                epithet = candidate;
                break;
            }
        }

        return forename + " " + epithet;
    }

    /// <summary>
    /// Keys use ordinal comparison and must match the strings NameFamily returns exactly. Every
    /// array must be non-empty, or RollName would index past its end.
    /// </summary>
    private static readonly Dictionary<string, string[]> Forenames = new(System.StringComparer.Ordinal)
    {
        ["Troll"] = new[] { "Bouldermaw", "Grumrock", "Hrokk", "Cragtooth", "Ulgor", "Stonebelly", "Brakk",
            "Mossback", "Dungr", "Rockhide", "Throm", "Graveljaw" },
        ["Greydwarf"] = new[] { "Thornroot", "Gnarlsap", "Briarspite", "Murkbranch", "Bogknuckle", "Rotthorn",
            "Mossfang", "Splinterjaw", "Rootgnash", "Hollowbark", "Sapgrin", "Bramblemaw" },
        ["Undead"] = new[] { "Vargoth", "Morthan", "Draugmir", "Skaldr", "Nekros", "Graveborn", "Ossigar",
            "Veldran", "Mournak", "Karvoss", "Dolmirk", "Ashwight" },
        ["Goblin"] = new[] { "Grik", "Snagga", "Urkash", "Grombit", "Vrek", "Snikrot", "Grubzag", "Narguk",
            "Brakka", "Skrit", "Zogrin", "Rukka" },
        ["Bear"] = new[] { "Ironpaw", "Brumclaw", "Frostsnout", "Grizzlemane", "Mossfur", "Rumblehide", "Boulderclaw",
            "Ashpaw", "Snowmaw", "Thornback", "Growlmaw", "Stormfur" },
        ["Serpent"] = new[] { "Tidemaw", "Deepcoil", "Stormscale", "Saltfang", "Blackfin", "Brinefang", "Wavebreaker",
            "Coldcoil", "Seamurk", "Undertow", "Drownscale", "Riftfin" },
        ["Golem"] = new[] { "Flintheart", "Obsidian", "Shardback", "Basalt", "Crystalfist", "Granite", "Rimecore",
            "Ironshard", "Stonepulse", "Rubblefist", "Quartz", "Mountainheart" },
        ["Seeker"] = new[] { "Chittermaw", "Huskfang", "Carapax", "Skitterclaw", "Mandibrix", "Broodcarver",
            "Razorhusk", "Spineclick", "Shellrend", "Clackthorn", "Voidmandible", "Grindwing" },
        ["Fenring"] = new[] { "Moonfang", "Nighthowl", "Frostpelt", "Duskclaw", "Wolfsbane", "Greyhowl",
            "Rimefang", "Darkmane", "Bloodmoon", "Shadowpelt", "Winterjaw", "Nightmaw" },
        ["Abomination"] = new[] { "Rotwillow", "Gravebough", "Bogheart", "Witchroot", "Drownbark", "Sourwood",
            "Duskroot", "Hollowtrunk", "Wraithwood", "Siltbranch", "Fenbough", "Blightroot" },
        ["Skeleton"] = new[] { "Rattlejaw", "Graveknell", "Knucklebone", "Boneclatter", "Skullgrin", "Marrowfang",
            "Dustknight", "Ribcage", "Grimskull", "Ossik", "Bonechill", "Cinderbone" },
        ["Draugr"] = new[] { "Varkul", "Draugmir", "Rothelm", "Voldr", "Mournblade", "Bogwight", "Mirethane",
            "Deadhand", "Fenroth", "Dreadmourn", "Rustjaw", "Nekvar" },
        ["UndeadTroll"] = new[] { "Graveboulder", "Rotcrusher", "Boneback", "Tombgrum", "Corpsecliff", "Deadrock",
            "Mossgrave", "Sundermaw", "Tombhide", "Cryptbelly", "Gravejaw", "Rotmaul" },
        ["GoblinShaman"] = new[] { "Hexgrik", "Ashchant", "Rituk", "Sporeseer", "Cinderzog", "Totembit", "Murkhex",
            "Grimshruk", "Skritseer", "Nargspell", "Runek", "Shamruk" },
        ["Wraith"] = new[] { "Duskwisp", "Nightshroud", "Veilshade", "Hollowmist", "Blackveil", "Ebonhaze",
            "Whisperfog", "Soulgloom" },
        ["GreydwarfShaman"] = new[] { "Briarhex", "Rootsayer", "Sporechant", "Thornwhisper", "Saporacle", "Runebark",
            "Rotseer", "Mosshex" },
        ["Drake"] = new[] { "Frostpinion", "Glacierwing", "Rimebeak", "Snowtalon", "Icecrest", "Windclaw", "Hailfeather",
            "Winterwing" },
        ["Wolf"] = new[] { "Greyfang", "Nightpelt", "Frostjaw", "Ashfur", "Howlback", "Whiteclaw", "Stormmuzzle",
            "Ironfang" },
        ["Ulv"] = new[] { "Moonmaw", "Bonepelt", "Howlgrin", "Nightmauler", "Clawscar", "Duskhowl", "Ribfang",
            "Grimmuzzle" },
        ["FenringCultist"] = new[] { "Ashmask", "Bloodchant", "Moonritual", "Hexhowl", "Fangpriest", "Cinderpelt",
            "Smokechant", "Runefang" },
        ["Bird"] = new[] { "Skyreaver", "Stormbeak", "Ironpinion", "Cloudtalon", "Hailwing", "Sunpiercer",
            "Bonefeather", "Windripper" },
        ["Frog"] = new[] { "Bogcroak", "Mudgullet", "Slimeback", "Riverjaw", "Mireleap", "Reedthroat", "Fenbelly",
            "Marshhop" },
        ["CorpseCollector"] = new[] { "Gravesack", "Corpsegrip", "Bonehauler", "Rotcarrier", "Mournpack",
            "Grimcollector", "Deadweight", "Tombdrag" },
        ["Valkyrie"] = new[] { "Dreadwing", "Cinderspear", "Ashenplume", "Ruinfeather", "Emberhelm", "Flamepinion",
            "Ashlance", "Pyretalon" },
        ["Lox"] = new[] { "Thunderhide", "Stonehorn", "Mossmane", "Gravelback", "Marshhorn", "Thickhide", "Duskhoof",
            "Ironbrow" },
        ["Asksvin"] = new[] { "Ashtusk", "Coalhide", "Cinderhoof", "Flameridge", "Emberjaw", "Brimstoneback",
            "Charhorn", "Scorchhide" },
        ["CharredTwitcher"] = new[] { "Cinderjerk", "Ashspasm", "Emberlimb", "Flinchbone", "Coalshiver",
            "Sootrattle", "Scorchtwitch", "Charclack" },
        ["CharredMage"] = new[] { "Pyrehex", "Ashbinder", "Emberseer", "Flamechant", "Cinderoracle",
            "Sootweaver", "Charspell", "Blazewight" },
        ["CharredWarrior"] = new[] { "Coalblade", "Ashcleaver", "Emberfist", "Charshield", "Cindermaul",
            "Pyrehelm", "Sootsteel", "Scorchbrand" },
        ["Other"] = new[] { "Blackthorn", "Duskrend", "Ironbane", "Grimclaw", "Riftborn", "Ashfang", "Moonrend",
            "Nightfall", "Shadowmaw", "Thunderspine", "Bloodscar", "Frostbane" }
    };

    /// <summary>
    /// Must hold the same keys as Forenames. Each array needs at least one entry, because RollName
    /// reads the first pick before any overlap check.
    /// </summary>
    private static readonly Dictionary<string, string[]> Epithets = new(System.StringComparer.Ordinal)
    {
        ["Troll"] = new[] { "the Cliffbreaker", "the Cave Tyrant", "the Mountain Crusher", "the Rock-Eater",
            "the Bridgebreaker", "the Hillshaker", "the Boulder King", "the Stonebreaker" },
        ["Greydwarf"] = new[] { "of the Rotten Grove", "the Root-Eater", "the Thornbound", "of the Hollow Trees",
            "the Sapdrinker", "the Briar Lord", "the Moss-Crowned", "the Blighted" },
        ["Undead"] = new[] { "the Unburied", "the Gravebound", "the Restless", "the Hollow", "the Bonekeeper",
            "the Deathless", "the Tombwarden", "the Forsaken" },
        ["Goblin"] = new[] { "the Bonechewer", "the Campbreaker", "the Warcaller", "the Cruel", "the Skullsmasher",
            "the Torchbearer", "the Plunderer", "the Blacktooth" },
        ["Bear"] = new[] { "the Ancient", "the Denkeeper", "the Bear of Winter", "the Ravager", "the Great-Hided",
            "the Fierce", "the Old Hunter", "the Unbroken" },
        ["Serpent"] = new[] { "of the Black Depths", "the Shipbreaker", "the Drowned", "the Wave-Tyrant",
            "the Abyssal", "the Stormborn", "of the Deep Current", "the Tidehunter" },
        ["Golem"] = new[] { "the Unmoving", "of the Old Peaks", "the Shardforged", "the Living Mountain",
            "the Crystalbound", "the Unyielding", "the Stone Sentinel", "the Ancient Core" },
        ["Seeker"] = new[] { "the Swarm-Herald", "the Hiveborn", "the Broodguard", "the Carapaced", "the Eggbreaker",
            "the Relentless", "the Burrower", "the Acid-Mandibled" },
        ["Fenring"] = new[] { "of the Pale Moon", "the Night Hunter", "the Howler", "the Blood-Fanged",
            "the Rime Stalker", "the Moon-Cursed", "the Winter Hunter", "the Feral" },
        ["Abomination"] = new[] { "of the Deep Mire", "the Rootbound", "the Drowned Tree", "the Rotting One",
            "the Marsh Horror", "the Bog Walker", "the Spore-Ridden", "the Withered" },
        ["Skeleton"] = new[] { "the Bone Rattler", "of the Forgotten Crypt", "the Tomb Sentinel",
            "the Ossuary Guard", "the Dust-Crowned", "the Marrow Knight", "the Grave Watcher", "the Hollow Skull" },
        ["Draugr"] = new[] { "the Rotting", "the Drowned Warrior", "of the Sunken Crypt", "the Swamp Reaver",
            "the Grave-Marked", "the Rusted Blade", "the Restless Warrior", "the Bog-Cursed" },
        ["UndeadTroll"] = new[] { "the Grave Colossus", "the Cryptbreaker", "the Dead Hill", "the Tombcrusher",
            "the Bone-Heavy", "the Buried Giant", "the Rotting Mountain", "the Barrow Tyrant" },
        ["GoblinShaman"] = new[] { "the Hexcaller", "the Fire Seer", "the Bone Oracle", "the Totem Keeper",
            "the Spirit Whisperer", "the Rune-Cursed", "the Ash Prophet", "the Cinder Witch" },
        ["Wraith"] = new[] { "the Veiled", "the Dread Whisper", "of the Lost Marsh", "the Unseen",
            "the Silent Harbinger", "of the Fog", "the Lifedrinker", "the Lanternless" },
        ["GreydwarfShaman"] = new[] { "the Rootcaller", "the Grove Witch", "the Blight Seer", "the Bark Oracle",
            "the Spore Speaker", "the Thornbinder", "the Seed Keeper", "the Rotshaman" },
        ["Drake"] = new[] { "of the Frozen Peaks", "the Stormwing", "the Shardbreather", "the Ice Howler",
            "the Rime Hunter", "the Cloudpiercer", "the Hoarfrost", "the Blizzard Eye" },
        ["Wolf"] = new[] { "the Packbreaker", "the Silent Tracker", "the Winter Fang", "the Den Hunter", "the Red-Eyed",
            "the Frost Runner", "the Lone Howl", "the Pale Hunter" },
        ["Ulv"] = new[] { "the Moon-Cursed", "the Savage", "the Ravener", "the Bloodtrail", "the Night Stalker",
            "the Fang-Lord", "the Dark Howler", "the Pit Hunter" },
        ["FenringCultist"] = new[] { "the Fire Cultist", "the Moon Prophet", "the Red Ritualist", "the Bone Speaker",
            "the Ashbound", "the Blood Summoner", "the Cinder Priest", "the Flame Devotee" },
        ["Bird"] = new[] { "the High Hunter", "the Sky Tyrant", "the Windbreaker", "of the Sunlit Plains", "the Storm Rider",
            "the Talon King", "the Cliff Sentinel", "the Gale Harrier" },
        ["Frog"] = new[] { "the Marsh Lurker", "the Bog Jumper", "the Mire Prince", "the Reed Eater", "the Croaking Horror",
            "the Swamp Skipper", "the Mud-Crowned", "the Pond Tyrant" },
        ["CorpseCollector"] = new[] { "the Gatherer", "the Body Thief", "the Grave Hoarder", "the Carrion Bearer",
            "the Crypt Scavenger", "the Flesh Collector", "the Tomb Carrier", "the Unburied" },
        ["Valkyrie"] = new[] { "the Fallen Herald", "the Ember-Winged", "the Ashen Judge", "the Flamebearer",
            "the Ruined Shieldmaiden", "the Scorched", "the Sky Reaper", "the Burning Oath" },
        ["Lox"] = new[] { "the Plains Titan", "the Hillcrusher", "the Ancient Grazer", "the Great-Horned",
            "the Grassland Behemoth", "the Rolling Boulder", "the Dust Stomper", "the Untamed" },
        ["Asksvin"] = new[] { "the Lava Runner", "the Ashland Tusker", "the Furnace-Born", "the Fire Grazer",
            "the Basalt Breaker", "the Ember Charge", "the Molten Hide", "the Charred Beast" },
        ["CharredTwitcher"] = new[] { "the Restless Ash", "the Skittering Dead", "the Ember-Bitten", "the Cinder Crawler",
            "the Burned Bones", "the Ashbound", "the Blackened", "the Writhing" },
        ["CharredMage"] = new[] { "the Furnace Sage", "the Pyre Caller", "the Cinder Witch", "the Ash Conjurer",
            "the Ember Prophet", "the Flame Herald", "the Blackened Seer", "the Burning Rune" },
        ["CharredWarrior"] = new[] { "the Ashen Vanguard", "the Charred Blade", "the Pyre Sentinel",
            "the Burning Warrior", "the Blackened Guard", "the Ember Champion", "the Cinder Soldier", "the Scorched Knight" },
        ["Other"] = new[] { "the Ancient", "the Relentless", "the Unbroken", "the Feral", "of the Wilds", "the Scarred",
            "the Ruthless", "the Devourer" }
    };
}

/// <summary>Stored under BMM_MiniType; 0 means the creature is no miniboss.</summary>
internal enum MiniBossType
{
    /// <summary>
    /// Written by TryCommitOwnerPromotion and required by IsMiniboss.
    /// </summary>
    ProceduralMiniBoss = 1
}
