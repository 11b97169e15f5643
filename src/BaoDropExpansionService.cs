/*
 * Adds extra item drops to a monster prefab, with the set of drops picked by the monster's source
 * name. Apply first makes sure the prefab carries a CharacterDrop component with a non-null drop
 * list. A switch on the name then runs a fixed series of AddIfMissing calls, each giving an item
 * name, an amount range, a chance and two flags. AddIfMissing skips any item whose normalized
 * prefab name is already in the list, asks the caller's resolver for the item prefab, and appends
 * a new drop only when a prefab comes back. Existing entries are never changed or removed, so
 * running Apply again on the same prefab adds nothing already present; only items the resolver
 * failed to find earlier get another try.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    /// <summary>
    /// The class has no fields and keeps no state between calls. Everything it produces is written
    /// into the CharacterDrop component of the GameObject passed to Apply, so the caller owns the
    /// result and decides when and how often it is applied.
    /// </summary>
    internal static class BaoDropExpansionService
    {
        /// <summary>
        /// Changes the monster prefab in place and returns nothing; the caller sees the result only
        /// through the prefab's CharacterDrop list. sourceName is the key for the switch below, and
        /// resolver turns an item name into the item prefab to drop, or into null when no such
        /// prefab can be found.
        /// </summary>
        internal static void Apply(GameObject monster, string sourceName, Func<string, GameObject> resolver)
        {
            // A null monster, a null resolver or an empty name returns before the object is
            // touched, so in these cases no component is added either.
            if (monster == null || resolver == null || string.IsNullOrEmpty(sourceName))
                return;

            // Reuses a CharacterDrop the prefab already has, so drops added here are appended to
            // whatever that component already lists.
            CharacterDrop drops = monster.GetComponent<CharacterDrop>();
            // The component is added before the switch runs, so even a name with no matching case,
            // or a case that adds nothing, leaves the prefab with a CharacterDrop and an empty
            // list.
            if (drops == null)
                drops = monster.AddComponent<CharacterDrop>();
            // AddIfMissing returns without adding anything when m_drops is null, so this step
            // gives every call below a list to append to.
            if (drops.m_drops == null)
                drops.m_drops = new List<CharacterDrop.Drop>();

            // A switch on a string compares names exactly and case-sensitively, so "troll" matches
            // no case and gets only the component set up above. Labels stacked on one case share
            // the same table. Within a case the calls run top to bottom, and any drops they add
            // are appended in that order.
            switch (sourceName)
            {
                // Eight names share one three-row table. For example, "Skeleton_Hildir_nochest"
                // gets CorruptedEitr_bal 3 to 5 at 0.60 with the level flag, Peningar_bal 30 to 40
                // at 0.70 with the flag, and RustedScrap_bal 3 to 6 at 0.10 without it.
                // "GoblinBrute_Hildir" lands here, not in the GoblinBrute case, because names are
                // matched whole with no prefix logic.
                case "Skeleton_Hildir":
                case "GoblinShaman_Hildir":
                case "Fenring_Cultist_Hildir":
                case "Skeleton_Hildir_nochest":
                case "GoblinBruteBros_nochest":
                case "GoblinShaman_Hildir_nochest":
                case "GoblinBrute_Hildir":
                case "Fenring_Cultist_Hildir_nochest":
                    // The arguments are, in order: item name, minimum amount, maximum amount,
                    // chance, levelMultiplier and onePerPlayer. AddIfMissing copies them unchanged
                    // into the new Drop, except that a maximum below the minimum is raised to the
                    // minimum.
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 3, 5, 0.60f, true, false);
                    AddIfMissing(drops, resolver, "Peningar_bal", 30, 40, 0.70f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 3, 6, 0.10f, false, false);
                    break;
                // Seven rows, all with the level flag set and no per-player limit. Each row is
                // added or skipped on its own, so a missing item prefab drops only that row.
                case "Abomination":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 3, 0.30f, true, false);
                    AddIfMissing(drops, resolver, "SwampTreeSeeds_bal", 1, 1, 0.20f, true, false);
                    AddIfMissing(drops, resolver, "HardWood_bal", 1, 3, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "Mycelium_bal", 1, 2, 0.25f, true, false);
                    AddIfMissing(drops, resolver, "WillowBark_bal", 1, 2, 0.20f, true, false);
                    AddIfMissing(drops, resolver, "HangingMossSeeds_bal", 1, 1, 0.15f, true, false);
                    AddIfMissing(drops, resolver, "WillowSeeds_bal", 1, 1, 0.10f, true, false);
                    break;
                case "Hare":
                    AddIfMissing(drops, resolver, "AcaiSeeds_bal", 1, 1, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "Straw_bal", 1, 2, 0.20f, true, false);
                    break;
                // Two items here, RottenMeat and the Cattail_bal row, share no suffix rule with
                // the rest. The resolver receives each name exactly as written, so the lookup must
                // match these spellings.
                case "Leech":
                    AddIfMissing(drops, resolver, "SmallBloodSack_bal", 1, 1, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "RottenMeat", 1, 1, 0.40f, true, false);
                    AddIfMissing(drops, resolver, "Cattail_bal", 1, 1, 0.10f, false, false);
                    AddIfMissing(drops, resolver, "WaterLilySeeds_bal", 1, 1, 0.05f, false, false);
                    break;
                // Both troll names get the same four rows. Peningar_bal here uses 40 to 50 at
                // 0.50, a different range from the Hildir group, because each case passes its own
                // values.
                case "Troll_ru":
                case "Troll":
                    AddIfMissing(drops, resolver, "Clay_bal", 1, 3, 0.30f, true, false);
                    AddIfMissing(drops, resolver, "Peningar_bal", 40, 50, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 2, 0.10f, false, false);
                    AddIfMissing(drops, resolver, "GemChunks_bal", 1, 1, 0.10f, true, false);
                    break;
                // The four charred names share eight rows. The extra check at the end of the case
                // adds a ninth row for one of them only.
                case "Charred_Archer":
                case "Charred_Melee":
                case "Charred_Mage":
                case "Charred_Twitcher":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 1, 0.30f, true, false);
                    AddIfMissing(drops, resolver, "MagmaStone_bal", 1, 2, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "FlametalScrap_bal", 1, 2, 0.10f, false, false);
                    AddIfMissing(drops, resolver, "Ruby", 1, 1, 0.03f, false, false);
                    AddIfMissing(drops, resolver, "Opal_bal", 1, 1, 0.03f, false, false);
                    AddIfMissing(drops, resolver, "Onyx_bal", 1, 1, 0.03f, false, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.50f, false, false);
                    AddIfMissing(drops, resolver, "GemChunks_bal", 1, 1, 0.10f, true, false);
                    // This is an ordinal comparison inside a shared case, so only "Charred_Mage"
                    // gets SurtrAmulet_bal. It is appended after GemChunks_bal, making it the last
                    // of nine new rows; the other three names stop at eight.
                    if (string.Equals(sourceName, "Charred_Mage", StringComparison.Ordinal))
                        AddIfMissing(drops, resolver, "SurtrAmulet_bal", 1, 1, 0.03f, false, false);
                    break;
                case "Surtling":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 2, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "MagmaStone_bal", 1, 2, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "Ruby", 1, 1, 0.05f, false, false);
                    AddIfMissing(drops, resolver, "Opal_bal", 1, 1, 0.05f, false, false);
                    AddIfMissing(drops, resolver, "Onyx_bal", 1, 1, 0.05f, false, false);
                    AddIfMissing(drops, resolver, "SurtSpark_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "CeriumScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "SurtrAmulet_bal", 1, 1, 0.01f, false, false);
                    break;
                // In this table only the two upgrader rows pass onePerPlayer as true; the other
                // five pass false.
                case "Dragon":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 4, 8, 0.80f, true, false);
                    AddIfMissing(drops, resolver, "Onyx_bal", 1, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Sapphire_bal", 1, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Peningar_bal", 50, 200, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "DrakeSkin_bal", 3, 6, 0.33f, true, false);
                    // Throughout this switch, every upgrader row at chance 0.05 passes
                    // onePerPlayer true, and every upgrader row at 0.0035 passes false.
                    AddIfMissing(drops, resolver, "Upgrader3Armor", 1, 1, 0.05f, false, true);
                    AddIfMissing(drops, resolver, "Upgrader3Weapon", 1, 1, 0.05f, false, true);
                    break;
                // CorruptedEitr_bal is added here with levelMultiplier false, while CursedBone_bal
                // sets both flags. The five gem rows each use 1 to 1 at 0.50 with the level flag.
                case "GoblinKing":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 5, 10, 0.90f, false, false);
                    AddIfMissing(drops, resolver, "CursedBone_bal", 6, 12, 0.80f, true, true);
                    AddIfMissing(drops, resolver, "SilverScrap_bal", 3, 5, 0.10f, false, false);
                    AddIfMissing(drops, resolver, "Amethyst_bal", 1, 1, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "Emerald_bal", 1, 1, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "Opal_bal", 1, 1, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "Onyx_bal", 1, 1, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "Sapphire_bal", 1, 1, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "Peningar_bal", 50, 200, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 5, 8, 0.50f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader4Armor", 1, 1, 0.05f, false, true);
                    AddIfMissing(drops, resolver, "Upgrader4Weapon", 1, 1, 0.05f, false, true);
                    break;
                // Exact name "GoblinBrute" only; its Hildir variant is handled by the shared case
                // at the top.
                case "GoblinBrute":
                    AddIfMissing(drops, resolver, "SilverScrap_bal", 1, 1, 0.06f, false, false);
                    AddIfMissing(drops, resolver, "Peningar_bal", 10, 20, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.50f, false, false);
                    AddIfMissing(drops, resolver, "GemChunks_bal", 1, 1, 0.10f, true, false);
                    // Two rare upgrader rows at 0.0035 with neither flag set, following the
                    // switch-wide pattern for low-chance upgraders.
                    AddIfMissing(drops, resolver, "Upgrader3Armor", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader3Weapon", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "EldmetalScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "ZincScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "FulingEffigy_bal", 1, 1, 0.03f, false, false);
                    break;
                case "GoblinShaman":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 2, 4, 0.70f, true, false);
                    AddIfMissing(drops, resolver, "SilverScrap_bal", 1, 1, 0.06f, false, false);
                    AddIfMissing(drops, resolver, "Peningar_bal", 10, 20, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.50f, false, false);
                    AddIfMissing(drops, resolver, "GemChunks_bal", 1, 1, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "EldmetalScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "ZincScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "FulingEffigy_bal", 1, 1, 0.05f, false, false);
                    break;
                // Five rows, each limited to one item per roll except Peningar_bal, which uses 10
                // to 20.
                case "Goblin":
                    AddIfMissing(drops, resolver, "Peningar_bal", 10, 20, 0.25f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.25f, false, false);
                    AddIfMissing(drops, resolver, "TinScrap_bal", 1, 1, 0.25f, false, false);
                    AddIfMissing(drops, resolver, "BrassScrap_bal", 1, 1, 0.11f, false, false);
                    AddIfMissing(drops, resolver, "ZincScrap_bal", 1, 1, 0.01f, false, false);
                    break;
                // The largest single-name table here: eleven rows. Chain, like Ruby elsewhere, is
                // passed without a suffix, and is skipped if the monster's list already holds an
                // entry with that normalized name.
                case "Draugr_Elite":
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.50f, false, false);
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 1, 0.20f, true, false);
                    AddIfMissing(drops, resolver, "SilverScrap_bal", 1, 1, 0.05f, false, false);
                    AddIfMissing(drops, resolver, "Peningar_bal", 10, 20, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "Mycelium_bal", 1, 2, 0.80f, true, false);
                    AddIfMissing(drops, resolver, "GemChunks_bal", 1, 1, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "Upgrader1Armor", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader1Weapon", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "ZincScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "VikingTalisman_bal", 1, 1, 0.05f, false, false);
                    AddIfMissing(drops, resolver, "Chain", 1, 1, 0.15f, true, false);
                    break;
                // CorruptedEitr_bal is added at 0.02 here, much lower than in the Draugr_Elite
                // case just above. The two upgraders use the low 0.0035 chance without
                // onePerPlayer.
                case "Greydwarf_Elite":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 1, 0.02f, true, false);
                    AddIfMissing(drops, resolver, "StrawSeeds_bal", 1, 1, 0.30f, true, false);
                    AddIfMissing(drops, resolver, "AppleSeeds_bal", 1, 1, 0.25f, true, false);
                    AddIfMissing(drops, resolver, "Moss_bal", 1, 1, 0.40f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "BasicSeed_bal", 1, 1, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "Upgrader0Armor", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader0Weapon", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "GreydwarfCharm_bal", 1, 1, 0.01f, false, false);
                    break;
                // The poison skeleton has its own five-row table and does not share rows with the
                // plain Skeleton case below.
                case "Skeleton_Poison":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.25f, false, false);
                    AddIfMissing(drops, resolver, "BrassScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "GemChunks_bal", 1, 1, 0.01f, true, false);
                    AddIfMissing(drops, resolver, "ZincScrap_bal", 1, 1, 0.01f, false, false);
                    break;
                // Both skeleton names get the same two single-item rows, neither with the level
                // flag.
                case "Skeleton":
                case "Skeleton_NoArcher":
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.05f, false, false);
                    AddIfMissing(drops, resolver, "ZincScrap_bal", 1, 1, 0.01f, false, false);
                    break;
                // Three draugr names share one eight-row table. RustedScrap_bal here sets the
                // level flag, unlike most of its other appearances in this switch.
                case "DraugrRanged":
                case "DraugrArcher":
                case "Draugr":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 1, 0.02f, true, false);
                    AddIfMissing(drops, resolver, "Peningar_bal", 5, 10, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.15f, true, false);
                    AddIfMissing(drops, resolver, "Mycelium_bal", 1, 1, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "GemChunks_bal", 1, 1, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "ZincScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "VikingTalisman_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "Chain", 1, 1, 0.05f, true, false);
                    break;
                // AppleSeeds_bal 4 to 8 at 0.75 is the largest row here. The two upgraders at 0.05
                // are limited to one per player.
                case "gd_king":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 2, 4, 0.10f, false, false);
                    AddIfMissing(drops, resolver, "Amethyst_bal", 1, 2, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "AppleSeeds_bal", 4, 8, 0.75f, true, false);
                    AddIfMissing(drops, resolver, "Upgrader1Armor", 1, 1, 0.05f, false, true);
                    AddIfMissing(drops, resolver, "Upgrader1Weapon", 1, 1, 0.05f, false, true);
                    break;
                // A single row, so this monster gains at most one new drop from this service.
                case "Hatchling":
                    AddIfMissing(drops, resolver, "DrakeSkin_bal", 1, 1, 0.15f, true, false);
                    break;
                // BlobElite and Blob below are separate cases with separate values: 1 to 2 at 0.44
                // here, 1 to 1 at 0.80 for Blob.
                case "BlobElite":
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 2, 0.44f, false, false);
                    break;
                case "Blob":
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.80f, false, false);
                    break;
                // Eight rows. Opal_bal and Onyx_bal pass a minimum of 0, which AddIfMissing keeps
                // as given because its range check only ever raises the maximum. BlobLava_bal
                // further down is a different name with its own two-row table.
                case "BlobLava":
                    AddIfMissing(drops, resolver, "MagmaStone_bal", 1, 1, 0.30f, true, false);
                    AddIfMissing(drops, resolver, "FlametalScrap_bal", 1, 1, 0.25f, false, false);
                    AddIfMissing(drops, resolver, "DarksteelScrap_bal", 1, 1, 0.35f, false, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.50f, false, false);
                    // Range 0 to 1 is stored unchanged: the range check sees 1 ≥ 0 and leaves both
                    // values alone.
                    AddIfMissing(drops, resolver, "Opal_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Onyx_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "SurtSpark_bal", 1, 1, 0.03f, false, false);
                    AddIfMissing(drops, resolver, "CeriumScrap_bal", 1, 1, 0.02f, false, false);
                    break;
                // Five dverger names share one table. The five gem rows use the same 0 to 1 range
                // at 0.05 as the StoneGolem case.
                case "DvergerMage":
                case "DvergerMageFire":
                case "DvergerMageIce":
                case "DvergerMageSupport":
                case "Dverger":
                    AddIfMissing(drops, resolver, "Amethyst_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Emerald_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Opal_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Onyx_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Sapphire_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "SilverScrap_bal", 1, 1, 0.10f, false, false);
                    AddIfMissing(drops, resolver, "Peningar_bal", 10, 20, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "GemChunks_bal", 1, 1, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "ErythiumScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "ThoriumScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "DvergrRunePendant_bal", 1, 1, 0.02f, false, false);
                    break;
                // One row with the level flag. Bat and Leech add the same item with the same
                // values, but each case is separate.
                case "Tick":
                    AddIfMissing(drops, resolver, "SmallBloodSack_bal", 1, 1, 0.50f, true, false);
                    break;
                // LeadOre_bal comes first, followed by the five 0-to-1 gem rows and GemChunks_bal.
                case "StoneGolem":
                    AddIfMissing(drops, resolver, "LeadOre_bal", 1, 1, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "Amethyst_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Emerald_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Opal_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Onyx_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "Sapphire_bal", 0, 1, 0.05f, true, false);
                    AddIfMissing(drops, resolver, "GemChunks_bal", 1, 1, 0.10f, true, false);
                    break;
                // SoulCore_bal and CursedBone_bal are given chance 1.00, and both are limited to
                // one per player. RustedScrap_bal 8 to 16 is passed without the level flag.
                case "Bonemass":
                    AddIfMissing(drops, resolver, "SoulCore_bal", 1, 1, 1.00f, false, true);
                    AddIfMissing(drops, resolver, "CursedBone_bal", 6, 12, 1.00f, true, true);
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 6, 12, 0.60f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 8, 16, 0.80f, false, false);
                    AddIfMissing(drops, resolver, "Mycelium_bal", 3, 6, 0.20f, true, false);
                    AddIfMissing(drops, resolver, "Upgrader2Armor", 1, 1, 0.05f, false, true);
                    AddIfMissing(drops, resolver, "Upgrader2Weapon", 1, 1, 0.05f, false, true);
                    break;
                // Straw_bal at 0.90 and BasicSeed_bal at 0.10, both with the level flag.
                case "Greyling":
                    AddIfMissing(drops, resolver, "Straw_bal", 1, 1, 0.90f, true, false);
                    AddIfMissing(drops, resolver, "BasicSeed_bal", 1, 1, 0.10f, true, false);
                    break;
                // Four rows, all single items with the level flag set and no per-player limit.
                case "Greydwarf":
                    AddIfMissing(drops, resolver, "StrawSeeds_bal", 1, 1, 0.44f, true, false);
                    AddIfMissing(drops, resolver, "AppleSeeds_bal", 1, 1, 0.22f, true, false);
                    AddIfMissing(drops, resolver, "Moss_bal", 1, 1, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "BasicSeed_bal", 1, 1, 0.33f, true, false);
                    break;
                // Seven rows. CorruptedEitr_bal and GreydwarfCharm_bal are the only rows here
                // without the level flag besides RustedScrap_bal.
                case "Greydwarf_Shaman":
                    AddIfMissing(drops, resolver, "EnrichedSoil_bal", 1, 1, 0.20f, true, false);
                    AddIfMissing(drops, resolver, "Moss_bal", 1, 1, 0.70f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.10f, false, false);
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 1, 0.05f, false, false);
                    AddIfMissing(drops, resolver, "Mugwort_bal", 1, 1, 0.15f, true, false);
                    AddIfMissing(drops, resolver, "Mint_bal", 1, 1, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "GreydwarfCharm_bal", 1, 1, 0.02f, false, false);
                    break;
                // The three Seeker names below, and SeekerSpitter_bal near the end, each have
                // their own table; labels are not shared between them.
                case "SeekerBrood":
                    AddIfMissing(drops, resolver, "RawSilkScrap_bal", 1, 1, 0.10f, false, false);
                    break;
                case "SeekerBrute":
                    AddIfMissing(drops, resolver, "RawSilk_bal", 1, 1, 0.08f, false, false);
                    AddIfMissing(drops, resolver, "RawSilkScrap_bal", 1, 2, 0.15f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader4Armor", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader4Weapon", 1, 1, 0.0035f, false, false);
                    break;
                case "Seeker":
                    AddIfMissing(drops, resolver, "RawSilk_bal", 1, 1, 0.02f, false, false);
                    AddIfMissing(drops, resolver, "RawSilkScrap_bal", 1, 1, 0.05f, false, false);
                    break;
                // Both silk rows are given chance 1.00 with the level flag. The upgraders at 0.05
                // are one per player, the same as in the other boss tables.
                case "SeekerQueen":
                    AddIfMissing(drops, resolver, "RawSilk_bal", 4, 8, 1.00f, true, false);
                    AddIfMissing(drops, resolver, "RawSilkScrap_bal", 8, 16, 1.00f, true, false);
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 5, 10, 0.90f, true, false);
                    AddIfMissing(drops, resolver, "AcidSludge_bal", 3, 6, 0.30f, true, false);
                    AddIfMissing(drops, resolver, "Upgrader5Armor", 1, 1, 0.05f, false, true);
                    AddIfMissing(drops, resolver, "Upgrader5Weapon", 1, 1, 0.05f, false, true);
                    break;
                // Seven rows, led by BasicSeed_bal 3 to 5 at 0.75. The upgrader pair uses tier 0
                // names with onePerPlayer true.
                case "Eikthyr":
                    AddIfMissing(drops, resolver, "BasicSeed_bal", 3, 5, 0.75f, true, false);
                    AddIfMissing(drops, resolver, "StrawSeeds_bal", 2, 4, 0.33f, true, false);
                    AddIfMissing(drops, resolver, "Clay_bal", 2, 4, 0.10f, true, false);
                    AddIfMissing(drops, resolver, "AppleSeeds_bal", 1, 2, 0.11f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.10f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader0Armor", 1, 1, 0.05f, false, true);
                    AddIfMissing(drops, resolver, "Upgrader0Weapon", 1, 1, 0.05f, false, true);
                    break;
                case "Neck":
                    AddIfMissing(drops, resolver, "NeckSkin_bal", 1, 1, 0.55f, true, false);
                    AddIfMissing(drops, resolver, "Clay_bal", 1, 1, 0.10f, true, false);
                    break;
                // Single hide row. Hog_bal further down adds the same item with a wider 1 to 2
                // range.
                case "Boar":
                    AddIfMissing(drops, resolver, "BoarHide_bal", 1, 1, 0.75f, true, false);
                    break;
                case "Ghost":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 1, 0.05f, false, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.10f, false, false);
                    AddIfMissing(drops, resolver, "Peningar_bal", 1, 1, 0.20f, true, false);
                    break;
                case "Fenring":
                    AddIfMissing(drops, resolver, "SilverScrap_bal", 1, 1, 0.30f, false, false);
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 2, 0.30f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.33f, false, false);
                    AddIfMissing(drops, resolver, "ZincScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "FenringInsygnia_bal", 1, 1, 0.05f, false, false);
                    break;
                // Eight rows. FenringInsygnia_bal is also added by the Fenring case, at 0.05 there
                // and 0.10 here.
                case "Fenring_Cultist":
                    AddIfMissing(drops, resolver, "SilverScrap_bal", 1, 1, 0.60f, false, false);
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 2, 5, 0.60f, true, false);
                    AddIfMissing(drops, resolver, "RustedScrap_bal", 1, 1, 0.50f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader2Armor", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader2Weapon", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "ZincScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "CultInsignia_bal", 1, 1, 0.35f, false, false);
                    AddIfMissing(drops, resolver, "FenringInsygnia_bal", 1, 1, 0.10f, false, false);
                    break;
                case "Bat":
                    AddIfMissing(drops, resolver, "SmallBloodSack_bal", 1, 1, 0.50f, true, false);
                    AddIfMissing(drops, resolver, "EnrichedSoil_bal", 1, 1, 0.10f, true, false);
                    break;
                case "BonemawSerpent":
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 2, 3, 0.10f, false, false);
                    break;
                // Only the two upgrader rows, so for this name nothing is added unless the
                // resolver finds those prefabs.
                case "Fader":
                    AddIfMissing(drops, resolver, "Upgrader6Armor", 1, 1, 0.05f, false, true);
                    AddIfMissing(drops, resolver, "Upgrader6Weapon", 1, 1, 0.05f, false, true);
                    break;
                // Both wisp names share one row, WispCore_bal 1 to 1 at 0.15 with neither flag
                // set.
                case "WildWisp_bal":
                case "FrostWisp":
                    AddIfMissing(drops, resolver, "WispCore_bal", 1, 1, 0.15f, false, false);
                    break;
                // Three rows; WispCorrupted_bal at 0.50 comes first, so it is appended before
                // WispCore_bal.
                case "CorruptedWisp_bal":
                    AddIfMissing(drops, resolver, "WispCorrupted_bal", 1, 1, 0.50f, false, false);
                    AddIfMissing(drops, resolver, "WispCore_bal", 1, 1, 0.10f, false, false);
                    AddIfMissing(drops, resolver, "CorruptedEitr_bal", 1, 1, 0.25f, false, false);
                    break;
                case "Habrok_bal":
                case "HabrokBirb_bal":
                    AddIfMissing(drops, resolver, "HabrokHide_bal", 1, 2, 0.75f, true, false);
                    break;
                case "PolarBear_bal":
                    AddIfMissing(drops, resolver, "PolarBearPelt_bal", 1, 2, 0.85f, true, false);
                    break;
                case "TrollFrost":
                    AddIfMissing(drops, resolver, "EverFrostCrystal_bal", 1, 2, 0.35f, true, false);
                    AddIfMissing(drops, resolver, "SaltCrystal_bal", 1, 2, 0.20f, true, false);
                    AddIfMissing(drops, resolver, "GemChunks_bal", 1, 1, 0.05f, false, false);
                    break;
                case "BlobAcid_bal":
                    AddIfMissing(drops, resolver, "AcidSludge_bal", 1, 3, 0.40f, true, false);
                    break;
                case "Moth_bal":
                    AddIfMissing(drops, resolver, "RawSilkScrap_bal", 1, 2, 0.55f, true, false);
                    AddIfMissing(drops, resolver, "Silkworms_bal", 1, 1, 0.10f, false, false);
                    break;
                case "NeckBrute_bal":
                    AddIfMissing(drops, resolver, "NeckSkin_bal", 1, 2, 0.75f, true, false);
                    break;
                case "NeckTadpole_bal":
                    AddIfMissing(drops, resolver, "NeckSkin_bal", 1, 1, 0.25f, false, false);
                    break;
                case "Hog_bal":
                    AddIfMissing(drops, resolver, "BoarHide_bal", 1, 2, 0.75f, true, false);
                    break;
                case "FrostDrake_bal":
                    AddIfMissing(drops, resolver, "EverFrostCrystal_bal", 1, 1, 0.15f, false, false);
                    break;
                // No calls: for this name, Apply's only effect is the component and list set up
                // before the switch, the same as for a name with no case at all.
                case "Stormdrake_bal":
                    break;
                case "Ashdrake_bal":
                    AddIfMissing(drops, resolver, "FireGland_bal", 1, 1, 0.30f, true, false);
                    break;
                // A separate name from "BlobLava" above; it gets only the SurtSpark_bal and
                // CeriumScrap_bal rows, with the same values BlobLava uses for them.
                case "BlobLava_bal":
                    AddIfMissing(drops, resolver, "SurtSpark_bal", 1, 1, 0.03f, false, false);
                    AddIfMissing(drops, resolver, "CeriumScrap_bal", 1, 1, 0.02f, false, false);
                    break;
                case "TrollAshlands":
                    AddIfMissing(drops, resolver, "Upgrader5Armor", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader5Weapon", 1, 1, 0.0035f, false, false);
                    break;
                // Six rows: the tier 6 upgraders at 0.0035, three scraps at 0.02 and
                // JotunInsygnia_bal at 0.05.
                case "YotunWarrior_bal":
                    AddIfMissing(drops, resolver, "Upgrader6Armor", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "Upgrader6Weapon", 1, 1, 0.0035f, false, false);
                    AddIfMissing(drops, resolver, "CobaltScrap_bal", 1, 1, 0.02f, false, false);
                    AddIfMissing(drops, resolver, "FrosteelScrap_bal", 1, 1, 0.02f, false, false);
                    AddIfMissing(drops, resolver, "GoldScrap_bal", 1, 1, 0.02f, false, false);
                    AddIfMissing(drops, resolver, "JotunInsygnia_bal", 1, 1, 0.05f, false, false);
                    break;
                // Barka and Yotun_bal below add the same three scrap rows at 0.01; Yotun_bal adds
                // a fourth row for JotunInsygnia_bal.
                case "Barka":
                    AddIfMissing(drops, resolver, "CobaltScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "FrosteelScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "GoldScrap_bal", 1, 1, 0.01f, false, false);
                    break;
                case "Yotun_bal":
                    AddIfMissing(drops, resolver, "CobaltScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "FrosteelScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "GoldScrap_bal", 1, 1, 0.01f, false, false);
                    AddIfMissing(drops, resolver, "JotunInsygnia_bal", 1, 1, 0.03f, false, false);
                    break;
                case "SeekerSpitter_bal":
                    AddIfMissing(drops, resolver, "AcidSludge_bal", 1, 1, 0.20f, false, false);
                    AddIfMissing(drops, resolver, "RawSilkScrap_bal", 1, 2, 0.15f, false, false);
                    break;
            }
        }

        /// <summary>
        /// Appends one drop described by the arguments, unless the item is already listed or cannot
        /// be resolved. There is no return value, so callers cannot tell which of the three
        /// outcomes happened. The parameters map one to one onto Drop fields.
        /// </summary>
        private static void AddIfMissing(CharacterDrop drops, Func<string, GameObject> resolver, string itemName, int amountMin, int amountMax, float chance, bool levelMultiplier, bool onePerPlayer)
        {
            // Returns before any lookup when the component, its list or the item name is missing,
            // so the resolver is not called in those cases.
            if (drops == null || drops.m_drops == null || string.IsNullOrEmpty(itemName))
                return;

            // A linear scan over the current list. Drops appended by earlier calls in the same
            // Apply are included, so a name repeated within one case would be added only once.
            for (int i = 0; i < drops.m_drops.Count; i++)
            {
                CharacterDrop.Drop existing = drops.m_drops[i];
                // Entries that are null or have no prefab are passed over. The match is by name
                // only, compared exactly after SpawnEntry.NormalizePrefabName; a match leaves the
                // existing row's amounts, chance and flags as they are. For example, if the list
                // already holds Peningar_bal at 1 to 1, the Troll call asking for 40 to 50 adds
                // nothing.
                if (existing != null && existing.m_prefab != null && string.Equals(SpawnEntry.NormalizePrefabName(existing.m_prefab.name), itemName, StringComparison.Ordinal))
                    return;
            }

            // The resolver runs only after the scan, so it is not called for items already
            // present. A null result makes the row be skipped without an error, and a later Apply
            // can add it once the resolver finds the prefab.
            GameObject prefab = resolver(itemName);
            if (prefab == null)
                return;

            // Only the maximum is adjusted. A call such as 5 and 3 becomes 5 to 5, while 0 and 1
            // stays 0 to 1 because the minimum is never changed.
            if (amountMax < amountMin)
                amountMax = amountMin;

            // The new Drop is appended at the end of the list, so the order of drops follows the
            // order of successful calls.
            drops.m_drops.Add(new CharacterDrop.Drop
            {
                m_prefab = prefab,
                m_amountMin = amountMin,
                m_amountMax = amountMax,
                m_chance = chance,
                m_levelMultiplier = levelMultiplier,
                m_onePerPlayer = onePerPlayer
            });
        }
    }
}
