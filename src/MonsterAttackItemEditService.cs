/*
 * Overwrites the slash, blunt and pierce damage of matching attack prefabs in a list of game
 * objects. Apply picks the values by object name, and EditDamage writes them into the ItemDrop's
 * shared item data. Null, unnamed or unmatched entries pass through untouched.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia {

// ========== SolriTia/API/Items/MonsterAttackItemEditService.cs ==========
    public sealed class MonsterAttackItemEditService {
        public void Apply(List<GameObject> items) {
            if (items == null) return;
            int index = 0;
            while (index < items.Count) {
                GameObject item = items[index];
                // Skipped entries must still advance the index, or the loop would never end.
                if (item == null || string.IsNullOrEmpty(item.name)) {
                    index++;
                    continue;
                }
                switch (item.name) {
                case "bjorn_bite":
                    EditDamage(item, 0f, 0f, 66f);
                    break;
                case "bjorn_claws":
                    EditDamage(item, 27f, 0f, 0f);
                    break;
                case "bjorn_swipe_l":
                // The three swipe variants share one damage set.
                case "bjorn_swipe_r":
                case "bjorn_swipe_combo":
                    EditDamage(item, 21f, 0f, 0f);
                    break;
                case "bjorn_slam":
                    EditDamage(item, 0f, 29f, 0f);
                    break;
                }
                index++;
            }
        }

        private static void EditDamage(GameObject prefab, float slash, float blunt, float pierce) {
            ItemDrop itemDrop = prefab != null ? prefab.GetComponent<ItemDrop>() : null;
            // A missing component or missing item data only logs a warning and leaves the prefab
            // unchanged.
            if (itemDrop == null || itemDrop.m_itemData == null || itemDrop.m_itemData.m_shared == null) {
                Launch.LogWarning("Monster attack ItemDrop missing or invalid: " + (prefab != null ? prefab.name : "<null>"));
                return;
            }
            // All three types are written, so unlisted types become zero: bjorn_bite ends with
            // slash 0, blunt 0, pierce 66.
            itemDrop.m_itemData.m_shared.m_damages.m_slash = slash;
            itemDrop.m_itemData.m_shared.m_damages.m_blunt = blunt;
            itemDrop.m_itemData.m_shared.m_damages.m_pierce = pierce;
        }
    }
}
