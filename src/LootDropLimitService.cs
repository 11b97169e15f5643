using System;
using System.Collections.Generic;
using SolriTia.Compatibility;
using UnityEngine;

namespace SolriTia
{
    internal static class LootDropLimitService
    {
        internal enum LootRarity
        {
            Common,
            Uncommon,
            Rare,
            VeryRare,
            Protected,
        }

        private struct Candidate
        {
            internal CharacterDrop.Drop Row;
            internal int OriginalIndex;
            internal float Weight;
            internal float EffectiveChance;
            internal bool Trophy;
        }

        internal sealed class GenerationState
        {
            internal CharacterDrop Source;
            internal List<CharacterDrop.Drop> OriginalDrops;
            internal bool Applied;
            internal bool Restored;
            internal GameObject GuaranteedTrophy;
        }

        internal struct LootBudget
        {
            internal int TotalSlots;
            internal int CommonSlots;
            internal int BetterSlots;
            internal int RarePlusCap;
            internal bool Unlimited;
        }

        // Standard creatures give two common rolls plus one better-or-higher
        // roll. Higher content classes extend that budget; levels add one slot
        // per level in an alternating better-or-higher/common sequence.
        private const int StandardBaseSlots = 3;
        private const int EliteBonusSlots = 1;
        private const int SpecialBonusSlots = 2;
        internal const float CommonThreshold = 0.60f;
        internal const float UncommonThreshold = 0.25f;
        internal const float RareThreshold = 0.05f;

        // Three sets are kept: ordinary elites (budget 4), stronger special
        // creatures (budget 5), and creatures with an unlimited budget.
        private static readonly HashSet<string> Elite =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "Draugr_Elite",
                "CorpseCollector_bal",
                "Bjorn",
                "PolarBear_bal",
                "Stormdrake_bal",
                "Fenring_Brute_bal",
                "Frostbjorn_bal",
                "Yotun_bal",
                "AshboneGiant_bal",
                "MossGolem_bal",
                "Jormund_bal",
                "Haugbui_bal",
                "Lox",
                "GoblinBrute",
                "Skeleton_Hildir_nochest",
                "GoblinBruteBros_nochest",
                "GoblinShaman_Hildir_nochest",
                "GoblinBrute_Hildir",
                "Fenring_Cultist_Hildir_nochest",
            };

        private static readonly HashSet<string> Special =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "Serpent",
                "Troll",
                "Morgen",
                "BonemawSerpent",
                "TrollOutcast_bal",
                "TrollBrute_bal",
                "Abomination",
                "AshlandsGolem_bal",
                "StoneGolem",
                "TrollUndead_bal",
                "TrollAshlands",
                "FallenValkyrie",
                "Gjall",
                "GoblinBruteBros",
                "Skeleton_Hildir",
                "GoblinShaman_Hildir",
                "Fenring_Cultist_Hildir",
                "TrollDraugr_bal",
                "YotunWarrior_bal",
            };

        private static readonly HashSet<string> Unlimited =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "TrollFrost",
            };

        private static readonly HashSet<string> ProtectedExactItems =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "CryptKey",
                "NeckSkin_bal",
                "GreydwarfCharm_bal",
                "VikingTalisman_bal",
                "FenringInsygnia_bal",
                "FulingEffigy_bal",
                "DvergrRunePendant_bal",
                "SurtrAmulet_bal",
                "JotunInsygnia_bal",
            };

        private static readonly HashSet<string> IntentionalZeroMinItems =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "CryptKey", "Ruby", "Amethyst_bal", "Emerald_bal", "Opal_bal", "Onyx_bal", "Sapphire_bal",
            };

        internal static bool AllowsIntentionalZeroAmount(string itemId)
        {
            // The name is normalised before the lookup, so the same item is matched whatever form
            // its prefab name takes.
            return !string.IsNullOrEmpty(itemId) && IntentionalZeroMinItems.Contains(SpawnEntry.NormalizePrefabName(itemId));
        }

        internal static int GetBaseSlotLimit(string prefabId)
        {
            string normalized = SpawnEntry.NormalizePrefabName(prefabId);
            if (Unlimited.Contains(normalized))
                return int.MaxValue;
            if (Special.Contains(normalized))
                return StandardBaseSlots + SpecialBonusSlots;
            if (Elite.Contains(normalized))
                return StandardBaseSlots + EliteBonusSlots;
            return StandardBaseSlots;
        }

        internal static bool IsUnlimited(Character character, string prefabId)
        {
            // These exemptions bypass the cap only.
            if (character != null && character.IsBoss())
                return true;
            // The role is checked in addition to IsBoss, so creatures the registry marks as boss
            // or boss phase also skip the cap.
            CreatureRole role = CreatureRoleRegistry.Resolve(prefabId, character);
            if (role == CreatureRole.Boss || role == CreatureRole.BossPhase)
                return true;
            return Unlimited.Contains(SpawnEntry.NormalizePrefabName(prefabId));
        }

        internal static int GetEffectiveSlotLimit(Character character, string prefabId)
        {
            LootBudget budget = GetBudget(character, prefabId);
            return budget.Unlimited ? int.MaxValue : budget.TotalSlots;
        }

        internal static LootBudget GetBudget(Character character, string prefabId)
        {
            if (IsUnlimited(character, prefabId))
            {
                return new LootBudget
                {
                    TotalSlots = int.MaxValue,
                    CommonSlots = int.MaxValue,
                    BetterSlots = int.MaxValue,
                    RarePlusCap = int.MaxValue,
                    Unlimited = true,
                };
            }

            string rankedClass = GetClass(prefabId);
            int commonBase;
            int betterBase;
            if (string.Equals(rankedClass, "SPECIAL", StringComparison.Ordinal))
            {
                commonBase = 3;
                betterBase = 2;
            }
            else if (string.Equals(rankedClass, "ELITE", StringComparison.Ordinal))
            {
                commonBase = 2;
                betterBase = 2;
            }
            else
            {
                commonBase = 2;
                betterBase = 1;
            }
            int level = character != null
                ? Mathf.Max(1, character.GetLevel()) : 1;
            // Each level above 1 adds one slot, alternating between better and common and starting
            // with better. For example, a standard creature at level 3 gets common 2+1=3 and
            // better 1+1=2, for 5 in total.
            for (int extraLevel = 0; extraLevel < (level - 1); ++extraLevel)
            {
                if ((extraLevel & 1) == 0) ++betterBase;
                else ++commonBase;
            }

            return new LootBudget
            {
                TotalSlots = commonBase + betterBase,
                CommonSlots = commonBase,
                BetterSlots = betterBase,
                RarePlusCap = betterBase,
                Unlimited = false,
            };
        }

        internal static float GetEffectiveLiteralChance(CharacterDrop.Drop row, Character character)
        {
            if (row == null)
                return 0f;

            float chance = Mathf.Max(0f, row.m_chance);
            if (row.m_levelMultiplier)
            {
                int level = character != null ? Mathf.Max(1, character.GetLevel()) : 1;
                // With the level multiplier, the chance doubles per level before it is clamped.
                // For example, 0.2 at level 3 becomes 0.2*4=0.8, and at level 4 it becomes 1.6,
                // which clamps to 1.
                chance *= Mathf.Pow(2f, level - 1);
            }
            return Mathf.Clamp01(chance);
        }


        internal static float GetTrophySelectionWeight(CharacterDrop.Drop row, Character character)
        {
            if (row == null)
                return 0.0001f;

            // Trophies begin as ordinary vanilla literal-chance entries.
            return Mathf.Max(0.0001f,
                GetEffectiveLiteralChance(row, character));
        }

        internal static bool IsHighStarTrophyGuaranteeEligible(
            Character character, string prefabId)
        {
            // Only creatures at level 3 or above can have a trophy guaranteed, and tamed creatures
            // never can.
            if (character == null || character.GetLevel() < 3)
                return false;
            if (character.IsTamed())
                return false;

            // Procedural minibosses qualify regardless of the boss check.
            if (ProceduralMinibossService.IsMiniboss(character))
                return true;
            // Minibosses are checked before this line, so they stay eligible even when IsBoss is
            // true.
            if (character.IsBoss())
                return false;

            CreatureRole role = CreatureRoleRegistry.Resolve(prefabId, character);
            switch (role)
            {
                case CreatureRole.Boss:
                case CreatureRole.BossPhase:
                case CreatureRole.EliteGuardian:
                case CreatureRole.Scouting:
                case CreatureRole.Support:
                case CreatureRole.Utility:
                case CreatureRole.Unused:
                    return false;
                default:
                    // Ordinary creatures are the eligible baseline.
                    return true;
            }
        }

        internal static bool IsTrophyRow(CharacterDrop.Drop row)
        {
            return row != null && IsTrophyPrefab(row.m_prefab);
        }

        internal static bool IsTrophyPrefab(GameObject prefab)
        {
            if (prefab == null)
                return false;

            string normalized = SpawnEntry.NormalizePrefabName(prefab.name);
            if (!string.IsNullOrEmpty(normalized)
                && normalized.StartsWith("Trophy", StringComparison.OrdinalIgnoreCase))
                return true;

            ItemDrop itemDrop = prefab.GetComponent<ItemDrop>();
            return itemDrop != null
                && itemDrop.m_itemData != null
                && itemDrop.m_itemData.m_shared != null
                && itemDrop.m_itemData.m_shared.m_itemType
                    == ItemDrop.ItemData.ItemType.Trophy;
        }

        internal static void EnforceFinalTrophyLimit(
            List<KeyValuePair<GameObject, int>> generated,
            GameObject guaranteedTrophy)
        {
            // Final guard: level multipliers or duplicate rows must never
            // create a second trophy entity.
            if (generated == null)
                return;

            bool emitted = false;
            for (int i = 0; i < generated.Count; ++i)
            {
                KeyValuePair<GameObject, int> pair = generated[i];
                if (!IsTrophyPrefab(pair.Key))
                    continue;

                // Trophy entries after the first one, and entries with a count of zero or less,
                // are removed. The index steps back so the loop does not skip the next element.
                if (emitted || pair.Value <= 0)
                {
                    generated.RemoveAt(i--);
                    continue;
                }

                emitted = true;
                // The trophy that is kept is forced down to a count of exactly one.
                if (pair.Value != 1)
                    generated[i] = new KeyValuePair<GameObject, int>(pair.Key, 1);
            }

            // A guaranteed trophy is added only when generation produced no trophy at all.
            if (!emitted && guaranteedTrophy != null)
                generated.Add(new KeyValuePair<GameObject, int>(guaranteedTrophy, 1));
        }

        internal static GenerationState Prepare(CharacterDrop source)
        {
            if (source == null || source.m_drops == null || source.m_drops.Count == 0)
                return null;

            Character character = source.m_character != null
                ? source.m_character : source.GetComponent<Character>();
            if (character == null)
                return null;

            // Creatures owned by the horse compatibility layer are left untouched.
            if (OdinHorseCompatibility.OwnsCreature(character.gameObject))
                return null;

            GenerationState state = new GenerationState
            {
                Source = source,
                OriginalDrops = source.m_drops,
            };
            string prefabId = SpawnEntry.NormalizePrefabName(
                Utils.GetPrefabName(character.gameObject));
            LootBudget budget = GetBudget(character, prefabId);
            bool guaranteeTrophy =
                IsHighStarTrophyGuaranteeEligible(character, prefabId);

            List<Candidate> guaranteed = new List<Candidate>();
            List<Candidate> trophies = new List<Candidate>();
            List<Candidate> trophyRolledPool = new List<Candidate>();
            List<Candidate> common = new List<Candidate>();
            List<Candidate> uncommon = new List<Candidate>();
            List<Candidate> rare = new List<Candidate>();
            List<Candidate> veryRare = new List<Candidate>();

            // Single-pass standard selection: every existing row is classified
            // by protection/trophy status or its vanilla literal chance.
            for (int i = 0; i < source.m_drops.Count; ++i)
            {
                CharacterDrop.Drop row = source.m_drops[i];
                if (!IsStructurallyUsable(row))
                    continue;

                float effectiveChance = GetEffectiveLiteralChance(row, character);
                // Rows with an effective chance of zero are dropped from every pool, and that
                // includes trophies and protected rows.
                if (effectiveChance <= 0f)
                    continue;

                bool trophy = IsTrophyRow(row);
                bool protectedRow = trophy || row.m_onePerPlayer
                    || IsProtectedNonTrophyRow(row);
                LootRarity rarity = protectedRow
                    ? LootRarity.Protected
                    : GetRarityFromChance(row.m_chance);
                Candidate candidate = new Candidate
                {
                    Row = row,
                    OriginalIndex = i,
                    EffectiveChance = effectiveChance,
                    Weight = trophy
                        ? Mathf.Max(0.0001f, effectiveChance)
                        : GetSelectionWeightFromRarity(row.m_chance, rarity),
                    Trophy = trophy,
                };

                if (trophy)
                {
                    trophies.Add(candidate);
                    // Eligible creatures roll each trophy here. If none of the rolls succeeds, the
                    // pick further down still falls back to the full trophy list, so one trophy is
                    // always chosen.
                    if (guaranteeTrophy
                        && (effectiveChance >= 1f
                            || UnityEngine.Random.value <= effectiveChance))
                        trophyRolledPool.Add(candidate);
                    continue;
                }

                bool mustManage = budget.Unlimited
                    || rarity != LootRarity.Common;
                // Non-common rows, and every row of an unlimited creature, are rolled here against
                // their effective chance. Common rows on a capped creature skip this roll, because
                // the budget decides which of them are kept.
                if (mustManage && effectiveChance < 1f
                    && UnityEngine.Random.value > effectiveChance)
                    continue;

                if (protectedRow)
                {
                    guaranteed.Add(candidate);
                    continue;
                }

                switch (rarity)
                {
                    case LootRarity.Common:
                        common.Add(candidate);
                        break;
                    case LootRarity.Uncommon:
                        uncommon.Add(candidate);
                        break;
                    case LootRarity.Rare:
                        rare.Add(candidate);
                        break;
                    default:
                        veryRare.Add(candidate);
                        break;
                }
            }

            if (guaranteeTrophy && trophies.Count > 0)
            {
                // Only one trophy survives even when several trophy rows exist. The pick is
                // weighted by effective chance, so with chances 0.1 and 0.3 the second one is
                // chosen three times as often.
                Candidate chosenTrophy = trophyRolledPool.Count > 0
                    ? TakeWeighted(trophyRolledPool)
                    : TakeWeighted(trophies);
                if (chosenTrophy.Row != null)
                {
                    guaranteed.Add(chosenTrophy);
                    state.GuaranteedTrophy = chosenTrophy.Row.m_prefab;
                }
            }
            else
            {
                // Non-eligible creatures keep all trophy rows with their
                // ordinary chances.
                guaranteed.AddRange(trophies);
            }
            List<Candidate> selectedRows = new List<Candidate>();
            selectedRows.AddRange(guaranteed);

            if (budget.Unlimited)
            {
                // Unlimited creatures keep every rolled row.
                selectedRows.AddRange(common);
                selectedRows.AddRange(uncommon);
                selectedRows.AddRange(rare);
                selectedRows.AddRange(veryRare);
            }
            else
            {
                SelectManagedRows(selectedRows, common, uncommon, rare, veryRare, budget);
            }

            // The selection order came from the rarity tiers, so the kept rows are put back into
            // their authored order before they are emitted.
            selectedRows.Sort(delegate(Candidate a, Candidate b)
            {
                return a.OriginalIndex.CompareTo(b.OriginalIndex);
            });

            List<CharacterDrop.Drop> limited =
                new List<CharacterDrop.Drop>(selectedRows.Count);
            // Each kept row is cloned instead of being handed over, so the rows in OriginalDrops
            // are never changed. Trophies keep their own chance only when no trophy is guaranteed;
            // every other row is emitted at chance 1.
            for (int i = 0; i < selectedRows.Count; ++i)
                limited.Add(CloneForGuaranteedVanillaEmission(
                    selectedRows[i].Row,
                    selectedRows[i].Trophy,
                    selectedRows[i].Trophy && !guaranteeTrophy
                        ? selectedRows[i].EffectiveChance : 1f));

            // The original list is swapped out here rather than edited, and Restore puts it back.
            // Prepare and Restore must be called as a pair around a single generation.
            source.m_drops = limited;
            state.Applied = true;
            return state;
        }

        internal static void Restore(GenerationState state)
        {
            // Restore only runs once, and only if Prepare actually swapped the list. A null state
            // from Prepare's early exits is ignored.
            if (state == null || !state.Applied || state.Restored
                || state.Source == null)
                return;

            state.Source.m_drops = state.OriginalDrops;
            state.Restored = true;
        }

        private static void SelectManagedRows(
            List<Candidate> selected,
            List<Candidate> common,
            List<Candidate> uncommon,
            List<Candidate> rare,
            List<Candidate> veryRare,
            LootBudget budget)
        {
            int commonRemaining = budget.CommonSlots;
            int betterRemaining = budget.BetterSlots;
            int rareCap = budget.RarePlusCap;

            // The common slots are filled first, so the later fallback loops can only take common
            // rows that were not picked here.
            while (commonRemaining > 0 && common.Count > 0)
            {
                selected.Add(TakeWeighted(common));
                --commonRemaining;
            }

            // The better slots take very rare rows first, then rare ones, up to RarePlusCap. If
            // both pools are empty, TakeWeighted returns a default Candidate with a null Row, and
            // that ends the loop.
            while (betterRemaining > 0 && rareCap > 0)
            {
                Candidate chosen = default(Candidate);
                if (veryRare.Count > 0)
                    chosen = TakeWeighted(veryRare);
                else if (rare.Count > 0)
                    chosen = TakeWeighted(rare);
                if (chosen.Row == null)
                    break;

                selected.Add(chosen);
                --betterRemaining;
                --rareCap;
            }

            // Better slots left over are filled from uncommon rows and then from common ones.
            // Afterwards, common slots that are still empty take the uncommon rows that remain.
            while (betterRemaining > 0 && uncommon.Count > 0)
            {
                selected.Add(TakeWeighted(uncommon));
                --betterRemaining;
            }

            while (betterRemaining > 0 && common.Count > 0)
            {
                selected.Add(TakeWeighted(common));
                --betterRemaining;
            }

            while (commonRemaining > 0 && uncommon.Count > 0)
            {
                selected.Add(TakeWeighted(uncommon));
                --commonRemaining;
            }
        }

        private static Candidate TakeWeighted(List<Candidate> pool)
        {
            if (pool == null || pool.Count == 0)
                return default(Candidate);

            if (pool.Count == 1)
            {
                Candidate only = pool[0];
                pool.RemoveAt(0);
                return only;
            }

            // Every weight is floored at 0.0001, so a row with zero or negative weight can still
            // be picked.
            float total = 0f;
            for (int i = 0; i < pool.Count; ++i)
                total += Mathf.Max(0.0001f, pool[i].Weight);

            float roll = UnityEngine.Random.value * total;
            for (int i = 0; i < pool.Count; ++i)
            {
                roll -= Mathf.Max(0.0001f, pool[i].Weight);
                if (roll <= 0f)
                {
                    Candidate chosen = pool[i];
                    pool.RemoveAt(i);
                    return chosen;
                }
            }

            // If float rounding leaves the roll just above zero after the loop, the last element
            // is taken.
            Candidate last = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
            return last;
        }

        private static bool IsStructurallyUsable(CharacterDrop.Drop row)
        {
            // A row needs a prefab and a non-negative maximum that is not below its minimum;
            // anything else is skipped.
            return row != null
                && row.m_prefab != null
                && row.m_amountMax >= row.m_amountMin
                && row.m_amountMax >= 0;
        }

        internal static LootRarity GetRarity(CharacterDrop.Drop row)
        {
            if (row == null)
                return LootRarity.Common;
            if (IsProtectedRow(row))
                return LootRarity.Protected;
            return GetRarityFromChance(row.m_chance);
        }

        private static LootRarity GetRarityFromChance(float authoredChance)
        {
            float chance = Mathf.Clamp01(authoredChance);
            if (chance >= CommonThreshold)
                return LootRarity.Common;
            if (chance >= UncommonThreshold)
                return LootRarity.Uncommon;
            if (chance >= RareThreshold)
                return LootRarity.Rare;
            return LootRarity.VeryRare;
        }

        internal static float GetSelectionWeight(CharacterDrop.Drop row)
        {
            if (row == null)
                return 0.5f;
            return GetSelectionWeightFromRarity(row.m_chance, GetRarity(row));
        }

        private static float GetSelectionWeightFromRarity(
            float authoredChance, LootRarity rarity)
        {
            if (rarity == LootRarity.Protected)
                return 1f;

            float chance = Mathf.Clamp01(authoredChance);
            float lowerBound;
            float upperBound;
            switch (rarity)
            {
                case LootRarity.Common:
                    lowerBound = CommonThreshold;
                    upperBound = 1f;
                    break;
                case LootRarity.Uncommon:
                    lowerBound = UncommonThreshold;
                    upperBound = CommonThreshold;
                    break;
                case LootRarity.Rare:
                    lowerBound = RareThreshold;
                    upperBound = UncommonThreshold;
                    break;
                default:
                    lowerBound = 0f;
                    upperBound = RareThreshold;
                    break;
            }

            // The weight rises linearly inside the tier. For example, an uncommon row at 0.425
            // sits halfway between 0.25 and 0.60 and gets a weight of 0.75. Protected rows always
            // get a weight of 1.
            float within = upperBound > lowerBound
                ? Mathf.Clamp01((chance - lowerBound) / (upperBound - lowerBound)) : 1f;
            // Stay within 0.5..1.0 even for Very Rare.
            return 0.5f + (0.5f * within);
        }

        internal static bool IsProtectedRow(CharacterDrop.Drop row)
        {
            if (row == null || row.m_prefab == null)
                return false;

            // One-per-player rows and trophy rows are singular/signature,
            // not loot variety.
            if (row.m_onePerPlayer || IsTrophyRow(row))
                return true;
            return IsProtectedNonTrophyRow(row);
        }

        private static bool IsProtectedNonTrophyRow(CharacterDrop.Drop row)
        {
            string normalized = SpawnEntry.NormalizePrefabName(row.m_prefab.name);
            if (string.IsNullOrEmpty(normalized))
                return false;

            if (normalized.StartsWith("Upgrader", StringComparison.OrdinalIgnoreCase)
                && (normalized.EndsWith("Armor", StringComparison.OrdinalIgnoreCase)
                    || normalized.EndsWith("Weapon", StringComparison.OrdinalIgnoreCase)))
                return true;

            // Keep the guaranteed behavior for a small explicit list of
            // unique identifiers.
            return ProtectedExactItems.Contains(normalized);
        }

        internal static string GetProtectionReason(CharacterDrop.Drop row)
        {
            if (row == null || row.m_prefab == null)
                return string.Empty;
            if (row.m_onePerPlayer)
                return "ONE_PER_PLAYER";

            string normalized = SpawnEntry.NormalizePrefabName(row.m_prefab.name);
            if (IsTrophyRow(row))
                return "TROPHY";
            // This must stay in step with IsProtectedNonTrophyRow so that the reason always agrees
            // with the protection check.
            if (normalized.StartsWith("Upgrader", StringComparison.OrdinalIgnoreCase)
                && (normalized.EndsWith("Armor", StringComparison.OrdinalIgnoreCase)
                    || normalized.EndsWith("Weapon", StringComparison.OrdinalIgnoreCase)))
                return "UPGRADER_IDOL";
            if (ProtectedExactItems.Contains(normalized))
                return "EXPLICIT_SIGNATURE";
            return string.Empty;
        }

        private static CharacterDrop.Drop CloneForGuaranteedVanillaEmission(
            CharacterDrop.Drop source, bool isTrophy, float emissionChance)
        {
            return new CharacterDrop.Drop
            {
                m_prefab = source.m_prefab,
                m_amountMin = isTrophy ? 1 : source.m_amountMin,
                m_amountMax = isTrophy ? 1 : source.m_amountMax,
                // Selected rows are emitted with certainty; trophies use the
                // emission chance passed in.
                m_chance = isTrophy ? emissionChance : 1f,
                m_levelMultiplier = !isTrophy && source.m_levelMultiplier,
                m_onePerPlayer = !isTrophy && source.m_onePerPlayer,
                m_dontScale = isTrophy || source.m_dontScale,
            };
        }

        internal static string GetClass(string prefabId)
        {
            string normalized = SpawnEntry.NormalizePrefabName(prefabId);
            if (Unlimited.Contains(normalized))
                return "UNLIMITED";
            if (Special.Contains(normalized))
                return "SPECIAL";
            if (Elite.Contains(normalized))
                return "ELITE";
            return "STANDARD";
        }
    }
}
