/*
 * Describes monster variants and keeps them in the static Variants list, which is the only shared
 * state here. Each variant is a new prefab name derived from an original one, with an optional
 * faction, display name, loot source, spawn template and callbacks. BuildLootAliasMap reads that
 * list at call time and turns it into a lookup from each variant's new name to the name whose loot
 * it borrows, falling back to the original name.
 */
using System;
using System.Collections.Generic;
using CharacterDrop = global::CharacterDrop;
using Game = global::Game;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace SolriTia
{
    /// <summary>
    /// Immutable once built: every property is get-only and set only by the constructor, with
    /// optional arguments left null or false when a variant does not supply them.
    /// </summary>
    public sealed class MonsterVariantDefinition
    {
        public string OriginalName { get; }
        public string NewName { get; }
        /// <summary>
        /// Nullable so a definition can omit the faction; each entry in Variants supplies one.
        /// </summary>
        public Character.Faction? Faction { get; }
        public string DisplayName { get; }
        public string LootSourceName { get; }
        public string SpawnTemplateName { get; }
        public string SpawnTemplateSpawnerName { get; }
        public bool AddGeneratedSpawn { get; }
        public Action<GameObject> ConfigureClone { get; }
        public Action<SpawnSystem.SpawnData> ConfigureSpawn { get; }

        public MonsterVariantDefinition(
            string originalName,
            string newName,
            Character.Faction? faction = null,
            string displayName = null,
            string lootSourceName = null,
            string spawnTemplateName = null,
            string spawnTemplateSpawnerName = null,
            bool addGeneratedSpawn = false,
            Action<GameObject> configureClone = null,
            Action<SpawnSystem.SpawnData> configureSpawn = null)
        {
            OriginalName = originalName;
            NewName = newName;
            Faction = faction;
            DisplayName = displayName;
            LootSourceName = lootSourceName;
            SpawnTemplateName = spawnTemplateName;
            SpawnTemplateSpawnerName = spawnTemplateSpawnerName;
            AddGeneratedSpawn = addGeneratedSpawn;
            ConfigureClone = configureClone;
            ConfigureSpawn = configureSpawn;
        }
    }

    public static class MonsterVariantRegistry
    {
        /// <summary>
        /// Builds a fresh dictionary on every call, so later changes to Variants show up on the
        /// next call. For example, the Troll_Summoned entry yields TrollAshlands -&gt;
        /// TrollUndead_bal, and the second Draugr entry yields Draugr_Mistfen_bal -&gt; Draugr.
        /// Null entries and entries without a NewName are skipped.
        /// </summary>
        public static Dictionary<string, string> BuildLootAliasMap()
        {
            var result = new Dictionary<string, string>();
            foreach (MonsterVariantDefinition variant in Variants)
            {
                if (variant == null || string.IsNullOrEmpty(variant.NewName))
                    continue;

                // A null or empty LootSourceName means the variant reuses the loot of its
                // OriginalName.
                string sourceName = string.IsNullOrEmpty(variant.LootSourceName) ? variant.OriginalName : variant.LootSourceName;
                // Skips any variant whose loot source equals its own new name, which would only
                // map a name onto itself.
                if (!string.IsNullOrEmpty(sourceName) && sourceName != variant.NewName)
                {
                    // Uses indexer assignment rather than Add, so a repeated NewName overwrites
                    // the earlier mapping instead of throwing.
                    result[variant.NewName] = sourceName;
                }
            }

            return result;
        }

        /// <summary>
        /// The field is readonly but the list is not, so entries can still be added or removed.
        /// OriginalName may repeat, as with the two Draugr variants, while BuildLootAliasMap keys
        /// its result on NewName.
        /// </summary>
        public static readonly List<MonsterVariantDefinition> Variants = new List<MonsterVariantDefinition>
        {
            new MonsterVariantDefinition(
                "Troll_Summoned",
                "TrollAshlands",
                Character.Faction.Undead,
                "$tag_trollashlands_bal",
                lootSourceName: "TrollUndead_bal"),

            new MonsterVariantDefinition(
                "Dverger",
                "Dverger_event",
                Character.Faction.Boss,
                lootSourceName: "Dverger"),

            new MonsterVariantDefinition(
                "DvergerMage",
                "DvergerMage_event",
                Character.Faction.Boss,
                lootSourceName: "DvergerMage"),

            new MonsterVariantDefinition(
                "DvergerMageFire",
                "DvergerMageFire_event",
                Character.Faction.Boss,
                lootSourceName: "DvergerMageFire"),

            new MonsterVariantDefinition(
                "DvergerMageIce",
                "DvergerMageIce_event",
                Character.Faction.Boss,
                lootSourceName: "DvergerMageIce"),

            new MonsterVariantDefinition(
                "DvergerMageSupport",
                "DvergerMageSupport_event",
                Character.Faction.Boss,
                lootSourceName: "DvergerMageSupport"),

            new MonsterVariantDefinition(
                "DarkBat_bal",
                "DarkBatPlains_bal",
                Character.Faction.PlainsMonsters,
                "$enemy_darkbat_plains_bal",
                lootSourceName: "DarkBat_bal",
                spawnTemplateName: "Bat",
                spawnTemplateSpawnerName: "Bat"),

            new MonsterVariantDefinition(
                "Draugr",
                "Draugr_Floodplains_bal",
                Character.Faction.PlainsMonsters,
                "$enemy_draugr_floodplains_bal",
                lootSourceName: "Draugr"),
                
            new MonsterVariantDefinition(
                "Draugr",
                "Draugr_Mistfen_bal",
                Character.Faction.MistlandsMonsters,
                "$enemy_draugr_mistfen_bal",
                lootSourceName: "Draugr"),
        };
    }
}
