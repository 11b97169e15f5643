/*
 * Sets up taming, breeding and diets on the creature prefabs registered in ZNetScene.
 * SetupBreeding is the entry point. It takes the Boar prefab's Tameable and Procreation components
 * as templates and walks a static table of per-creature BreedingConfig entries, letting runtime
 * config adjust the Deer and Hare entries. Each usable entry either has its taming stripped or
 * gets Tameable and Procreation components added or updated, and then MonsterFeeding applies a
 * diet. A second pass gives diets to every prefab not in the table. The table is shared mutable
 * state: ApplyRuntimeConfig writes into its entries, and TryGetConfig, CanBeTamed and
 * CanUseTamedProcreation read the same entries later by prefab name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SolriTia.Config;

namespace SolriTia
{
    /// <summary>
    /// Stateless apart from the Configs table, so every method works against whatever ZNetScene the
    /// caller passes in.
    /// </summary>
    public static class TamableService
    {
        /// <summary>
        /// Needs a ZNetScene whose m_prefabs list is already filled. The Boar prefab must be found
        /// first because its components seed every other creature. Boar is itself a table entry, so
        /// its own Tameable and Procreation are both the template and a target.
        /// </summary>
        public static void SetupBreeding(ZNetScene zNetScene)
        {
            // The negation binds to the nullable Value before the null-coalesce. With EnableTaming
            // missing, null ?? false gives false and setup continues. With Value true, !true is
            // false and setup continues. Only an explicit false returns here.
            if (!MonsterMayhemConfig.EnableTaming?.Value ?? false)
                return;

            if (zNetScene == null || zNetScene.m_prefabs == null)
                return;

            var boar = FindPrefabInZnet("Boar", zNetScene);
            // Without the template nothing below runs, so no creature gets breeding or a diet from
            // this call.
            if (boar == null)
            {
                Debug.LogWarning(Launch.projectName + ": Boar template not found.");
                return;
            }

            var tameableTemplate = boar.GetComponent<Tameable>();
            var procreationTemplate = boar.GetComponent<Procreation>();
            // Built once and reused for every ApplyDietToPrefab call in both loops below.
            var itemLookup = MonsterFeeding.BuildItemLookup(zNetScene.m_prefabs);

            foreach (var kvp in Configs)
            {
                string prefabName = kvp.Key;
                BreedingConfig config = kvp.Value;

                // Entries whose role resolves to Unused are skipped entirely, including their
                // diet. The second loop also skips them because they are still table keys.
                if (CreatureRoleRegistry.Resolve(prefabName, null) == CreatureRole.Unused)
                    continue;

                // Returns false for a null entry or for Deer or Hare when their runtime toggle is
                // off. For the entries it keeps, it may rewrite them in place before they are used
                // below.
                if (!ApplyRuntimeConfig(prefabName, config))
                    continue;

                GameObject prefab = FindPrefabInZnet(prefabName, zNetScene);
                if (prefab == null)
                {
                    Debug.LogWarning(Launch.projectName + ": breeding prefab not found in ZNetScene: " + prefabName);
                    // Only diagnostic output; the entry is skipped and processing continues with
                    // the next one.
                    LogPossiblePrefabMatches(zNetScene, prefabName);
                    continue;
                }

                // Suppressed creatures lose their vanilla taming and procreation but still get a
                // diet, and never reach the breeding setup.
                if (config.SuppressExistingTaming)
                {
                    SuppressTaming(prefab);
                    MonsterFeeding.ApplyDietToPrefab(prefab, itemLookup);
                    continue;
                }

                // This check only warns. Setup still runs, and ApplyProcreationConfig repeats the
                // same lookup when it assigns m_offspring.
                if (!string.IsNullOrEmpty(config.Offspring))
                {
                    GameObject offspring = FindPrefabInZnet(config.Offspring, zNetScene);
                    if (offspring == null)
                    {
                        Debug.LogWarning(Launch.projectName + ": breeding offspring prefab not found in ZNetScene: " + config.Offspring + " for " + prefab.name);
                        LogPossiblePrefabMatches(zNetScene, config.Offspring);
                    }
                }

                SetupVanillaBreeding(prefab, zNetScene, tameableTemplate, procreationTemplate, config);
                MonsterFeeding.ApplyDietToPrefab(prefab, itemLookup);
            }

            // Second pass covers prefabs with no table entry. Table prefabs skipped above (unused
            // role, disabled Deer or Hare, Boar template missing) are excluded here too, so they
            // get no diet from this call.
            foreach (GameObject prefab in zNetScene.m_prefabs)
            {
                if (prefab == null)
                    continue;

                if (Configs.ContainsKey(Utils.GetPrefabName(prefab)))
                    continue;

                MonsterFeeding.ApplyDietToPrefab(prefab, itemLookup);
            }
        }

        /// <summary>
        /// Prints candidate prefabs for a name that was not found. Both names are normalised the
        /// same way. "Fox_cub_bal" loses "_bal" before underscores are stripped, giving "foxcub",
        /// so the suffix is removed whole. A prefab matches when either normalised name contains
        /// the other: "deerfawn" contains "deer", so the Deer prefab is listed for a missing
        /// "DeerFawn_bal".
        /// </summary>
        private static void LogPossiblePrefabMatches(ZNetScene zNetScene, string missingName)
        {
            if (zNetScene == null || zNetScene.m_prefabs == null || string.IsNullOrEmpty(missingName))
                return;

            string normalized = missingName.Replace("(Clone)", "").Replace("_bal", "").Replace("_", "").ToLowerInvariant();

            foreach (GameObject prefab in zNetScene.m_prefabs)
            {
                if (prefab == null)
                    continue;

                string name = prefab.name.Replace("(Clone)", "").Replace("_bal", "").Replace("_", "").ToLowerInvariant();
                // Prefabs whose normalised names contain leech, larv, fox or goat are listed for
                // every missing name, whatever it is. A missing name that normalises to empty,
                // such as "_bal", matches every prefab because every string contains the empty
                // string.
                if (!name.Contains(normalized) && !normalized.Contains(name) &&
                    !name.Contains("leech") && !name.Contains("larv") && !name.Contains("fox") && !name.Contains("goat"))
                    continue;

                Debug.LogWarning(Launch.projectName + ": possible breeding match for " + missingName + ": " + prefab.name);
            }
        }

        // Removes vanilla taming and procreation from a creature whose config asks
        // for existing taming to be suppressed.
        private static void SuppressTaming(GameObject prefab)
        {
            if (prefab == null) return;
            BaseAI ai = prefab.GetComponent<BaseAI>();
            // Clears the AI's reference first so it is not left pointing at the component
            // destroyed on the next lines.
            if (ai != null) ai.m_tamable = null;
            Tameable tameable = prefab.GetComponent<Tameable>();
            // Passing true lets Unity destroy components that belong to an asset rather than a
            // scene instance, which a registered prefab can be.
            if (tameable != null) UnityEngine.Object.DestroyImmediate(tameable, true);
            Procreation procreation = prefab.GetComponent<Procreation>();
            if (procreation != null) UnityEngine.Object.DestroyImmediate(procreation, true);
        }

        /// <summary>
        /// Procreation is only added for creatures that are also tamable. Serpent has CanBeTamed
        /// false and CanProcreateTamed true, so it gets neither component here. Any components it
        /// already had are left as they were.
        /// </summary>
        private static void SetupVanillaBreeding(GameObject prefab, ZNetScene zNetScene, Tameable tameableTemplate, Procreation procreationTemplate, BreedingConfig config)
        {
            if (prefab == null || zNetScene == null || config == null)
                return;

            if (config.CanBeTamed)
            {
                AddTameableFromTemplate(prefab, tameableTemplate, config);
            }

            if (config.CanBeTamed && config.CanProcreateTamed)
            {
                AddProcreationFromTemplate(prefab, zNetScene, procreationTemplate, config);
            }
        }

        /// <summary>
        /// Effects are copied from the Boar template only when the component is newly added; an
        /// existing Tameable keeps its own effects. Feed duration, taming time and the commandable
        /// flag are overwritten in both cases from the non-nullable config values.
        /// </summary>
        private static void AddTameableFromTemplate(GameObject prefab, Tameable template, BreedingConfig config)
        {
            if (prefab == null || template == null || config == null)
                return;

            Tameable tameable = prefab.GetComponent<Tameable>();
            if (tameable == null)
            {
                tameable = prefab.AddComponent<Tameable>();
                tameable.m_tamedEffect = template.m_tamedEffect;
                tameable.m_sootheEffect = template.m_sootheEffect;
                tameable.m_petEffect = template.m_petEffect;
            }

            tameable.m_fedDuration = config.FeedDuration;
            tameable.m_tamingTime = config.TamingTime;
            tameable.m_commandable = config.Commandable;

            var baseAi = prefab.GetComponent<BaseAI>();
            if (baseAi != null)
            {
                // Points the AI at this Tameable, whether it was found or newly added.
                baseAi.m_tamable = tameable;
            }
        }

        /// <summary>
        /// The copy overwrites every public instance field of Procreation, including those of a
        /// component the prefab already had. Any value the config leaves unset therefore ends up as
        /// Boar's. For example, no entry sets MinOffspringLevel, so Wolf's m_minOffspringLevel
        /// comes from the Boar template.
        /// </summary>
        private static void AddProcreationFromTemplate(GameObject prefab, ZNetScene zNetScene, Procreation template, BreedingConfig config)
        {
            if (prefab == null || zNetScene == null || template == null || config == null)
                return;

            Procreation procreation = prefab.GetComponent<Procreation>();
            if (procreation == null)
            {
                procreation = prefab.AddComponent<Procreation>();
            }

            // Must run before ApplyProcreationConfig, or the template copy would overwrite the
            // configured values.
            CopyPublicFields(template, procreation);
            ApplyProcreationConfig(procreation, zNetScene, config);
        }

        /// <summary>
        /// Nullable settings replace the template value only when set. The two partner fields are
        /// always assigned, null when the config string is empty, so Boar's partner does not carry
        /// over. Wolf has no SeparatePartner and ends with m_seperatePartner null; Goat_bal's
        /// m_noPartnerOffspring becomes the prefab found for "Milk_bal".
        /// </summary>
        private static void ApplyProcreationConfig(Procreation procreation, ZNetScene zNetScene, BreedingConfig config)
        {
            if (config.UpdateInterval.HasValue) procreation.m_updateInterval = config.UpdateInterval.Value;
            if (config.TotalCheckRange.HasValue) procreation.m_totalCheckRange = config.TotalCheckRange.Value;
            if (config.MaxCreatures.HasValue) procreation.m_maxCreatures = config.MaxCreatures.Value;
            if (config.PartnerCheckRange.HasValue) procreation.m_partnerCheckRange = config.PartnerCheckRange.Value;
            if (config.PregnancyChance.HasValue) procreation.m_pregnancyChance = config.PregnancyChance.Value;
            if (config.PregnancyDuration.HasValue) procreation.m_pregnancyDuration = config.PregnancyDuration.Value;
            if (config.RequiredLovePoints.HasValue) procreation.m_requiredLovePoints = config.RequiredLovePoints.Value;
            // An empty Offspring keeps the template's offspring; a name that cannot be resolved
            // assigns whatever the lookup returns for it.
            if (!string.IsNullOrEmpty(config.Offspring)) procreation.m_offspring = FindPrefabInZnet(config.Offspring, zNetScene);
            if (config.MinOffspringLevel.HasValue) procreation.m_minOffspringLevel = config.MinOffspringLevel.Value;
            if (config.SpawnOffset.HasValue) procreation.m_spawnOffset = config.SpawnOffset.Value;
            if (config.SpawnOffsetMax.HasValue) procreation.m_spawnOffsetMax = config.SpawnOffsetMax.Value;
            if (config.SpawnRandomDirection.HasValue) procreation.m_spawnRandomDirection = config.SpawnRandomDirection.Value;
            procreation.m_seperatePartner = string.IsNullOrEmpty(config.SeparatePartner) ? null : FindPrefabInZnet(config.SeparatePartner, zNetScene);
            procreation.m_noPartnerOffspring = string.IsNullOrEmpty(config.NoPartnerOffspring) ? null : FindPrefabInZnet(config.NoPartnerOffspring, zNetScene);
        }

        /// <summary>
        /// Writes directly into the shared table entry, so later TryGetConfig callers see the
        /// runtime values. Every field touched is overwritten on each call, so repeated setup calls
        /// give the same result.
        /// </summary>
        private static bool ApplyRuntimeConfig(string prefabName, BreedingConfig config)
        {
            if (config == null)
                return false;

            // Forced false on every non-null entry that is processed, whatever the table holds.
            config.CanProcreateWild = false;

            if (string.Equals(prefabName, "Deer", StringComparison.Ordinal))
            {
                // A missing toggle leaves Deer enabled; only an existing toggle set to false
                // disables it.
                if (MonsterMayhemConfig.EnableDeerTaming != null && !MonsterMayhemConfig.EnableDeerTaming.Value)
                    return false;

                config.CanBeTamed = true;
                config.CanProcreateTamed = true;
                // Each value falls back to a default when its config entry is missing. These
                // defaults differ from the table: FeedDuration 600 replaces the table's 420, and
                // MaxCreatures 6 replaces 5. The table's Deer numbers for these fields therefore
                // never reach the prefab.
                config.FeedDuration = MonsterMayhemConfig.DeerFedDuration != null ? MonsterMayhemConfig.DeerFedDuration.Value : 600f;
                config.TamingTime = MonsterMayhemConfig.DeerTamingTime != null ? MonsterMayhemConfig.DeerTamingTime.Value : 1500f;
                config.MaxCreatures = MonsterMayhemConfig.DeerMaxCreatures != null ? MonsterMayhemConfig.DeerMaxCreatures.Value : 6;
                config.PregnancyChance = MonsterMayhemConfig.DeerPregnancyChance != null ? MonsterMayhemConfig.DeerPregnancyChance.Value : 0.33f;
                config.PregnancyDuration = MonsterMayhemConfig.DeerPregnancyDuration != null ? MonsterMayhemConfig.DeerPregnancyDuration.Value : 180f;
                // Set explicitly even though the table already has the same names, so the Deer
                // pairing does not depend on the table entry.
                config.SeparatePartner = "Stag_bal";
                config.Offspring = "DeerFawn_bal";
            }
            else if (string.Equals(prefabName, "Hare", StringComparison.Ordinal))
            {
                if (MonsterMayhemConfig.EnableHareTaming != null && !MonsterMayhemConfig.EnableHareTaming.Value)
                    return false;

                config.CanBeTamed = true;
                config.CanProcreateTamed = true;
                config.FeedDuration = MonsterMayhemConfig.HareFedDuration != null ? MonsterMayhemConfig.HareFedDuration.Value : 450f;
                config.TamingTime = MonsterMayhemConfig.HareTamingTime != null ? MonsterMayhemConfig.HareTamingTime.Value : 1200f;
                config.MaxCreatures = MonsterMayhemConfig.HareMaxCreatures != null ? MonsterMayhemConfig.HareMaxCreatures.Value : 12;
                config.PregnancyChance = MonsterMayhemConfig.HarePregnancyChance != null ? MonsterMayhemConfig.HarePregnancyChance.Value : 0.4f;
                config.PregnancyDuration = MonsterMayhemConfig.HarePregnancyDuration != null ? MonsterMayhemConfig.HarePregnancyDuration.Value : 120f;
                // Null makes ApplyProcreationConfig clear m_seperatePartner, so Hares breed with
                // each other.
                config.SeparatePartner = null;
                config.Offspring = "Bunny_bal";
            }

            return true;
        }

        /// <summary>
        /// Exact, case-sensitive lookup by the name from Utils.GetPrefabName, since the dictionary
        /// uses the default string comparer. config stays null whenever this returns false.
        /// </summary>
        public static bool TryGetConfig(GameObject go, out BreedingConfig config)
        {
            config = null;
            if (go == null)
                return false;

            string prefabName = Utils.GetPrefabName(go);
            return Configs.TryGetValue(prefabName, out config);
        }

        /// <summary>
        /// False for a null object or a name with no table entry. A Leech entry exists but returns
        /// false because its flag is false.
        /// </summary>
        public static bool CanUseTamedProcreation(GameObject go)
        {
            BreedingConfig config = null;
            return TryGetConfig(go, out config) && config.CanProcreateTamed;
        }

        /// <summary>
        /// Reads the entry as it stands now, including any Deer or Hare changes made by
        /// ApplyRuntimeConfig.
        /// </summary>
        public static bool CanBeTamed(GameObject go)
        {
            BreedingConfig config = null;
            return TryGetConfig(go, out config) && config.CanBeTamed;
        }

        /// <summary>
        /// Returns null for an empty name or a scene with no prefab list. Otherwise it refreshes
        /// the registry from this scene when needed before the flexible lookup, so callers do not
        /// refresh it themselves.
        /// </summary>
        public static GameObject FindPrefabInZnet(string name, ZNetScene zNetScene)
        {
            if (string.IsNullOrEmpty(name) || zNetScene == null || zNetScene.m_prefabs == null)
                return null;

            RuntimePrefabRegistry.RefreshIfNeeded(zNetScene);
            return RuntimePrefabRegistry.FindFlexible(name);
        }

        /// <summary>
        /// Uses the static type T, so only public instance fields declared on T or its base classes
        /// are copied; properties and non-public serialized fields are not. Reference-typed fields
        /// are assigned by reference, so lists and prefab references end up shared between source
        /// and target.
        /// </summary>
        private static void CopyPublicFields<T>(T source, T target) where T : Component
        {
            if (source == null || target == null)
                return;

            var fields = typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (var field in fields)
            {
                field.SetValue(target, field.GetValue(source));
            }
        }

        /// <summary>
        /// Keyed by exact prefab name. Entries are mutated at runtime by ApplyRuntimeConfig. Paired
        /// entries name each other through SeparatePartner, as with Boar and Hog_bal, Neck and
        /// NeckBrute_bal, Deer and Stag_bal, Leech and LeechPrimal_bal, and Seeker and SeekerBrute.
        /// The one-line entries near the end set CanProcreateTamed false, so their missing breeding
        /// values are never read. RuneBear_bal is the only entry with SuppressExistingTaming.
        /// </summary>
        private static readonly Dictionary<string, BreedingConfig> Configs = new Dictionary<string, BreedingConfig>
        {
            { "Asksvin", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 300f,
                    TamingTime = 3000f,
                    Commandable = true,
                    Offspring = "AsksvinEgg",
                    PregnancyChance = 0.2f,
                    PregnancyDuration = 180f,
                    MaxCreatures = 8,
                    RequiredLovePoints = 5,
                    PartnerCheckRange = 4f,
                    TotalCheckRange = 15f
                }
            },
            { "Neck", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 400f,
                    TamingTime = 1800f,
                    Commandable = false,
                    SeparatePartner = "NeckBrute_bal",
                    Offspring = "NeckTadpole_bal",
                    PregnancyChance = 0.25f,
                    PregnancyDuration = 180f,
                    MaxCreatures = 8,
                    RequiredLovePoints = 4,
                    PartnerCheckRange = 4f,
                    TotalCheckRange = 15f
                }
            },
            { "NeckBrute_bal", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 300f,
                    TamingTime = 2400f,
                    Commandable = true,
                    SeparatePartner = "Neck",
                    Offspring = "NeckTadpole_bal",
                    PregnancyChance = 0.2f,
                    PregnancyDuration = 180f,
                    MaxCreatures = 8,
                    RequiredLovePoints = 5,
                    PartnerCheckRange = 4f,
                    TotalCheckRange = 15f
                }
            },
            { "Boar", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 300f,
                    TamingTime = 1800f,
                    Commandable = false,
                    SeparatePartner = "Hog_bal",
                    Offspring = "Boar_piggy",
                    PregnancyChance = 0.33f,
                    PregnancyDuration = 180f,
                    MaxCreatures = 8,
                    RequiredLovePoints = 4,
                    PartnerCheckRange = 4f,
                    TotalCheckRange = 15f
                }
            },
            { "Hog_bal", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 300f,
                    TamingTime = 2400f,
                    Commandable = true,
                    SeparatePartner = "Boar",
                    Offspring = "Boar_piggy",
                    PregnancyChance = 0.2f,
                    PregnancyDuration = 240f,
                    MaxCreatures = 8,
                    RequiredLovePoints = 6,
                    PartnerCheckRange = 3f,
                    TotalCheckRange = 10f
                }
            },
            { "Stag_bal", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 300f,
                    TamingTime = 3000f,
                    Commandable = false,
                    SeparatePartner = "Deer",
                    Offspring = "DeerFawn_bal",
                    PregnancyChance = 0.25f,
                    PregnancyDuration = 240f,
                    MaxCreatures = 6,
                    RequiredLovePoints = 5,
                    PartnerCheckRange = 3f,
                    TotalCheckRange = 15f
                }
            },
            { "Wolf", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 300f,
                    TamingTime = 2600f,
                    Commandable = true,
                    Offspring = "Wolf_cub",
                    PregnancyChance = 0.33f,
                    PregnancyDuration = 240f,
                    MaxCreatures = 8,
                    RequiredLovePoints = 5,
                    PartnerCheckRange = 3f,
                    TotalCheckRange = 10f
                }
            },
            { "Goat_bal", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 250f,
                    TamingTime = 2400f,
                    Commandable = false,
                    NoPartnerOffspring = "Milk_bal",
                    Offspring = "GoatKid_bal",
                    PregnancyChance = 0.25f,
                    PregnancyDuration = 240f,
                    MaxCreatures = 6,
                    RequiredLovePoints = 5,
                    PartnerCheckRange = 3f,
                    TotalCheckRange = 10f
                }
            },
            { "Lox", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 300f,
                    TamingTime = 4500f,
                    Commandable = true,
                    Offspring = "Lox_Calf",
                    PregnancyChance = 0.2f,
                    PregnancyDuration = 300f,
                    MaxCreatures = 6,
                    RequiredLovePoints = 6,
                    PartnerCheckRange = 6f,
                    TotalCheckRange = 20f
                }
            },
            { "Hare", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 450f,
                    TamingTime = 1200f,
                    Commandable = false,
                    Offspring = "Bunny_bal",
                    PregnancyChance = 0.4f,
                    PregnancyDuration = 120f,
                    MaxCreatures = 12,
                    RequiredLovePoints = 3,
                    PartnerCheckRange = 5f,
                    TotalCheckRange = 15f
                }
            },
            { "Fox_bal", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 390f,
                    TamingTime = 4500f,
                    Commandable = false,
                    Offspring = "Fox_cub_bal",
                    PregnancyChance = 0.25f,
                    PregnancyDuration = 300f,
                    MaxCreatures = 6,
                    RequiredLovePoints = 5,
                    PartnerCheckRange = 3f,
                    TotalCheckRange = 10f
                }
            },
            { "Deer", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 420f,
                    TamingTime = 1800f,
                    Commandable = false,
                    SeparatePartner = "Stag_bal",
                    Offspring = "DeerFawn_bal",
                    PregnancyChance = 0.33f,
                    PregnancyDuration = 180f,
                    MaxCreatures = 5,
                    RequiredLovePoints = 4,
                    PartnerCheckRange = 4f,
                    TotalCheckRange = 15f
                }
            },
            { "Serpent", new BreedingConfig
                {
                    CanBeTamed = false,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 200f,
                    TamingTime = 6000f,
                    Commandable = false,
                    Offspring = "SerpentEgg_bal",
                    PregnancyChance = 0.2f,
                    PregnancyDuration = 360f,
                    MaxCreatures = 4,
                    RequiredLovePoints = 6,
                    PartnerCheckRange = 10f,
                    TotalCheckRange = 30f
                }
            },
            { "Volture", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 300f,
                    TamingTime = 3000f,
                    Commandable = true,
                    Offspring = "VoltureEgg",
                    PregnancyChance = 0.25f,
                    PregnancyDuration = 180f,
                    MaxCreatures = 6,
                    RequiredLovePoints = 5,
                    PartnerCheckRange = 5f,
                    TotalCheckRange = 20f
                }
            },
            { "GiantCrow_bal", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 300f,
                    TamingTime = 3000f,
                    Commandable = true,
                    Offspring = "CrowEgg_bal",
                    PregnancyChance = 0.25f,
                    PregnancyDuration = 120f,
                    MaxCreatures = 6,
                    RequiredLovePoints = 3,
                    PartnerCheckRange = 5f,
                    TotalCheckRange = 20f
                }
            },
            { "Leech", new BreedingConfig
                {
                    CanBeTamed = false,
                    CanProcreateWild = false,
                    CanProcreateTamed = false,
                    UpdateInterval = 45f,
                    FeedDuration = 390f,
                    TamingTime = 3000f,
                    Commandable = false,
                    SeparatePartner = "LeechPrimal_bal",
                    Offspring = "LeechEgg_bal",
                    PregnancyChance = 0.2f,
                    PregnancyDuration = 280f,
                    MaxCreatures = 7,
                    RequiredLovePoints = 4,
                    PartnerCheckRange = 4f,
                    TotalCheckRange = 15f
                }
            },
            { "LeechPrimal_bal", new BreedingConfig
                {
                    CanBeTamed = false,
                    CanProcreateWild = false,
                    CanProcreateTamed = false,
                    UpdateInterval = 45f,
                    FeedDuration = 390f,
                    TamingTime = 3000f,
                    Commandable = false,
                    SeparatePartner = "Leech",
                    Offspring = "LeechEgg_bal",
                    PregnancyChance = 0.2f,
                    PregnancyDuration = 280f,
                    MaxCreatures = 6,
                    RequiredLovePoints = 5,
                    PartnerCheckRange = 4f,
                    TotalCheckRange = 15f
                }
            },

            { "Seeker", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 180f,
                    TamingTime = 3600f,
                    Commandable = false,
                    SeparatePartner = "SeekerBrute",
                    Offspring = "Larva_bal",
                    PregnancyChance = 0.2f,
                    PregnancyDuration = 240f,
                    MaxCreatures = 5,
                    RequiredLovePoints = 5,
                    PartnerCheckRange = 6f,
                    TotalCheckRange = 20f
                }
            },
            { "SeekerBrute", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 180f,
                    TamingTime = 6000f,
                    Commandable = false,
                    SeparatePartner = "Seeker",
                    Offspring = "Larva_bal",
                    PregnancyChance = 0.15f,
                    PregnancyDuration = 360f,
                    MaxCreatures = 4,
                    RequiredLovePoints = 7,
                    PartnerCheckRange = 7f,
                    TotalCheckRange = 25f
                }
            },
            { "Habrok_bal", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 240f,
                    TamingTime = 40000f,
                    Commandable = false,
                    Offspring = "HabrokBirb_bal",
                    PregnancyChance = 0.2f,
                    PregnancyDuration = 280f,
                    MaxCreatures = 4,
                    RequiredLovePoints = 7,
                    PartnerCheckRange = 6f,
                    TotalCheckRange = 22f
                }
            },
            { "Bjorn", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 200f,
                    TamingTime = 8000f,
                    Commandable = true,
                    Offspring = "BjornCub_bal",
                    PregnancyChance = 0.15f,
                    PregnancyDuration = 420f,
                    MaxCreatures = 4,
                    RequiredLovePoints = 7,
                    PartnerCheckRange = 6f,
                    TotalCheckRange = 25f
                }
            },
            { "Moose", new BreedingConfig
                {
                    CanBeTamed = true,
                    CanProcreateWild = false,
                    CanProcreateTamed = true,
                    UpdateInterval = 45f,
                    FeedDuration = 300f,
                    TamingTime = 4500f,
                    Commandable = true,
                    Offspring = "Moose_calf",
                    PregnancyChance = 0.2f,
                    PregnancyDuration = 300f,
                    MaxCreatures = 6,
                    RequiredLovePoints = 6,
                    PartnerCheckRange = 6f,
                    TotalCheckRange = 20f
                }
            },
            { "PolarBear_bal", new BreedingConfig { CanBeTamed = true, CanProcreateWild = false, CanProcreateTamed = false, FeedDuration = 300f, TamingTime = 6000f, Commandable = true } },
            { "BoarUndead_bal", new BreedingConfig { CanBeTamed = true, CanProcreateWild = false, CanProcreateTamed = false, FeedDuration = 300f, TamingTime = 3600f, Commandable = true } },
            { "WolfUndead_bal", new BreedingConfig { CanBeTamed = true, CanProcreateWild = false, CanProcreateTamed = false, FeedDuration = 300f, TamingTime = 4200f, Commandable = true } },
            { "RuneBear_bal", new BreedingConfig { CanBeTamed = false, CanProcreateWild = false, CanProcreateTamed = false, Commandable = false, SuppressExistingTaming = true } },
            { "Greyling", new BreedingConfig { CanBeTamed = true, CanProcreateWild = false, CanProcreateTamed = false, UpdateInterval = 45f, FeedDuration = 200f, TamingTime = 2400f, Commandable = true } }
        };

        /// <summary>
        /// Per-creature settings read by SetupBreeding. Non-nullable values are always written to
        /// the Tameable. Nullable values mean "keep the Boar template value" when null. An empty or
        /// null name means no lookup, except for the two partner fields, which are then cleared.
        /// </summary>
        public class BreedingConfig
        {
            public bool CanBeTamed { get; set; }
            public bool CanProcreateWild { get; set; }
            /// <summary>
            /// Only takes effect together with CanBeTamed; see SetupVanillaBreeding.
            /// </summary>
            public bool CanProcreateTamed { get; set; }
            /// <summary>
            /// Copied to Tameable.m_fedDuration.
            /// </summary>
            public float FeedDuration { get; set; }
            /// <summary>
            /// Copied to Tameable.m_tamingTime.
            /// </summary>
            public float TamingTime { get; set; }
            public bool Commandable { get; set; }
            /// <summary>
            /// When true, SetupBreeding strips taming and procreation instead of adding them, and
            /// the other flags are not used.
            /// </summary>
            public bool SuppressExistingTaming { get; set; }
            /// <summary>
            /// Each nullable value from here to RequiredLovePoints overwrites the matching
            /// Procreation field only when set.
            /// </summary>
            public float? UpdateInterval { get; set; }
            public float? TotalCheckRange { get; set; }
            public int? MaxCreatures { get; set; }
            public float? PartnerCheckRange { get; set; }
            public float? PregnancyChance { get; set; }
            public float? PregnancyDuration { get; set; }
            public int? RequiredLovePoints { get; set; }
            /// <summary>
            /// Resolved through FindPrefabInZnet into Procreation.m_offspring; also checked up
            /// front in SetupBreeding only to log a warning.
            /// </summary>
            public string Offspring { get; set; }
            public int? MinOffspringLevel { get; set; }
            public float? SpawnOffset { get; set; }
            public float? SpawnOffsetMax { get; set; }
            public bool? SpawnRandomDirection { get; set; }
            /// <summary>
            /// Always written to Procreation.m_seperatePartner, as null when empty.
            /// </summary>
            public string SeparatePartner { get; set; }
            /// <summary>
            /// Always written to Procreation.m_noPartnerOffspring, as null when empty.
            /// </summary>
            public string NoPartnerOffspring { get; set; }
            public List<string> ConsumeItems { get; set; }
        }
    }
}
