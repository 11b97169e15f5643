/*
 * Rewrites creature and spawner prefabs held in one list: loot tables, base health and defeat keys
 * for named monsters, and spawn entries plus destruction loot for named spawners. Apply first
 * builds a name-to-prefab index from the list. It then walks the list and passes each managed
 * monster to a switch keyed by its name, and finally looks up the spawner names through the same
 * index. Every item, creature and spawner is looked up in that index, so all of them must be in
 * the list given to Apply. Sets of instance IDs make a repeat Apply over the same list skip
 * prefabs already configured, and a set of warning keys makes each miss log only once; Reset, or
 * passing a different list, clears that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace SolriTia
{
    internal sealed class BaoCreatureRuleService
    {
        /// <summary>
        /// Exact, case-sensitive prefab names that Apply passes to ApplyMonsterRule. A name only
        /// has an effect if it also matches a case label in that method's switch, and every current
        /// entry does. BogWitchKvastur's case is empty, so that prefab only gains a CharacterDrop
        /// if it lacked one and is then marked as configured.
        /// </summary>
        private static readonly HashSet<string> ManagedMonsterNames = new HashSet<string>(StringComparer.Ordinal)
        {
            "Skeleton_Hildir", "GoblinShaman_Hildir", "Fenring_Cultist_Hildir",
            "Skeleton_Hildir_nochest", "GoblinBruteBros_nochest", "GoblinShaman_Hildir_nochest",
            "GoblinBrute_Hildir", "Fenring_Cultist_Hildir_nochest",
            "Abomination", "Hare", "Leech", "Troll_ru", "Troll", "Charred_Archer", "Charred_Melee", "Charred_Mage", "Charred_Twitcher", "FallenWarrior", "Surtling", "Dragon",
            "GoblinKing", "GoblinBrute", "GoblinShaman", "Goblin", "Draugr_Elite", "Greydwarf_Elite", "Skeleton_Poison", "Skeleton", "Skeleton_NoArcher", "DraugrRanged", "DraugrArcher", "Draugr", "gd_king", "Deer", "Hatchling",
            "BlobElite", "Blob", "BlobLava", "DvergerMage", "DvergerMageFire", "DvergerMageIce", "DvergerMageSupport", "Dverger", "Tick", "StoneGolem",
            "BogWitchKvastur", "Bonemass", "Greyling", "Greydwarf", "Greydwarf_Shaman", "SeekerBrood", "SeekerBrute", "Seeker", "SeekerQueen",
            "Eikthyr", "Neck", "Boar", "Ghost", "Ulv", "Fenring", "Fenring_Cultist", "Bat", "Serpent", "BonemawSerpent"
        };

        /// <summary>
        /// Spawner prefab names, processed in this order by ApplySpawnerRules. All nine get a
        /// rebuilt destruction drop table. Only six have spawn-area entries in ApplySpawnerRule's
        /// switch; BonePileSpawner, Spawner_DraugrPile and Spawner_GreydwarfNest have none.
        /// </summary>
        private static readonly string[] ManagedSpawnerNames =
        {
            "PoisonGeyserSpawner_bal", "SeekerBroodSpawner_bal", "BonePileSpawner", "Spawner_DraugrPile",
            "Spawner_GreydwarfNest", "SurtlingSpawner_bal", "DrakeSpawner_bal", "DeathsquitoHive_bal", "RockGolemSpawn_bal"
        };

        /// <summary>
        /// Name-to-prefab index rebuilt by EnsurePrefabIndex. When two prefabs share a name, the
        /// first in list order is kept, and later ones are never returned by FindPrefab or
        /// FindItem.
        /// </summary>
        private readonly Dictionary<string, GameObject> prefabsByName = new Dictionary<string, GameObject>(StringComparer.Ordinal);
        /// <summary>
        /// Keys of warnings already logged, shared by FindItem and WarnOnce. Each key carries a
        /// prefix such as "item:" or "spawner:", so the same name can warn once for each kind of
        /// miss.
        /// </summary>
        private readonly HashSet<string> missingWarnings = new HashSet<string>(StringComparer.Ordinal);
        /// <summary>
        /// Unity instance IDs of monster prefabs whose rule has already run. HashSet.Add returning
        /// false is what stops ApplyMonsterRule from running a rule again when Apply is called
        /// again with the same list.
        /// </summary>
        private readonly HashSet<int> configuredMonsterIds = new HashSet<int>();
        /// <summary>
        /// The same once-only guard for spawners, checked in ApplySpawnerRule before the drop table
        /// is rebuilt.
        /// </summary>
        private readonly HashSet<int> configuredSpawnerIds = new HashSet<int>();
        /// <summary>
        /// The list object indexed last; EnsurePrefabIndex compares it by reference, not by
        /// contents.
        /// </summary>
        private List<GameObject> indexedSource;
        /// <summary>
        /// Count of that list when it was indexed. A real Count is never -1, so the first call
        /// always builds the index.
        /// </summary>
        private int indexedSourceCount = -1;

        /// <summary>
        /// Entry point: index the list, apply the monster rule to each managed name found in it,
        /// then apply the spawner rules. A null list does nothing and leaves all state unchanged.
        /// </summary>
        internal void Apply(List<GameObject> prefabs)
        {
            if (prefabs == null) return;
            // Must run before the loop, because the loot helpers (through FindItem) and the
            // spawner pass both read prefabs from the index, not from the list.
            EnsurePrefabIndex(prefabs);
            for (int i = 0; i < prefabs.Count; i++)
            {
                GameObject prefab = prefabs[i];
                // Null entries and unmanaged names are skipped. Two prefabs with the same managed
                // name are separate GameObjects with different instance IDs, so both get the rule,
                // even though only the first is in the index.
                if (prefab == null || !ManagedMonsterNames.Contains(prefab.name)) continue;
                ApplyMonsterRule(prefab);
            }
            // Spawners are found by name through the index, so only the first prefab with each
            // spawner name is changed.
            ApplySpawnerRules();
        }

        /// <summary>
        /// Clears the index, the logged-warning keys and both configured-ID sets, and forgets the
        /// last list. The next Apply therefore rebuilds the index, can run the rules again on the
        /// same prefabs and can log the same warnings again.
        /// </summary>
        internal void Reset()
        {
            prefabsByName.Clear();
            missingWarnings.Clear();
            configuredMonsterIds.Clear();
            configuredSpawnerIds.Clear();
            indexedSource = null;
            indexedSourceCount = -1;
        }

        /// <summary>
        /// Applies the fixed rule for one monster prefab, chosen by its exact name. Every helper
        /// called here writes to this GameObject or to its components, so the rule changes the
        /// prefab object passed in.
        /// </summary>
        private void ApplyMonsterRule(GameObject monster)
        {
            // Add fails for an ID already recorded, so each prefab object is configured at most
            // once until Reset or a new list clears the set.
            if (monster == null || !configuredMonsterIds.Add(monster.GetInstanceID())) return;
            CharacterDrop drops = monster.GetComponent<CharacterDrop>();
            // A monster without a CharacterDrop gets one added, so the loot helpers always have a
            // component to write to. This happens even for names whose case changes nothing.
            if (drops == null) drops = monster.AddComponent<CharacterDrop>();
            // The helpers below append rows to this list, so it must exist before the switch.
            if (drops.m_drops == null) drops.m_drops = new List<CharacterDrop.Drop>();

            // Each case writes absolute values. addItemToLootTable overwrites the first row with
            // the same name or appends one; editDrop only changes rows that already exist;
            // removeDrop sets chances to zero; editMonsterHealth replaces base health. Arguments
            // are item name, minimum amount, maximum amount and chance, then the optional
            // level-multiplier and one-per-player flags.
            switch (monster.name)
            {
                // The eight Hildir-named variants share one loot set. Chances are passed as
                // fractions, for example 0.2f for SeaPearl_bal. The RustedScrap_bal row passes
                // false, so its m_levelMultiplier is cleared while the other rows keep the default
                // of true.
                case "Skeleton_Hildir":
                case "GoblinShaman_Hildir":
                case "Fenring_Cultist_Hildir":
                case "Skeleton_Hildir_nochest":
                case "GoblinBruteBros_nochest":
                case "GoblinShaman_Hildir_nochest":
                case "GoblinBrute_Hildir":
                case "Fenring_Cultist_Hildir_nochest":
                    addItemToLootTable(drops, "SeaPearl_bal", 1, 2, 0.2f);
                    addItemToLootTable(drops, "Amber", 1, 2, 0.3f);
                    addItemToLootTable(drops, "Ruby", 2, 3, 0.4f);
                    addItemToLootTable(drops, "Coins", 20, 40, 0.5f);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 3, 5, 0.6f);
                    addItemToLootTable(drops, "Peningar_bal", 30, 40, 0.7f);
                    addItemToLootTable(drops, "RustedScrap_bal", 3, 6, 0.1f, false);
                    break;

                // editDrop only changes a Root row that is already in the table; if Abomination
                // has no Root row, none is added. Health is set to 1000 whatever the old value
                // was.
                case "Abomination":
                    editDrop(drops, "Root", 4, 8, 1f);
                    editMonsterHealth(monster, 1000);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 1, 3, 0.3f);
                    addItemToLootTable(drops, "AncientSeed", 1, 1, 0.1f);
                    addItemToLootTable(drops, "SwampTreeSeeds_bal", 1, 1, 0.2f);
                    addItemToLootTable(drops, "HardWood_bal", 1, 3, 0.5f);
                    addItemToLootTable(drops, "FineWood", 1, 3, 0.5f);
                    addItemToLootTable(drops, "Mycelium_bal", 1, 2, 0.25f);
                    addItemToLootTable(drops, "WillowBark_bal", 1, 2, 0.2f);
                    addItemToLootTable(drops, "HangingMossSeeds_bal", 1, 1, 0.15f);
                    addItemToLootTable(drops, "WillowSeeds_bal", 1, 1, 0.1f);
                    break;
                // Health is replaced with 25. The loot rows below are written to the
                // CharacterDrop, a different component, so the order of these calls does not
                // matter.
                case "Hare":
                    editMonsterHealth(monster, 25);
                    addItemToLootTable(drops, "LeatherScraps", 1, 3, 0.5f);
                    addItemToLootTable(drops, "AcaiSeeds_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Straw_bal", 1, 2, 0.2f);
                    break;
                // Plain additions: each item is appended, or its existing row is overwritten with
                // these numbers.
                case "Leech":
                    addItemToLootTable(drops, "SmallBloodSack_bal", 1, 1, 0.5f);
                    addItemToLootTable(drops, "RottenMeat", 1, 1, 0.4f);
                    addItemToLootTable(drops, "Cattail_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "WaterLilySeeds_bal", 1, 1, 0.05f);
                    break;
                // removeDrop sets the chances of the Coins and LeatherScraps rows to 0 but leaves
                // the rows in the list. TrollHide is then fixed at 3 to 5 with chance 1, but only
                // if a TrollHide row already exists.
                case "Troll_ru":
                case "Troll":
                    removeDrop(drops, "Coins");
                    removeDrop(drops, "LeatherScraps");
                    editDrop(drops, "TrollHide", 3, 5, 1f);
                    addItemToLootTable(drops, "TrollMeat_bal", 1, 2, 0.8f);
                    addItemToLootTable(drops, "Clay_bal", 1, 3, 0.35f);
                    addItemToLootTable(drops, "Peningar_bal", 40, 55, 0.55f);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 2, 0.15f, false);
                    addItemToLootTable(drops, "GemChunks_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Crystal", 1, 2, 0.15f);
                    addItemToLootTable(drops, "SilverScrap_bal", 1, 1, 0.08f, false);
                    addItemToLootTable(drops, "RottenMeat", 1, 1, 0.15f);
                    addItemToLootTable(drops, "RustyBrokenSword_bal", 1, 1, 0.025f, false);
                    break;
                // The four charred variants share this set. The removeDrop calls only zero rows
                // that are already present, so what they change depends on what the table held
                // before.
                case "Charred_Archer":
                case "Charred_Melee":
                case "Charred_Mage":
                case "Charred_Twitcher":
                    removeDrop(drops, "VikingTalisman_bal");
                    removeDrop(drops, "Amethyst_bal");
                    removeDrop(drops, "Emerald_bal");
                    removeDrop(drops, "Sapphire_bal");
                    addItemToLootTable(drops, "CorruptedEitr_bal", 1, 1, 0.3f);
                    addItemToLootTable(drops, "MagmaStone_bal", 1, 2, 0.1f);
                    addItemToLootTable(drops, "FlametalScrap_bal", 1, 2, 0.1f, false);
                    addItemToLootTable(drops, "Ruby", 1, 1, 0.03f, false);
                    addItemToLootTable(drops, "Opal_bal", 1, 1, 0.03f, false);
                    addItemToLootTable(drops, "Onyx_bal", 1, 1, 0.03f, false);
                    addItemToLootTable(drops, "LeatherScraps", 1, 3, 0.1f);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.5f, false);
                    addItemToLootTable(drops, "SilverNecklace", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "GemChunks_bal", 1, 1, 0.1f);
                    // Within the shared case, only Charred_Mage gets the extra SurtrAmulet_bal
                    // row. The ordinal comparison matches the exact-name matching of the switch.
                    if (string.Equals(monster.name, "Charred_Mage", StringComparison.Ordinal))
                        addItemToLootTable(drops, "SurtrAmulet_bal", 1, 1, 0.03f, false);
                    break;
                // Instead of fixed numbers, the OrbSoulBlight_bal row copies its amounts, chance
                // and flags from an existing OrbFrostFire row, or from OrbThunderBlood if that is
                // absent. It is skipped with a one-time warning if neither row exists.
                case "FallenWarrior":
                    addItemToLootTableLike(drops, "OrbSoulBlight_bal", "OrbFrostFire", "OrbThunderBlood");
                    break;
                // Health is set to 50 after the rows are added; the surtling gems pass false, so
                // their rows do not use level scaling.
                case "Surtling":
                    addItemToLootTable(drops, "CorruptedEitr_bal", 1, 2, 0.1f);
                    addItemToLootTable(drops, "MagmaStone_bal", 1, 2, 0.1f);
                    addItemToLootTable(drops, "SurtrAmulet_bal", 1, 1, 0.01f, false);
                    addItemToLootTable(drops, "Ruby", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "Opal_bal", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "Onyx_bal", 1, 1, 0.05f, false);
                    editMonsterHealth(monster, 50);
                    break;
                // The Peningar_bal range of 50 to 200 is stored as written, because a minimum of
                // 50 already passes the zero-minimum check.
                case "Dragon":
                    addItemToLootTable(drops, "CorruptedEitr_bal", 4, 8, 0.8f);
                    addItemToLootTable(drops, "LeatherScraps", 1, 2, 0.7f);
                    addItemToLootTable(drops, "Onyx_bal", 1, 1, 0.05f);
                    addItemToLootTable(drops, "Sapphire_bal", 1, 1, 0.05f);
                    addItemToLootTable(drops, "Peningar_bal", 50, 200, 0.5f);
                    addItemToLootTable(drops, "DrakeMeat_bal", 2, 4, 0.33f);
                    addItemToLootTable(drops, "DrakeSkin_bal", 3, 6, 0.33f);
                    break;
                // CursedBone_bal passes true for both trailing flags, so that row keeps level
                // scaling and has m_onePerPlayer set. The CorruptedEitr_bal row passes false for
                // level scaling.
                case "GoblinKing":
                    addItemToLootTable(drops, "CorruptedEitr_bal", 5, 10, 0.9f, false);
                    addItemToLootTable(drops, "JuteRed", 2, 4, 0.7f);
                    addItemToLootTable(drops, "CursedBone_bal", 6, 12, 0.8f, true, true);
                    addItemToLootTable(drops, "SilverScrap_bal", 3, 5, 0.1f, false);
                    addItemToLootTable(drops, "IronScrap", 3, 5, 0.2f);
                    addItemToLootTable(drops, "BronzeScrap", 3, 5, 0.3f, false);
                    addItemToLootTable(drops, "CopperScrap", 3, 5, 0.4f, false);
                    addItemToLootTable(drops, "Amethyst_bal", 1, 1, 0.5f);
                    addItemToLootTable(drops, "Emerald_bal", 1, 1, 0.5f);
                    addItemToLootTable(drops, "Opal_bal", 1, 1, 0.5f);
                    addItemToLootTable(drops, "Onyx_bal", 1, 1, 0.5f);
                    addItemToLootTable(drops, "Sapphire_bal", 1, 1, 0.5f);
                    addItemToLootTable(drops, "Coins", 25, 100, 0.5f);
                    addItemToLootTable(drops, "Peningar_bal", 50, 200, 0.5f);
                    addItemToLootTable(drops, "RustedScrap_bal", 5, 8, 0.5f, false);
                    break;
                // GoblinTotem is only re-tuned if the brute already drops it, because editDrop
                // adds nothing when the row is missing.
                case "GoblinBrute":
                    editDrop(drops, "GoblinTotem", 1, 1, 0.33f, false);
                    addItemToLootTable(drops, "SilverScrap_bal", 1, 1, 0.06f, false);
                    addItemToLootTable(drops, "Peningar_bal", 10, 20, 0.5f);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.5f, false);
                    addItemToLootTable(drops, "SilverNecklace", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "GemChunks_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "IronScrap", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "BronzeScrap", 1, 1, 0.15f, false);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.2f, false);
                    addItemToLootTable(drops, "FulingEffigy_bal", 1, 1, 0.03f, false);
                    break;
                // GoblinTotem is written here through addItemToLootTable, so unlike the
                // GoblinBrute case the row is created if it is missing.
                case "GoblinShaman":
                    addItemToLootTable(drops, "CorruptedEitr_bal", 2, 4, 0.7f);
                    addItemToLootTable(drops, "Ectoplasm", 1, 1, 0.5f);
                    addItemToLootTable(drops, "SilverScrap_bal", 1, 1, 0.06f, false);
                    addItemToLootTable(drops, "Peningar_bal", 10, 20, 0.5f);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.5f, false);
                    addItemToLootTable(drops, "SilverNecklace", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "GemChunks_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "IronScrap", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "BronzeScrap", 1, 1, 0.15f, false);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.2f, false);
                    addItemToLootTable(drops, "GoblinTotem", 1, 1, 0.55f, false);
                    addItemToLootTable(drops, "FulingEffigy_bal", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "GoblinEar_bal", 1, 3, 0.5f);
                    break;
                // The 0.01f GoblinTotem chance overwrites any existing GoblinTotem row on the
                // goblin rather than adding a second one.
                case "Goblin":
                    addItemToLootTable(drops, "GoblinTotem", 1, 1, 0.01f, false);
                    addItemToLootTable(drops, "RustyBrokenSword_bal", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "Peningar_bal", 10, 20, 0.25f);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.25f, false);
                    addItemToLootTable(drops, "GoblinEar_bal", 1, 3, 0.5f);
                    break;
                // Each row overwrites any row of the same name. The CryptKey row depends on
                // IsZenWorldSettingsLoaded at the moment the rule runs: when it returns true, no
                // CryptKey row is written.
                case "Draugr_Elite":
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.5f, false);
                    addItemToLootTable(drops, "RustyBrokenSword_bal", 1, 1, 0.2f, false);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 1, 1, 0.2f);
                    addItemToLootTable(drops, "Ectoplasm", 1, 1, 0.75f);
                    addItemToLootTable(drops, "ArrowFlint", 1, 3, 0.5f);
                    addItemToLootTable(drops, "SilverScrap_bal", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "IronScrap", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "BronzeScrap", 1, 1, 0.15f, false);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.2f, false);
                    addItemToLootTable(drops, "Peningar_bal", 10, 20, 0.5f);
                    if (!IsZenWorldSettingsLoaded())
                    {
                        addItemToLootTable(drops, "CryptKey", 1, 1, 0.5f, false);
                    }
                    // removeDrop only zeroes a CultInsignia_bal row that is already there; this
                    // case never adds one.
                    removeDrop(drops, "CultInsignia_bal");
                    addItemToLootTable(drops, "Mycelium_bal", 1, 2, 0.8f);
                    addItemToLootTable(drops, "SilverNecklace", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "VikingTalisman_bal", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "Chain", 1, 1, 0.15f);
                    addItemToLootTable(drops, "GemChunks_bal", 1, 1, 0.1f);
                    // Health is replaced with 350 after all loot changes.
                    editMonsterHealth(monster, 350);
                    break;
                // Mostly seed and plant rows. GreydwarfCharm_bal and the scrap rows pass false for
                // level scaling, and health becomes 250.
                case "Greydwarf_Elite":
                    addItemToLootTable(drops, "CorruptedEitr_bal", 1, 1, 0.02f);
                    addItemToLootTable(drops, "StrawSeeds_bal", 1, 1, 0.3f);
                    addItemToLootTable(drops, "AppleSeeds_bal", 1, 1, 0.25f);
                    addItemToLootTable(drops, "Thistle", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Dandelion", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Moss_bal", 1, 1, 0.4f);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.01f, false);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.01f, false);
                    addItemToLootTable(drops, "BasicSeed_bal", 1, 1, 0.5f);
                    addItemToLootTable(drops, "RottenVegetable_bal", 1, 1, 0.55f);
                    addItemToLootTable(drops, "GreydwarfCharm_bal", 1, 1, 0.01f, false);
                    editMonsterHealth(monster, 250);
                    break;
                // Health is set to 150. Every scrap row passes false for level scaling; the two
                // rows that do not are CorruptedEitr_bal and GemChunks_bal.
                case "Skeleton_Poison":
                    addItemToLootTable(drops, "CorruptedEitr_bal", 1, 1, 0.05f);
                    addItemToLootTable(drops, "RustyBrokenSword_bal", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.25f, false);
                    addItemToLootTable(drops, "BronzeScrap", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "IronScrap", 1, 1, 0.005f, false);
                    addItemToLootTable(drops, "BrassScrap_bal", 1, 1, 0.01f, false);
                    addItemToLootTable(drops, "GemChunks_bal", 1, 1, 0.01f);
                    editMonsterHealth(monster, 150);
                    break;
                // The two plain skeleton variants share a small scrap set, all with level scaling
                // off.
                case "Skeleton":
                case "Skeleton_NoArcher":
                    addItemToLootTable(drops, "RustyBrokenSword_bal", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "BronzeScrap", 1, 1, 0.005f, false);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.01f, false);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "SilverNecklace", 1, 1, 0.01f, false);
                    break;
                // CryptKey is requested with a minimum of 0. Because its chance of 0.005f is above
                // zero, addItemToLootTable raises that minimum to 1 unless
                // LootDropLimitService.AllowsIntentionalZeroAmount returns true for CryptKey,
                // which gives a 1 to 1 row.
                case "DraugrRanged":
                case "DraugrArcher":
                case "Draugr":
                    addItemToLootTable(drops, "CorruptedEitr_bal", 1, 1, 0.02f);
                    addItemToLootTable(drops, "RustyBrokenSword_bal", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "ArrowFlint", 1, 3, 0.1f);
                    addItemToLootTable(drops, "Ectoplasm", 1, 1, 0.03f);
                    addItemToLootTable(drops, "IronScrap", 1, 1, 0.01f, false);
                    addItemToLootTable(drops, "BronzeScrap", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "Peningar_bal", 5, 10, 0.5f);
                    if (!IsZenWorldSettingsLoaded())
                    {
                        addItemToLootTable(drops, "CryptKey", 0, 1, 0.005f, false);
                    }
                    // Unlike most other cases, this RustedScrap_bal row keeps the default level
                    // multiplier.
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.15f);
                    removeDrop(drops, "CultInsignia_bal");
                    addItemToLootTable(drops, "Mycelium_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "VikingTalisman_bal", 1, 1, 0.01f, false);
                    addItemToLootTable(drops, "Chain", 1, 1, 0.05f);
                    addItemToLootTable(drops, "SilverNecklace", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "GemChunks_bal", 1, 1, 0.1f);
                    break;
                // WatcherHeart_bal is set to chance 1 with level scaling off and one-per-player
                // on. Base health becomes 3300.
                case "gd_king":
                    addItemToLootTable(drops, "WatcherHeart_bal", 1, 1, 1f, false, true);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 2, 4, 0.1f, false);
                    addItemToLootTable(drops, "Amethyst_bal", 1, 2, 0.1f);
                    addItemToLootTable(drops, "FineWood", 2, 4, 0.7f);
                    addItemToLootTable(drops, "RoundLog", 4, 6, 0.8f);
                    addItemToLootTable(drops, "Wood", 8, 10, 0.9f);
                    addItemToLootTable(drops, "ElderBark", 1, 2, 0.6f);
                    addItemToLootTable(drops, "Root", 1, 3, 0.6f);
                    addItemToLootTable(drops, "AppleSeeds_bal", 4, 8, 0.75f);
                    addItemToLootTable(drops, "Thistle", 2, 4, 0.5f);
                    editMonsterHealth(monster, 3300);
                    break;
                // The three editDrop calls re-tune rows the deer already has and add nothing if a
                // row is missing. Only LeatherScraps can be appended here.
                case "Deer":
                    editDrop(drops, "TrophyDeer", 1, 1, 0.25f, false);
                    editDrop(drops, "DeerHide", 1, 1, 0.75f);
                    editDrop(drops, "DeerMeat", 1, 1, 1f);
                    addItemToLootTable(drops, "LeatherScraps", 1, 1, 0.33f);
                    break;
                // LeatherScraps asks for 0 to 2. The zero minimum stays only if
                // LootDropLimitService allows it for that item; otherwise the row becomes 1 to 2.
                case "Hatchling":
                    editDrop(drops, "FreezeGland", 1, 2, 0.75f);
                    addItemToLootTable(drops, "DrakeSkin_bal", 1, 1, 0.15f);
                    addItemToLootTable(drops, "LeatherScraps", 0, 2, 0.5f);
                    addItemToLootTable(drops, "BoneFragments", 1, 2, 0.1f);
                    addItemToLootTable(drops, "DrakeMeat_bal", 1, 1, 0.55f);
                    break;
                // IronScrap is edited, not added, so a BlobElite table without an IronScrap row
                // gains no iron.
                case "BlobElite":
                    editDrop(drops, "IronScrap", 1, 1, 0.11f);
                    addItemToLootTable(drops, "LeatherScraps", 1, 2, 0.5f);
                    addItemToLootTable(drops, "BoneFragments", 2, 4, 0.5f);
                    addItemToLootTable(drops, "Guck", 1, 1, 0.5f);
                    addItemToLootTable(drops, "BronzeScrap", 1, 1, 0.22f, false);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.33f, false);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 2, 0.44f, false);
                    break;
                case "Blob":
                    addItemToLootTable(drops, "LeatherScraps", 1, 2, 0.5f);
                    addItemToLootTable(drops, "BoneFragments", 1, 2, 0.5f);
                    addItemToLootTable(drops, "Guck", 1, 1, 0.1f);
                    addItemToLootTable(drops, "BronzeScrap", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.25f, false);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.8f, false);
                    break;
                // Opal_bal and Onyx_bal ask for 0 to 1. As with other zero minimums, they become 1
                // to 1 unless a zero amount is allowed for them.
                case "BlobLava":
                    addItemToLootTable(drops, "Tar", 1, 1, 0.4f);
                    addItemToLootTable(drops, "MagmaStone_bal", 1, 1, 0.3f);
                    addItemToLootTable(drops, "Obsidian", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Coal", 1, 1, 0.7f);
                    addItemToLootTable(drops, "SulfurStone", 1, 1, 0.3f);
                    addItemToLootTable(drops, "FlametalScrap_bal", 1, 1, 0.25f, false);
                    addItemToLootTable(drops, "DarksteelScrap_bal", 1, 1, 0.35f, false);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.5f, false);
                    addItemToLootTable(drops, "Opal_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Onyx_bal", 0, 1, 0.05f);
                    break;
                // The five Dvergr variants share this set. Each gem row asks for 0 to 1 at chance
                // 0.05, so a gem not allowed a zero amount becomes a fixed 1 to 1 row.
                // addGlobalKey sets the defeat key only when the prefab has a Humanoid component.
                case "DvergerMage":
                case "DvergerMageFire":
                case "DvergerMageIce":
                case "DvergerMageSupport":
                case "Dverger":
                    addItemToLootTable(drops, "Ruby", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Amethyst_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Emerald_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Opal_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Onyx_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Sapphire_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "SilverScrap_bal", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "IronScrap", 1, 1, 0.25f, false);
                    addItemToLootTable(drops, "BronzeScrap", 1, 1, 0.35f, false);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.4f, false);
                    addItemToLootTable(drops, "Peningar_bal", 10, 20, 0.5f);
                    addItemToLootTable(drops, "JuteRed", 1, 1, 0.5f);
                    addItemToLootTable(drops, "JuteBlue", 1, 1, 0.5f);
                    addItemToLootTable(drops, "GemChunks_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "DvergrRunePendant_bal", 1, 1, 0.02f, false);
                    addGlobalKey(monster, "killedDverger");
                    break;
                // Sets the defeat key "killedInsecto" in addition to the two blood rows.
                case "Tick":
                    addItemToLootTable(drops, "SmallBloodSack_bal", 1, 1, 0.5f);
                    addItemToLootTable(drops, "Bloodbag", 1, 1, 0.15f);
                    addGlobalKey(monster, "killedInsecto");
                    break;
                // Ore and gem rows plus the "killedStoneGolem" defeat key; gems ask for 0 to 1,
                // like the Dvergr gems.
                case "StoneGolem":
                    addItemToLootTable(drops, "LeadOre_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "CopperOre", 1, 1, 0.15f);
                    addItemToLootTable(drops, "TinOre", 1, 1, 0.2f);
                    addItemToLootTable(drops, "IronOre", 1, 1, 0.1f);
                    addItemToLootTable(drops, "SilverOre", 1, 1, 0.05f);
                    addItemToLootTable(drops, "Ruby", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Amethyst_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Emerald_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Opal_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Onyx_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "Sapphire_bal", 0, 1, 0.05f);
                    addItemToLootTable(drops, "GemChunks_bal", 1, 1, 0.1f);
                    addGlobalKey(monster, "killedStoneGolem");
                    break;
                // Managed but with no rule, so it only receives a CharacterDrop if it lacked one.
                case "BogWitchKvastur":
                    break;
                // SoulCore_bal and CursedBone_bal get chance 1 with one-per-player set. The rows
                // after them keep one-per-player false by default.
                case "Bonemass":
                    editMonsterHealth(monster, 6500);
                    addItemToLootTable(drops, "SoulCore_bal", 1, 1, 1f, false, true);
                    addItemToLootTable(drops, "CursedBone_bal", 6, 12, 1f, true, true);
                    addItemToLootTable(drops, "Ectoplasm", 2, 4, 0.2f);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 6, 12, 0.6f);
                    addItemToLootTable(drops, "BoneFragments", 5, 20, 0.2f);
                    addItemToLootTable(drops, "Ooze", 3, 6, 0.2f);
                    addItemToLootTable(drops, "Guck", 3, 6, 0.2f);
                    addItemToLootTable(drops, "RustedScrap_bal", 8, 16, 0.8f, false);
                    addItemToLootTable(drops, "IronScrap", 2, 4, 0.25f, false);
                    addItemToLootTable(drops, "BronzeScrap", 4, 8, 0.35f, false);
                    addItemToLootTable(drops, "CopperScrap", 6, 12, 0.4f, false);
                    addItemToLootTable(drops, "Mycelium_bal", 3, 6, 0.2f);
                    break;
                // Health becomes 30, and the loot is mostly forage items at chance 0.1.
                case "Greyling":
                    editMonsterHealth(monster, 30);
                    addItemToLootTable(drops, "Straw_bal", 1, 1, 0.9f);
                    addItemToLootTable(drops, "Dandelion", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Mushroom", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Raspberry", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Blueberries", 1, 1, 0.1f);
                    addItemToLootTable(drops, "BasicSeed_bal", 1, 1, 0.1f);
                    break;
                case "Greydwarf":
                    addItemToLootTable(drops, "StrawSeeds_bal", 1, 1, 0.44f);
                    addItemToLootTable(drops, "AppleSeeds_bal", 1, 1, 0.22f);
                    addItemToLootTable(drops, "Moss_bal", 1, 1, 0.5f);
                    addItemToLootTable(drops, "BasicSeed_bal", 1, 1, 0.33f);
                    addItemToLootTable(drops, "RottenVegetable_bal", 1, 1, 0.11f);
                    break;
                // Health is set to 100 after the rows; CorruptedEitr_bal and GreydwarfCharm_bal
                // pass false for level scaling.
                case "Greydwarf_Shaman":
                    addItemToLootTable(drops, "Apple_bal", 1, 1, 0.33f);
                    addItemToLootTable(drops, "Thistle", 1, 1, 0.5f);
                    addItemToLootTable(drops, "EnrichedSoil_bal", 1, 1, 0.2f);
                    addItemToLootTable(drops, "Moss_bal", 1, 1, 0.7f);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "RottenVegetable_bal", 1, 1, 0.55f);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "Mugwort_bal", 1, 1, 0.15f);
                    addItemToLootTable(drops, "Mint_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "GreydwarfCharm_bal", 1, 1, 0.02f, false);
                    editMonsterHealth(monster, 100);
                    break;
                case "SeekerBrood":
                    addItemToLootTable(drops, "RawSilkScrap_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Resin", 1, 1, 0.25f);
                    addItemToLootTable(drops, "Ooze", 1, 1, 0.25f);
                    break;
                // SeekerBrute and Seeker both set the same defeat key, "killedSeeker".
                case "SeekerBrute":
                    addItemToLootTable(drops, "SeekerBrain_bal", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "RawSilk_bal", 1, 1, 0.08f);
                    addItemToLootTable(drops, "RawSilkScrap_bal", 1, 2, 0.15f);
                    addItemToLootTable(drops, "Larva_bal", 1, 1, 0.3f);
                    addGlobalKey(monster, "killedSeeker");
                    break;
                case "Seeker":
                    addItemToLootTable(drops, "SeekerBrain_bal", 1, 1, 0.01f, false);
                    addItemToLootTable(drops, "RawSilk_bal", 1, 1, 0.02f, false);
                    addItemToLootTable(drops, "RawSilkScrap_bal", 1, 1, 0.05f, false);
                    addGlobalKey(monster, "killedSeeker");
                    break;
                // QueenDrop is written as 8 to 16 at chance 1, with no level scaling and one per
                // player. Any existing QueenDrop row has its values replaced, because
                // addItemToLootTable updates the first row of that name.
                case "SeekerQueen":
                    addItemToLootTable(drops, "QueenDrop", 8, 16, 1f, false, true);
                    addItemToLootTable(drops, "RawSilk_bal", 4, 8, 1f);
                    addItemToLootTable(drops, "RawSilkScrap_bal", 8, 16, 1f);
                    addItemToLootTable(drops, "BugMeat", 3, 6, 0.8f);
                    addItemToLootTable(drops, "GiantBloodSack", 1, 3, 0.8f);
                    addItemToLootTable(drops, "Mandible", 1, 3, 0.8f);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 5, 10, 0.9f);
                    addItemToLootTable(drops, "Chitin", 4, 8, 0.4f);
                    addItemToLootTable(drops, "Bilebag", 1, 3, 0.3f);
                    addItemToLootTable(drops, "Carapace", 3, 6, 0.3f);
                    addItemToLootTable(drops, "Bloodbag", 4, 8, 0.3f);
                    addItemToLootTable(drops, "AcidSludge_bal", 3, 6, 0.3f);
                    break;
                // HardAntler is pinned to exactly 5 at chance 1 if that row exists. Health becomes
                // 800.
                case "Eikthyr":
                    editDrop(drops, "HardAntler", 5, 5, 1f);
                    addItemToLootTable(drops, "LeatherScraps", 5, 10, 0.5f);
                    addItemToLootTable(drops, "DeerHide", 2, 4, 0.9f);
                    addItemToLootTable(drops, "BasicSeed_bal", 3, 5, 0.75f);
                    addItemToLootTable(drops, "StrawSeeds_bal", 2, 4, 0.33f);
                    addItemToLootTable(drops, "Clay_bal", 2, 4, 0.1f);
                    addItemToLootTable(drops, "AppleSeeds_bal", 1, 2, 0.11f);
                    addItemToLootTable(drops, "DeerMeat", 2, 4, 0.9f);
                    addItemToLootTable(drops, "RottenMeat", 1, 2, 0.5f);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.1f, false);
                    editMonsterHealth(monster, 800);
                    break;
                // TrophyNeck and NeckTail are only re-tuned if present, and health is cut to 10.
                case "Neck":
                    editDrop(drops, "TrophyNeck", 1, 1, 0.2f, false);
                    editDrop(drops, "NeckTail", 1, 1, 1f);
                    addItemToLootTable(drops, "NeckSkin_bal", 1, 1, 0.55f);
                    addItemToLootTable(drops, "LeatherScraps", 1, 1, 0.5f);
                    addItemToLootTable(drops, "Clay_bal", 1, 1, 0.1f);
                    editMonsterHealth(monster, 10);
                    break;
                // LeatherScraps is edited rather than added, so a boar without that row gains
                // none. Health is set to 15.
                case "Boar":
                    editDrop(drops, "TrophyBoar", 1, 1, 0.2f, false);
                    editDrop(drops, "LeatherScraps", 1, 3, 0.5f);
                    editDrop(drops, "RawMeat", 1, 1, 1f);
                    addItemToLootTable(drops, "BoarHide_bal", 1, 1, 0.75f);
                    editMonsterHealth(monster, 15);
                    break;
                // Both currency rows, Peningar_bal and Coins, are written at amount 1 with low
                // chances.
                case "Ghost":
                    addItemToLootTable(drops, "RottenMeat", 1, 1, 0.5f);
                    addItemToLootTable(drops, "ArrowFlint", 1, 3, 0.5f);
                    addItemToLootTable(drops, "SilverNecklace", 1, 1, 0.1f);
                    addItemToLootTable(drops, "CopperScrap", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "Amber", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Peningar_bal", 1, 1, 0.2f);
                    addItemToLootTable(drops, "Coins", 1, 1, 0.1f);
                    break;
                case "Ulv":
                    addItemToLootTable(drops, "LeatherScraps", 1, 2, 0.5f);
                    addItemToLootTable(drops, "WolfMeat", 1, 1, 0.5f);
                    addItemToLootTable(drops, "WolfHairBundle", 1, 1, 0.1f);
                    addItemToLootTable(drops, "Bloodbag", 1, 1, 0.1f);
                    addItemToLootTable(drops, "BoneFragments", 1, 2, 0.5f);
                    addItemToLootTable(drops, "FenringMeat_bal", 1, 1, 0.15f);
                    addItemToLootTable(drops, "WolfClaw", 1, 1, 0.15f);
                    break;
                case "Fenring":
                    addItemToLootTable(drops, "FenringMeat_bal", 1, 1, 0.33f);
                    addItemToLootTable(drops, "SilverScrap_bal", 1, 1, 0.3f, false);
                    addItemToLootTable(drops, "LeatherScraps", 1, 2, 0.5f);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 1, 2, 0.3f);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.33f, false);
                    addItemToLootTable(drops, "FenringInsygnia_bal", 1, 1, 0.05f, false);
                    addItemToLootTable(drops, "WolfHairBundle", 1, 1, 0.2f);
                    addItemToLootTable(drops, "WolfClaw", 1, 1, 0.2f);
                    break;
                case "Fenring_Cultist":
                    addItemToLootTable(drops, "SilverScrap_bal", 1, 1, 0.6f, false);
                    addItemToLootTable(drops, "LeatherScraps", 1, 2, 0.5f);
                    addItemToLootTable(drops, "FenringMeat_bal", 1, 1, 0.33f);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 2, 5, 0.6f);
                    addItemToLootTable(drops, "RustedScrap_bal", 1, 1, 0.5f, false);
                    addItemToLootTable(drops, "JuteRed", 1, 1, 0.5f);
                    addItemToLootTable(drops, "CultInsignia_bal", 1, 1, 0.35f, false);
                    addItemToLootTable(drops, "FenringInsygnia_bal", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "WolfHairBundle", 1, 1, 0.2f);
                    break;
                case "Bat":
                    addItemToLootTable(drops, "SmallBloodSack_bal", 1, 1, 0.5f);
                    addItemToLootTable(drops, "EnrichedSoil_bal", 1, 1, 0.1f);
                    addItemToLootTable(drops, "BoneFragments", 1, 1, 0.2f);
                    addItemToLootTable(drops, "LeatherScraps", 1, 2, 0.5f);
                    addItemToLootTable(drops, "BatWing_bal", 1, 1, 0.5f);
                    break;
                // SerpentMeat and SerpentScale are re-tuned only if present, and health becomes
                // 600.
                case "Serpent":
                    editDrop(drops, "SerpentMeat", 2, 4, 0.7f);
                    editDrop(drops, "SerpentScale", 2, 4, 0.45f);
                    addItemToLootTable(drops, "LeatherScraps", 2, 4, 0.3f);
                    addItemToLootTable(drops, "SerpentEgg_bal", 1, 1, 0.15f, false);
                    addItemToLootTable(drops, "SeaPearl_bal", 1, 1, 0.1f, false);
                    addItemToLootTable(drops, "FreshSeaweed", 1, 2, 0.4f);
                    addItemToLootTable(drops, "RottenMeat", 1, 1, 0.2f);
                    addItemToLootTable(drops, "Bloodbag", 1, 1, 0.2f);
                    addItemToLootTable(drops, "FishRaw", 1, 2, 0.5f);
                    editMonsterHealth(monster, 600);
                    break;
                // Health becomes 1200, and CorruptedEitr_bal passes false for level scaling.
                case "BonemawSerpent":
                    addItemToLootTable(drops, "LeatherScraps", 3, 6, 0.35f);
                    addItemToLootTable(drops, "BoneFragments", 3, 6, 0.5f);
                    addItemToLootTable(drops, "BonemawSerpentScale", 3, 6, 0.65f);
                    addItemToLootTable(drops, "Bloodbag", 1, 2, 0.5f);
                    addItemToLootTable(drops, "RedKelp_bal", 1, 2, 0.2f);
                    addItemToLootTable(drops, "CorruptedEitr_bal", 2, 3, 0.1f, false);
                    editMonsterHealth(monster, 1200);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds prefabsByName unless the same list object comes in with the same Count as last
        /// time. A different list object also clears the configured-ID sets and warning keys, so
        /// every rule runs again. The same list with a new Count only rebuilds the index and keeps
        /// the IDs. For example, indexing list A with 500 entries and then again after 20 more are
        /// added rebuilds the name table, while Apply skips the 500 prefabs already handled.
        /// </summary>
        private void EnsurePrefabIndex(List<GameObject> source)
        {
            // Same reference and same Count: the index is treated as current and nothing is
            // rebuilt.
            if (ReferenceEquals(indexedSource, source) && indexedSourceCount == source.Count) return;
            // Computed before indexedSource is overwritten; after the assignment the comparison
            // would always be true.
            bool sourceChanged = !ReferenceEquals(indexedSource, source);
            indexedSource = source;
            indexedSourceCount = source.Count;
            prefabsByName.Clear();
            if (sourceChanged)
            {
                configuredMonsterIds.Clear();
                configuredSpawnerIds.Clear();
                missingWarnings.Clear();
            }
            for (int i = 0; i < source.Count; i++)
            {
                GameObject prefab = source[i];
                // Skips null prefabs, empty names and any later prefab whose name is already
                // indexed. The first occurrence wins, and Dictionary.Add never sees a duplicate
                // key.
                if (prefab == null || string.IsNullOrEmpty(prefab.name) || prefabsByName.ContainsKey(prefab.name)) continue;
                prefabsByName.Add(prefab.name, prefab);
            }
        }

        /// <summary>
        /// Returns the indexed prefab for an exact, case-sensitive name, or null for a null, empty
        /// or unknown name. Unlike FindItem, it logs nothing.
        /// </summary>
        private GameObject FindPrefab(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            GameObject prefab;
            return prefabsByName.TryGetValue(name, out prefab) ? prefab : null;
        }

        /// <summary>
        /// Lookup used for loot items. A miss is logged once per name under an "item:" key, and the
        /// null result makes the calling helper skip its row.
        /// </summary>
        private GameObject FindItem(string name)
        {
            GameObject prefab = FindPrefab(name);
            if (prefab == null && !string.IsNullOrEmpty(name) && missingWarnings.Add("item:" + name))
                Launch.LogWarning("BAO creature rule skipped missing item/prefab without fallback: " + name);
            return prefab;
        }

        /// <summary>
        /// Replaces m_health on the prefab's Character component with the given value. A prefab
        /// without a Character is left unchanged and no warning is logged.
        /// </summary>
        private void editMonsterHealth(GameObject monster, int health)
        {
            if (monster == null) return;
            Character character = monster.GetComponent<Character>();
            if (character != null) character.m_health = health;
        }

        /// <summary>
        /// Disables every row whose prefab name, after SpawnEntry.NormalizePrefabName, equals
        /// itemName, by setting its chance to 0. The rows stay in the list, so the table's count
        /// and order do not change.
        /// </summary>
        private void removeDrop(CharacterDrop drops, string itemName)
        {
            if (drops == null || drops.m_drops == null || string.IsNullOrEmpty(itemName)) return;
            for (int i = 0; i < drops.m_drops.Count; i++)
            {
                CharacterDrop.Drop drop = drops.m_drops[i];
                if (drop == null || drop.m_prefab == null) continue;
                // The other loot helpers compare m_prefab.name directly; this one compares the
                // normalized name.
                string dropName = SpawnEntry.NormalizePrefabName(drop.m_prefab.name);
                if (!string.Equals(dropName, itemName, StringComparison.Ordinal)) continue;
                drop.m_chance = 0f;
            }
        }

        /// <summary>
        /// Re-tunes rows already in the table and never adds one. Every matching row, not just the
        /// first, gets the same amounts, chance and flags.
        /// </summary>
        private void editDrop(CharacterDrop drops, string itemName, int amountMin, int amountMax, float chance, bool levelMultiplier = true, bool perPlayer = false)
        {
            if (drops == null || drops.m_drops == null) return;
            // A positive chance with a minimum below 1 is raised to 1 unless
            // LootDropLimitService.AllowsIntentionalZeroAmount returns true for the item. A chance
            // of 0 leaves the minimum as given.
            if (chance > 0f && amountMin < 1 && !LootDropLimitService.AllowsIntentionalZeroAmount(itemName)) amountMin = 1;
            // Keeps the range ordered: a call with 3 and 1 becomes 3 to 3.
            if (amountMax < amountMin) amountMax = amountMin;

            for (int i = 0; i < drops.m_drops.Count; i++)
            {
                CharacterDrop.Drop drop = drops.m_drops[i];
                // Exact, case-sensitive match on the raw prefab name; a null entry or a null
                // prefab is passed over.
                if (drop == null || drop.m_prefab == null || !string.Equals(drop.m_prefab.name, itemName, StringComparison.Ordinal)) continue;
                drop.m_amountMin = amountMin;
                drop.m_amountMax = amountMax;
                drop.m_chance = chance;
                drop.m_levelMultiplier = levelMultiplier;
                drop.m_onePerPlayer = perPlayer;
            }
        }

        /// <summary>
        /// Appends itemName once, copying the amount range, chance and flags from an existing row
        /// instead of taking numbers from the caller. Returns without change when the list is null,
        /// the item is not indexed or a row for the item already exists.
        /// </summary>
        private void addItemToLootTableLike(CharacterDrop drops, string itemName, string primaryTemplate, string fallbackTemplate)
        {
            if (drops == null || drops.m_drops == null) return;
            GameObject item = FindItem(itemName);
            if (item == null) return;
            CharacterDrop.Drop template = null;
            CharacterDrop.Drop existing = null;
            for (int i = 0; i < drops.m_drops.Count; i++)
            {
                CharacterDrop.Drop drop = drops.m_drops[i];
                if (drop == null || drop.m_prefab == null) continue;
                // One pass both checks whether the item is already present and picks the first
                // primaryTemplate row.
                if (string.Equals(drop.m_prefab.name, itemName, StringComparison.Ordinal)) existing = drop;
                if (template == null && string.Equals(drop.m_prefab.name, primaryTemplate, StringComparison.Ordinal)) template = drop;
            }
            if (existing != null) return;
            // The fallback template is searched only when no primary template row was found, and
            // its first match is used.
            if (template == null)
            {
                for (int i = 0; i < drops.m_drops.Count; i++)
                {
                    CharacterDrop.Drop drop = drops.m_drops[i];
                    if (drop != null && drop.m_prefab != null && string.Equals(drop.m_prefab.name, fallbackTemplate, StringComparison.Ordinal))
                    {
                        template = drop;
                        break;
                    }
                }
            }
            // Neither template row exists, so the row is skipped, with a warning logged once per
            // item under a "loot-template:" key.
            if (template == null)
            {
                WarnOnce("loot-template:" + itemName, "Loot injection skipped for " + itemName + ": neither " + primaryTemplate + " nor " + fallbackTemplate + " exists in the live drop table.");
                return;
            }
            // The new row takes the template's values as they are now; later edits to the template
            // row do not change it.
            drops.m_drops.Add(new CharacterDrop.Drop
            {
                m_prefab = item,
                m_amountMin = template.m_amountMin,
                m_amountMax = template.m_amountMax,
                m_chance = template.m_chance,
                m_levelMultiplier = template.m_levelMultiplier,
                m_onePerPlayer = template.m_onePerPlayer
            });
        }

        /// <summary>
        /// Updates or adds one row. The first row whose prefab name equals itemName has its
        /// amounts, chance and flags overwritten; otherwise a new row is appended. Because values
        /// are replaced rather than summed, running the same rule twice still leaves one row with
        /// the same numbers.
        /// </summary>
        private void addItemToLootTable(CharacterDrop drops, string itemName, int amountMin, int amountMax, float chance, bool levelMultiplier = true, bool perPlayer = false)
        {
            if (drops == null) return;
            // Unlike editDrop, a missing list is created so that the row can be added.
            if (drops.m_drops == null) drops.m_drops = new List<CharacterDrop.Drop>();
            GameObject item = FindItem(itemName);
            if (item == null) return;
            // Example: ("Ruby", 0, 1, 0.05f) becomes 1 to 1 unless a zero amount is allowed for
            // Ruby. Amounts of 3 and 1 would then become 3 to 3 on the next line.
            if (chance > 0f && amountMin < 1 && !LootDropLimitService.AllowsIntentionalZeroAmount(itemName)) amountMin = 1;
            if (amountMax < amountMin) amountMax = amountMin;

            CharacterDrop.Drop existing = null;
            for (int i = 0; i < drops.m_drops.Count; i++)
            {
                CharacterDrop.Drop drop = drops.m_drops[i];
                // Only the first matching row is updated; any later duplicates keep their old
                // values.
                if (drop != null && drop.m_prefab != null && string.Equals(drop.m_prefab.name, itemName, StringComparison.Ordinal))
                {
                    existing = drop;
                    break;
                }
            }

            // The new row gets only its prefab here; the assignments below fill in the rest on
            // both paths.
            if (existing == null)
            {
                existing = new CharacterDrop.Drop();
                existing.m_prefab = item;
                drops.m_drops.Add(existing);
            }
            existing.m_amountMin = amountMin;
            existing.m_amountMax = amountMax;
            existing.m_chance = chance;
            existing.m_levelMultiplier = levelMultiplier;
            existing.m_onePerPlayer = perPlayer;
        }

        /// <summary>
        /// Sets the key written on defeat through the Humanoid component, replacing any key it
        /// already had. A prefab without a Humanoid is skipped without a warning.
        /// </summary>
        private void addGlobalKey(GameObject monster, string key)
        {
            Humanoid humanoid = monster != null ? monster.GetComponent<Humanoid>() : null;
            if (humanoid != null) humanoid.m_defeatSetGlobalKey = key;
        }

        /// <summary>
        /// Checks BepInEx's table of loaded plugins for that GUID when called, so the answer
        /// reflects the plugins loaded by the time Apply runs.
        /// </summary>
        private bool IsZenWorldSettingsLoaded()
        {
            return BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey("ZenDragon.ZenWorldSettings");
        }

        /// <summary>
        /// Logs the message only the first time the key is seen. The set is shared with FindItem,
        /// so callers prefix keys to keep kinds of warning apart.
        /// </summary>
        private void WarnOnce(string key, string message)
        {
            if (missingWarnings.Add(key)) Launch.LogWarning(message);
        }

        /// <summary>
        /// Runs ApplySpawnerRule for each managed spawner name, in array order.
        /// </summary>
        private void ApplySpawnerRules()
        {
            for (int i = 0; i < ManagedSpawnerNames.Length; i++) ApplySpawnerRule(ManagedSpawnerNames[i]);
        }

        /// <summary>
        /// Configures one spawner prefab found through the index: first its destruction drop table,
        /// then, for six names, its spawn-area creature entries. A spawner that is not found logs
        /// once and is skipped.
        /// </summary>
        private void ApplySpawnerRule(string name)
        {
            GameObject spawner = FindPrefab(name);
            if (spawner == null)
            {
                WarnOnce("spawner:" + name, "BAO creature spawner prefab not found; rule skipped: " + name);
                return;
            }
            // Checked after the lookup, so a missing spawner is never recorded. A spawner already
            // configured since the last index reset is left as it is.
            if (!configuredSpawnerIds.Add(spawner.GetInstanceID())) return;

            // Runs for every managed spawner found, including the three without a case below.
            CreateSpawnerDropList(spawner);

            switch (name)
            {
                case "PoisonGeyserSpawner_bal":
                    UpsertSpawnAreaEntry(spawner, "Blob", 1, 4, 1f);
                    UpsertSpawnAreaEntry(spawner, "BlobElite", 1, 3, 0.25f);
                    UpsertSpawnAreaEntry(spawner, "BlobTar", 1, 1, 0.05f);
                    break;
                case "SeekerBroodSpawner_bal":
                    UpsertSpawnAreaEntry(spawner, "SeekerBrood", 1, 4, 1f);
                    break;
                case "DeathsquitoHive_bal":
                    UpsertSpawnAreaEntry(spawner, "Deathsquito", 1, 3, 1f);
                    break;
                case "RockGolemSpawn_bal":
                    UpsertSpawnAreaEntry(spawner, "StoneGolem", 1, 3, 1f);
                    break;
                case "DrakeSpawner_bal":
                    UpsertSpawnAreaEntry(spawner, "Hatchling", 1, 3, 1f);
                    break;
                case "SurtlingSpawner_bal":
                    UpsertSpawnAreaEntry(spawner, "Surtling", 1, 3, 1f);
                    break;
            }
        }

        /// <summary>
        /// Sets one creature in the spawner's SpawnArea list to the given level range and weight,
        /// updating the first entry with that prefab name or appending a new one. Warns once and
        /// returns if the component or the creature prefab is missing.
        /// </summary>
        private void UpsertSpawnAreaEntry(GameObject spawner, string prefabName, int minLevel, int maxLevel, float weight)
        {
            if (spawner == null) return;
            SpawnArea spawnArea = spawner.GetComponent<SpawnArea>();
            if (spawnArea == null)
            {
                WarnOnce("spawnarea-component:" + spawner.name, "SpawnArea component missing on managed spawner: " + spawner.name);
                return;
            }

            // The creature must be in the same index as the spawner. For example, BlobTar under
            // PoisonGeyserSpawner_bal is skipped with a warning if no prefab of that name was
            // indexed.
            GameObject prefab = FindPrefab(prefabName);
            if (prefab == null)
            {
                WarnOnce("spawnarea-prefab:" + prefabName, "SpawnArea entry skipped because target prefab is missing: " + prefabName + " (spawner " + spawner.name + ")");
                return;
            }

            // A null list is replaced with an empty one so that the first entry can be appended.
            if (spawnArea.m_prefabs == null) spawnArea.m_prefabs = new List<SpawnArea.SpawnData>();
            SpawnArea.SpawnData existing = null;
            for (int i = 0; i < spawnArea.m_prefabs.Count; i++)
            {
                SpawnArea.SpawnData data = spawnArea.m_prefabs[i];
                if (data != null && data.m_prefab != null && string.Equals(data.m_prefab.name, prefabName, StringComparison.Ordinal))
                {
                    existing = data;
                    break;
                }
            }

            if (existing == null)
            {
                existing = new SpawnArea.SpawnData();
                spawnArea.m_prefabs.Add(existing);
            }
            // m_prefab is reassigned even on an existing entry, so it points at the indexed prefab
            // afterwards.
            existing.m_prefab = prefab;
            existing.m_minLevel = minLevel;
            existing.m_maxLevel = maxLevel;
            existing.m_weight = weight;
        }

        /// <summary>
        /// Builds a drop-table row for an indexed item, or returns false after FindItem's one-time
        /// warning when the item is missing.
        /// </summary>
        private bool TryPrepareSpawnerDrop(string itemName, int min, int max, float weight, out DropTable.DropData row)
        {
            // An out parameter must be assigned on every path, including the false return.
            row = default(DropTable.DropData);
            GameObject prefab = FindItem(itemName);
            if (prefab == null) return false;
            row = new DropTable.DropData
            {
                m_item = prefab,
                m_stackMin = min,
                m_stackMax = max,
                m_weight = weight
            };
            return true;
        }

        /// <summary>
        /// Appends a row without checking for an existing one, so two calls for the same item give
        /// two rows, as with FreezeGland under DrakeSpawner_bal.
        /// </summary>
        private void AddSpawnerDrop(DropTable table, string itemName, int min, int max, float weight)
        {
            if (table == null) return;
            if (table.m_drops == null) table.m_drops = new List<DropTable.DropData>();
            DropTable.DropData row;
            if (TryPrepareSpawnerDrop(itemName, min, max, weight, out row)) table.m_drops.Add(row);
        }

        /// <summary>
        /// Makes the spawner's DropOnDestroyed table hold exactly the rows listed for its name. The
        /// list is cleared first, so repeated calls do not pile up rows, and any rows the spawner
        /// had before are removed.
        /// </summary>
        private void CreateSpawnerDropList(GameObject spawner)
        {
            if (spawner == null) return;
            DropOnDestroyed destroyed = spawner.GetComponent<DropOnDestroyed>();
            // The Y offset of 0.5 and step of 0.3 are set only on a newly added component; an
            // existing component keeps its own values.
            if (destroyed == null)
            {
                destroyed = spawner.AddComponent<DropOnDestroyed>();
                destroyed.m_spawnYOffset = 0.5f;
                destroyed.m_spawnYStep = 0.3f;
            }
            if (destroyed.m_dropWhenDestroyed == null) destroyed.m_dropWhenDestroyed = new DropTable();
            // Drop count bounds of 2 and 3 are forced on both new and existing tables.
            destroyed.m_dropWhenDestroyed.m_dropMin = 2;
            destroyed.m_dropWhenDestroyed.m_dropMax = 3;
            // A missing list is created; an existing list is emptied so that only the rows below
            // remain.
            if (destroyed.m_dropWhenDestroyed.m_drops == null) destroyed.m_dropWhenDestroyed.m_drops = new List<DropTable.DropData>();
            else destroyed.m_dropWhenDestroyed.m_drops.Clear();
            DropTable dropTable = destroyed.m_dropWhenDestroyed;

            // Switches on the GameObject name, the same string the index is keyed by, and every
            // managed spawner name has a case here. An item missing from the index only drops its
            // own row.
            switch (spawner.name)
            {
                // Each number pair is the stack range, and the last value is stored as m_weight;
                // for example Onyx_bal gets 0.01 and Guck gets 1.
                case "PoisonGeyserSpawner_bal":
                    AddSpawnerDrop(dropTable, "Onyx_bal", 1, 1, 0.01f);
                    AddSpawnerDrop(dropTable, "Coal", 1, 2, 0.3f);
                    AddSpawnerDrop(dropTable, "Stone", 2, 3, 0.4f);
                    AddSpawnerDrop(dropTable, "Gabro_bal", 1, 2, 0.5f);
                    AddSpawnerDrop(dropTable, "Guck", 2, 3, 1f);
                    AddSpawnerDrop(dropTable, "Ooze", 2, 3, 0.9f);
                    AddSpawnerDrop(dropTable, "Ectoplasm", 1, 2, 0.8f);
                    break;
                case "SeekerBroodSpawner_bal":
                    AddSpawnerDrop(dropTable, "BoneFragments", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "RawSilkScrap_bal", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Mycelium_bal", 1, 2, 0.5f);
                    AddSpawnerDrop(dropTable, "Root", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Dandelion", 2, 4, 1f);
                    AddSpawnerDrop(dropTable, "Thistle", 2, 4, 0.95f);
                    break;
                // TrophySkeleton and RustyBrokenSword_bal are listed with stacks of 2 to 4 at
                // weight 0.95, the same as BoneFragments.
                case "BonePileSpawner":
                    AddSpawnerDrop(dropTable, "BoneFragments", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "TrophySkeleton", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "RustyBrokenSword_bal", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "BronzeScrap", 1, 2, 0.22f);
                    AddSpawnerDrop(dropTable, "CopperScrap", 1, 2, 0.33f);
                    AddSpawnerDrop(dropTable, "WitheredBone", 1, 1, 0.5f);
                    break;
                case "Spawner_DraugrPile":
                    AddSpawnerDrop(dropTable, "BoneFragments", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Entrails", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "TrophyDraugr", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "TrophySkeleton", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "RustyBrokenSword_bal", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "SilverNecklace", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "IronScrap", 1, 2, 0.1f);
                    AddSpawnerDrop(dropTable, "BronzeScrap", 1, 2, 0.25f);
                    AddSpawnerDrop(dropTable, "CopperScrap", 1, 2, 0.33f);
                    AddSpawnerDrop(dropTable, "Mycelium_bal", 1, 2, 0.5f);
                    AddSpawnerDrop(dropTable, "SwampTreeSeeds_bal", 1, 2, 0.5f);
                    break;
                case "Spawner_GreydwarfNest":
                    AddSpawnerDrop(dropTable, "Wood", 2, 4, 1f);
                    AddSpawnerDrop(dropTable, "RoundLog", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "FineWood", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Root", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "AncientSeed", 1, 2, 1f);
                    AddSpawnerDrop(dropTable, "Dandelion", 2, 4, 1f);
                    AddSpawnerDrop(dropTable, "Thistle", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "TrophyGreydwarf", 2, 4, 0.95f);
                    break;
                // All six gems get weight 0.01, against 0.9 to 0.95 for the ores and stone.
                case "SurtlingSpawner_bal":
                    AddSpawnerDrop(dropTable, "FlametalOre", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "IronOre", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Stone", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "BlackMarble", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "MagmaStone_bal", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Obsidian", 1, 1, 0.5f);
                    AddSpawnerDrop(dropTable, "TinOre", 2, 4, 0.9f);
                    AddSpawnerDrop(dropTable, "Ruby", 1, 1, 0.01f);
                    AddSpawnerDrop(dropTable, "Amethyst_bal", 1, 1, 0.01f);
                    AddSpawnerDrop(dropTable, "Emerald_bal", 1, 1, 0.01f);
                    AddSpawnerDrop(dropTable, "Opal_bal", 1, 1, 0.01f);
                    AddSpawnerDrop(dropTable, "Onyx_bal", 1, 1, 0.01f);
                    AddSpawnerDrop(dropTable, "Sapphire_bal", 1, 1, 0.01f);
                    break;
                case "DeathsquitoHive_bal":
                    AddSpawnerDrop(dropTable, "Wood", 2, 4, 1f);
                    AddSpawnerDrop(dropTable, "RoundLog", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "FineWood", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Root", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "AncientSeed", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Dandelion", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Straw_bal", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Needle", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Thistle", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "BoneFragments", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "TrophyDeathsquito", 1, 1, 0.95f);
                    break;
                case "RockGolemSpawn_bal":
                    AddSpawnerDrop(dropTable, "TrophySGolem", 1, 1, 0.95f);
                    AddSpawnerDrop(dropTable, "Onyx_bal", 1, 1, 0.01f);
                    AddSpawnerDrop(dropTable, "Sapphire_bal", 1, 1, 0.01f);
                    AddSpawnerDrop(dropTable, "Stone", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Obsidian", 1, 1, 0.5f);
                    AddSpawnerDrop(dropTable, "IronOre", 1, 1, 0.1f);
                    AddSpawnerDrop(dropTable, "Flint", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Crystal", 2, 4, 0.5f);
                    AddSpawnerDrop(dropTable, "SilverOre", 1, 1, 0.5f);
                    AddSpawnerDrop(dropTable, "TinOre", 1, 1, 0.5f);
                    break;
                // FreezeGland is added twice, as separate rows for 1 at weight 0.1 and for 2 to 4
                // at weight 0.95, because AddSpawnerDrop never merges rows.
                case "DrakeSpawner_bal":
                    AddSpawnerDrop(dropTable, "TrophyHatchling", 1, 1, 0.95f);
                    AddSpawnerDrop(dropTable, "Onyx_bal", 1, 1, 0.01f);
                    AddSpawnerDrop(dropTable, "Sapphire_bal", 1, 1, 0.01f);
                    AddSpawnerDrop(dropTable, "Stone", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Obsidian", 1, 1, 0.5f);
                    AddSpawnerDrop(dropTable, "DragonEgg", 1, 1, 0.1f);
                    AddSpawnerDrop(dropTable, "FreezeGland", 1, 1, 0.1f);
                    AddSpawnerDrop(dropTable, "FreezeGland", 2, 4, 0.95f);
                    AddSpawnerDrop(dropTable, "Crystal", 2, 4, 0.5f);
                    AddSpawnerDrop(dropTable, "SilverOre", 1, 1, 0.5f);
                    AddSpawnerDrop(dropTable, "TinOre", 1, 1, 0.5f);
                    break;
            }
        }
    }
}
