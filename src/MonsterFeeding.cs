/*
 * Assigns each creature prefab a list of edible items, chosen by the prefab's name and resolved
 * against the item prefabs in the same list. SetMonsters first indexes every prefab that carries
 * an ItemDrop by name, then passes that index to ApplyDietToPrefab for each prefab. BuildDietList
 * maps a name to one diet category, made of one or more of the static item-name arrays.
 * ApplyDietToPrefab writes the resolved diet onto a MonsterAI, or onto ground-feeding components
 * for a tameable AnimalAI. The static arrays and sets are read-only, so the class itself keeps no
 * state between calls.
 */
using System;
using System.Collections.Generic;
using SolriTia.Features.Taming;
using UnityEngine;

namespace SolriTia
{
    public sealed class MonsterFeeding
    {
        /// <summary>
        /// These three values are copied into every MonsterAI that receives a diet. Any per-prefab
        /// consume settings it had before are overwritten.
        /// </summary>
        private const float ConsumeRange = 10f;
        private const float ConsumeSearchInterval = 5f;
        private const float ConsumeSearchRange = 25f;

        /// <summary>
        /// Item prefab names used as diet building blocks. Names missing from the item lookup are
        /// skipped silently, so an absent or renamed item shrinks a diet rather than failing.
        /// </summary>
        private static readonly string[] BloodyItems = { "Bloodbag", "SmallBloodSack_bal", "GiantBloodSack", "BloodyBearJerky_bal", "BloodfruitSoup_bal", "BloodyVial_bal", "BloodyCreamPie_bal", "Bloodfruit_bal" };
        private static readonly string[] GraydwarfItems = { "Wood", "Flint", "Resin", "Root", "Moss_bal", "YewBark_bal", "WillowBark_bal", "AncientBark", "Straw_bal", "EnrichedSoil_bal", "Stone", "RoundLog", "FineWood", "HardWood_bal" };
        private static readonly string[] Gold = { "Coins", "Peningar_bal" };
        private static readonly string[] GolemItems = { "Stone", "Flint", "Quartzite_bal", "Gabro_bal", "CopperOre", "IronOre", "NickelOre_bal", "CobaltOre_bal", "TinOre", "SilverOre", "Crystal", "GemChunks_bal", "FlametalOre", "FlametalOreNew" };
        private static readonly string[] PlantItems = { "Carrot", "Mint_bal", "Sage_bal", "Seaberries_bal", "Garlic_bal", "GrayMushroom_bal", "Cloudberry", "Turnip", "Cabbage_bal", "Darkbul_bal", "Lavender_bal", "Blackberries_bal", "RedKelp_bal", "Thistle", "Dandelion", "Apple_bal", "MushroomBlueNew_bal", "MushroomBlue", "Mushroom", "MushroomYellow", "Honey", "Raspberry", "Blueberries", "StrawBundle_bal", "RottenVegetable_bal" };
        private static readonly string[] SeedItems = { "BirdFeed_bal", "BeechSeeds", "BirchSeeds", "AppleSeeds_bal", "OnionSeeds", "TurnipSeeds", "CarrotSeeds", "GarlicSeeds_bal", "BasicSeed_bal", "AcaiSeeds_bal", "CabbageSeeds_bal", "CypressSeeds_bal", "MapleSeeds_bal", "PoplarSeeds_bal", "Acorn", "StrawSeeds_bal", "RedwoodSeeds_bal", "WaterLilySeeds_bal", "WillowSeeds_bal" };
        private static readonly string[] MeatItems = { "MeatScrap_bal", "BearMeat_bal", "RawSteak_bal", "HareMeat", "ChickenMeat", "LoxMeat", "RawMeat", "DeerMeat", "RottenMeat", "HabrokLiver_bal", "WolfMeat", "Entrails", "FishRaw", "CookedCrowMeat_bal", "ClamMeat_bal", "DrakeMeatCooked_bal", "DrakeMeat_bal", "FenringMeatCooked_bal", "FenringMeat_bal", "GoatMeatCooked_bal", "GoatMeat_bal", "MincedMeat_bal", "RawCrowMeat_bal", "SharkMeatCooked_bal", "SharkMeat_bal", "TrollMeatCooked_bal", "TrollMeat_bal", "CookedMeatScrap_bal" };
        private static readonly string[] SerpentMeat = { "SerpentMeat" };
        private static readonly string[] CrabExtras = { "ClamMeat_bal", "FishRaw", "FishingBait" };

        /// <summary>
        /// Creature name sets use ordinal comparison, so they only match exact, case-sensitive
        /// prefab names. This differs from the case-insensitive substring tests in BuildDietList.
        /// </summary>
        private static readonly HashSet<string> Seekers = new HashSet<string>(StringComparer.Ordinal)
        {
            "Seeker", "SeekerBrute", "SeekerBrood", "Moth_bal"
        };

        private static readonly HashSet<string> Birds = new HashSet<string>(StringComparer.Ordinal)
        {
            "GiantCrow_bal", "Penguin_bal", "Chicken", "Hen", "CrowNestling_bal"
        };

        private static readonly HashSet<string> DeerLike = new HashSet<string>(StringComparer.Ordinal)
        {
            "Deer", "Stag_bal", "Goat_bal", "GoatKid_bal", "Hare", "Bunny_bal", "DeerFawn_bal", "Moose", "Moose_calf"
        };

        private static readonly HashSet<string> CrabLike = new HashSet<string>(StringComparer.Ordinal)
        {
            "CrabSea_bal", "Neck", "NeckBrute_bal", "CrabLeaf_bal", "CrabStone_bal", "NeckTadpole_bal", "Ell_bal"
        };

        private static readonly HashSet<string> BloodDrinkers = new HashSet<string>(StringComparer.Ordinal)
        {
            "Blob", "BlobElite", "DarkBat_bal", "Bat", "Bloodling_bal", "Deathsquito", "Deathsquito_bal", "Leech", "LeechPrimal_bal", "Tick", "LeechLarva_bal"
        };

        private static readonly HashSet<string> HabrokSerpentFenring = new HashSet<string>(StringComparer.Ordinal)
        {
            "Habrok_bal", "HabrokBirb_bal", "Serpentling_bal", "Serpent", "Shark_bal", "Fenring", "FenringCultist", "FrostDrake_bal"
        };

        private static readonly HashSet<string> OmnivoreBoarLox = new HashSet<string>(StringComparer.Ordinal)
        {
            "Boar", "Lox", "Hog_bal", "BattleHog_bal", "Piggy"
        };

        private static readonly HashSet<string> Bears = new HashSet<string>(StringComparer.Ordinal)
        {
            "PolarBear_bal", "Bjorn", "BjornCub_bal", "Frostbjorn_bal", "FrostbjornBrown_bal"
        };

        private static readonly HashSet<string> Carnivores = new HashSet<string>(StringComparer.Ordinal)
        {
            "TrollOutcast_bal", "TrollBrute_bal", "Fox_bal", "Wolf", "Ulv", "Troll", "Troll_ru", "Yotun_bal", "VoltureNestling_bal", "Wyvern_bal", "BoarUndead_bal", "WolfUndead_bal"
        };

        public void SetMonsters(List<GameObject> prefabList)
        {
            // A null or empty list returns before the lookup is built, so nothing is changed.
            if (prefabList == null || prefabList.Count == 0)
            {
                return;
            }

            // The lookup is built from the same list that is iterated, so item prefabs and
            // creature prefabs must arrive together. The results from ApplyDietToPrefab are
            // ignored here.
            var items = BuildItemLookup(prefabList);
            foreach (var prefab in prefabList)
            {
                // Unity's overloaded bool test also skips entries whose objects have been
                // destroyed, not only null references.
                if (!prefab) continue;
                ApplyDietToPrefab(prefab, items);
            }
        }

        /// <summary>
        /// Returns an empty dictionary on null input, never null. Callers can pass the result
        /// straight to TryBuildDietList.
        /// </summary>
        public static Dictionary<string, ItemDrop> BuildItemLookup(List<GameObject> prefabs)
        {
            var lookup = new Dictionary<string, ItemDrop>(StringComparer.Ordinal);
            if (prefabs == null)
            {
                return lookup;
            }

            for (var i = 0; i < prefabs.Count; i++)
            {
                var go = prefabs[i];
                if (!go) continue;
                var item = go.GetComponent<ItemDrop>();
                if (!item) continue;
                // When two prefabs share a name, the later one in the list overwrites the earlier
                // one.
                lookup[go.name] = item;
            }

            return lookup;
        }

        /// <summary>
        /// Returns true only for a non-empty diet. A name matching no category gives false with
        /// diet null. A matched category whose items are all missing gives false with an empty list
        /// in diet.
        /// </summary>
        public static bool TryBuildDietList(string name, Dictionary<string, ItemDrop> items, out List<ItemDrop> diet)
        {
            diet = null;
            if (string.IsNullOrEmpty(name) || items == null)
            {
                return false;
            }

            diet = BuildDietList(name, items);
            return diet != null && diet.Count > 0;
        }

        /// <summary>
        /// Returns true when the prefab has a MonsterAI, or has both AnimalAI and Tameable, and a
        /// diet was found. A prefab with neither gets nothing applied and returns false.
        /// </summary>
        public static bool ApplyDietToPrefab(GameObject prefab, Dictionary<string, ItemDrop> itemLookup)
        {
            if (!prefab || itemLookup == null)
            {
                return false;
            }

            // Prefabs resolved to the Unused role are skipped before any diet lookup is done.
            if (CreatureRoleRegistry.Resolve(prefab) == CreatureRole.Unused)
            {
                return false;
            }

            List<ItemDrop> diet;
            if (!TryBuildDietList(prefab.name, itemLookup, out diet))
            {
                return false;
            }

            var ai = prefab.GetComponent<MonsterAI>();
            if (ai != null)
            {
                // The consume ranges are set before the list is assigned, and the existing
                // m_consumeItems list is replaced, not merged.
                ApplyDefaultConsumeConfig(ai);
                ai.m_consumeItems = diet;
            }

            var animalAi = prefab.GetComponent<AnimalAI>();
            var tameable = prefab.GetComponent<Tameable>();
            // The ground-diet path runs only when there is no MonsterAI. A prefab with both AI
            // types is handled by the MonsterAI branch above.
            if (animalAi != null && ai == null && tameable != null)
            {
                var groundDiet = prefab.GetComponent<AnimalAiGroundDiet>();
                // An existing AnimalAiGroundDiet is reused, so applying the diet twice does not
                // stack components.
                if (groundDiet == null)
                {
                    groundDiet = prefab.AddComponent<AnimalAiGroundDiet>();
                }

                groundDiet.SetFoods(diet);

                // The feeding behaviour is added at most once, and only when the taming service
                // allows native ground feeding for this tameable.
                if (TamingRuntimeService.CanUseNativeAnimalGroundFeeding(tameable)
                    && prefab.GetComponent<AnimalAiGroundFeedingBehaviour>() == null)
                {
                    prefab.AddComponent<AnimalAiGroundFeedingBehaviour>();
                }
            }

            return ai != null || (animalAi != null && tameable != null);
        }

        private static void ApplyDefaultConsumeConfig(MonsterAI ai)
        {
            ai.m_consumeRange = ConsumeRange;
            ai.m_consumeSearchInterval = ConsumeSearchInterval;
            ai.m_consumeSearchRange = ConsumeSearchRange;
        }

        /// <summary>
        /// Unlike ApplyDietToPrefab, this leaves m_consumeItems unchanged when no category matches.
        /// It assigns even an empty list when a category matches.
        /// </summary>
        private static void ConfigureDiet(string name, MonsterAI ai, Dictionary<string, ItemDrop> items)
        {
            var diet = BuildDietList(name, items);
            if (diet != null)
            {
                ai.m_consumeItems = diet;
            }
        }

        /// <summary>
        /// Categories are tested in a fixed order and the first match wins, so the order decides
        /// overlaps. For example, "StoneGolem" reaches the golem branch through a case-insensitive
        /// substring. A name that contained both "Draugr" and "golem" would get the meat diet.
        /// Returns null when nothing matches.
        /// </summary>
        private static List<ItemDrop> BuildDietList(string name, Dictionary<string, ItemDrop> items)
        {
            // This is a case-insensitive substring test, so any name containing "draugr" in any
            // casing gets the meat-only diet.
            if ((name.IndexOf("Draugr", StringComparison.OrdinalIgnoreCase) >= 0 || name == "CorpseCollector_bal") && name != "EnemyShip")
            {
                var foods = new List<ItemDrop>(16);
                AddItems(foods, items, MeatItems);
                return foods;
            }

            if (IsGraydwarfish(name))
            {
                // Only the exact name "Greyling" eats coins. Other names containing "Greyling" or
                // "Greyd", and "Abomination", fall to the wood-and-seed diet.
                if (name == "Greyling")
                {
                    var foods = new List<ItemDrop>(32);
                    AddItems(foods, items, Gold);
                    return foods;
                }
                else
                {
                    var foods = new List<ItemDrop>(32);
                    AddItems(foods, items, GraydwarfItems);
                    AddItems(foods, items, SeedItems);
                    return foods;
                }
            }

            // "IcePanther" is matched by exact name and shares the stone-and-ore list with any
            // name containing "golem".
            if (name.IndexOf("golem", StringComparison.OrdinalIgnoreCase) >= 0 || name == "IcePanther")
            {
                var foods = new List<ItemDrop>(16);
                AddItems(foods, items, GolemItems);
                return foods;
            }

            if (Seekers.Contains(name))
            {
                var foods = new List<ItemDrop>(32);
                AddItems(foods, items, PlantItems);
                AddItems(foods, items, SeedItems);
                AddItems(foods, items, MeatItems);
                return foods;
            }

            if (Birds.Contains(name))
            {
                var foods = new List<ItemDrop>(24);
                AddItems(foods, items, PlantItems);
                AddItems(foods, items, SeedItems);
                return foods;
            }

            if (DeerLike.Contains(name))
            {
                var foods = new List<ItemDrop>(16);
                AddItems(foods, items, PlantItems);
                return foods;
            }

            // Crab-like creatures combine plants with the CrabExtras list. ClamMeat_bal and
            // FishRaw are also in MeatItems, but MeatItems is not added here.
            if (CrabLike.Contains(name))
            {
                var foods = new List<ItemDrop>(20);
                AddItems(foods, items, PlantItems);
                AddItems(foods, items, CrabExtras);
                return foods;
            }

            if (BloodDrinkers.Contains(name))
            {
                var foods = new List<ItemDrop>(16);
                AddItems(foods, items, BloodyItems);
                return foods;
            }

            // List capacities are only initial sizes. The lists grow if more items resolve.
            if (HabrokSerpentFenring.Contains(name))
            {
                var foods = new List<ItemDrop>(32);
                AddItems(foods, items, MeatItems);
                AddItems(foods, items, BloodyItems);
                AddItems(foods, items, SerpentMeat);
                return foods;
            }

            if (OmnivoreBoarLox.Contains(name))
            {
                var foods = new List<ItemDrop>(32);
                AddItems(foods, items, PlantItems);
                AddItems(foods, items, MeatItems);
                return foods;
            }

            if (Bears.Contains(name))
            {
                var foods = new List<ItemDrop>(32);
                AddItems(foods, items, PlantItems);
                AddItems(foods, items, MeatItems);
                AddItems(foods, items, SerpentMeat);
                return foods;
            }

            if (Carnivores.Contains(name))
            {
                var foods = new List<ItemDrop>(24);
                AddItems(foods, items, MeatItems);
                AddItems(foods, items, SerpentMeat);
                return foods;
            }

            return null;
        }

        /// <summary>
        /// Items are appended in the order given by names, which is also their order in the diet.
        /// Duplicates are not removed, and a null value stored in the lookup is skipped.
        /// </summary>
        private static void AddItems(List<ItemDrop> target, Dictionary<string, ItemDrop> items, string[] names)
        {
            for (var i = 0; i < names.Length; i++)
            {
                ItemDrop item;
                if (items.TryGetValue(names[i], out item) && item != null)
                {
                    target.Add(item);
                }
            }
        }

        /// <summary>
        /// "Greyling" and "Greyd" are case-insensitive substring checks, while "Abomination" must
        /// match exactly.
        /// </summary>
        private static bool IsGraydwarfish(string name)
        {
            return name.IndexOf("Greyling", StringComparison.OrdinalIgnoreCase) >= 0
                || name.IndexOf("Greyd", StringComparison.OrdinalIgnoreCase) >= 0
                || name == "Abomination";
        }
    }
}
