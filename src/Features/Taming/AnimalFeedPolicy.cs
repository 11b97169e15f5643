/*
 * Decides whether a tameable animal will eat a given item, and whether it has any diet it can be
 * fed from. Both methods check sources in the same order: the MonsterAI consume list, then seal
 * rules, then the "Deer" and "Hare" prefab names, and last an AnimalAiGroundDiet component. The
 * first source that applies settles the answer.
 */
using System;

namespace SolriTia.Features.Taming
{
    internal static class AnimalFeedPolicy
    {
        internal static bool CanEat(Tameable tameable, ItemDrop.ItemData item)
        {
            if (tameable == null || item == null || item.m_shared == null) return false;
            MonsterAI ai = tameable.GetComponent<MonsterAI>();
            if (ai != null && ai.m_consumeItems != null)
            {
                for (int i = 0; i < ai.m_consumeItems.Count; i++)
                {
                    ItemDrop food = ai.m_consumeItems[i];
                    // Foods match by shared item name with ordinal comparison, so names must be
                    // identical in case and spelling.
                    if (food != null && food.m_itemData != null && food.m_itemData.m_shared != null && string.Equals(food.m_itemData.m_shared.m_name, item.m_shared.m_name, StringComparison.Ordinal)) return true;
                }
            }
            // A seal that has no matching consume-list entry is answered by the seal rules alone,
            // and the later checks are skipped.
            if (SealTamingService.IsSeal(tameable.gameObject)) return SealTamingService.CanSealEat(item);
            string prefab = Utils.GetPrefabName(tameable.gameObject);
            if (string.Equals(prefab, "Deer", StringComparison.Ordinal)) return DeerFoodPolicy.CanEat(item);
            if (string.Equals(prefab, "Hare", StringComparison.Ordinal)) return HareFoodPolicy.CanEat(item);
            AnimalAiGroundDiet ground = tameable.GetComponent<AnimalAiGroundDiet>();
            // With no seal or deer/hare prefab, the animal eats only if a ground-diet component
            // exists and accepts the item.
            return ground != null && ground.CanEat(item);
        }

        internal static bool HasSupportedDiet(Tameable tameable)
        {
            if (tameable == null) return false;
            MonsterAI ai = tameable.GetComponent<MonsterAI>();
            if (ai != null && ai.m_consumeItems != null && ai.m_consumeItems.Count > 0) return true;
            if (SealTamingService.IsSeal(tameable.gameObject)) return true;
            string prefab = Utils.GetPrefabName(tameable.gameObject);
            if (string.Equals(prefab, "Deer", StringComparison.Ordinal) || string.Equals(prefab, "Hare", StringComparison.Ordinal)) return true;
            AnimalAiGroundDiet ground = tameable.GetComponent<AnimalAiGroundDiet>();
            // A ground-diet component alone is not enough; it must also report that it has food.
            return ground != null && ground.HasFood;
        }
    }
}
