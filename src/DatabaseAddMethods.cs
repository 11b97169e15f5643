/*
 * Registers item prefabs, recipes and status effects into the live ObjectDB; each public entry
 * point returns early when its list is null or Launch.IsObjectDBValid() is false. Items go through
 * AddItem, which refuses a prefab if RuntimePrefabRegistry holds a different object under its
 * name, or if its BrivovelHashCompat.StableHash key already maps to another prefab, so m_items,
 * m_itemByHash and m_itemByData keep pointing at the same object. Recipes are deduplicated by
 * ordinal name and status effects by their name hash. In every conflict the entry already present
 * is kept and the new one is skipped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
  public sealed class DatabaseAddMethods
  {
    public void AddItems(List<GameObject> items)
    {
      if (items == null || !Launch.IsObjectDBValid())
        return;
      ObjectDB instance = ObjectDB.instance;
      // Snapshot of the prefabs already in m_items, shared by every AddItem call in this batch, so
      // a prefab passed twice or already present is appended to m_items only once.
      HashSet<GameObject> existing = new HashSet<GameObject>(instance.m_items);
      for (int index = 0; index < items.Count; ++index)
        AddItem(instance, existing, items[index]);
    }

    public void AddRecipes(List<Recipe> recipes)
    {
      if (recipes == null || !Launch.IsObjectDBValid())
        return;
      // Names of recipes already in ObjectDB; null or unnamed recipes are left out, so they never
      // block an incoming recipe.
      HashSet<string> recipeNames = new HashSet<string>(System.StringComparer.Ordinal);
      for (int index = 0; index < ObjectDB.instance.m_recipes.Count; ++index)
      {
        Recipe recipe = ObjectDB.instance.m_recipes[index];
        if (recipe != null && !string.IsNullOrEmpty(recipe.name))
          recipeNames.Add(recipe.name);
      }
      for (int index = 0; index < recipes.Count; ++index)
      {
        Recipe recipe = recipes[index];
        // HashSet.Add returns false for a name already seen, so the first recipe with a given name
        // wins, whether it was already in ObjectDB or came earlier in this list; recipes without
        // m_item or a name are dropped with no log.
        if (recipe != null && recipe.m_item != null && !string.IsNullOrEmpty(recipe.name) && recipeNames.Add(recipe.name))
          ObjectDB.instance.m_recipes.Add(recipe);
      }
    }

    public void AddStatuseffects(List<StatusEffect> statusEffects)
    {
      if (statusEffects == null || !Launch.IsObjectDBValid())
        return;
      for (int index = 0; index < statusEffects.Count; ++index)
        DatabaseAddMethods.AddStatus(statusEffects[index]);
    }

    private static void AddStatus(StatusEffect status)
    {
      if (!Launch.IsObjectDBValid() || status == null || ObjectDB.instance.m_StatusEffects == null || string.IsNullOrEmpty(status.name))
        return;
      ObjectDB instance = ObjectDB.instance;

      // The hash of the name is written back onto the status so that GetStatusEffect and later
      // lookups by m_nameHash agree with the name it is registered under.
      int nameHash = BrivovelHashCompat.StableHash(status.name);
      if (status.m_nameHash != nameHash)
        status.m_nameHash = nameHash;
      StatusEffect existingStatus = instance.GetStatusEffect(nameHash);
      // Three outcomes: the same instance already registered does nothing; a different instance
      // with a different name means two names share a hash; a different instance with the same
      // name is a duplicate ID. Both conflicts keep the existing entry.
      if (existingStatus != null)
      {
        if (existingStatus != status && !string.Equals(existingStatus.name, status.name, System.StringComparison.Ordinal))
        {
          Launch.LogWarning("ObjectDB StatusEffect hash collision for '" + status.name + "' with existing status '" + existingStatus.name + "'; skipped.");
        }
        else if (existingStatus != status)
        {
          Launch.LogWarning("ObjectDB StatusEffect ID '" + status.name + "' is already owned by another instance; skipped without replacement.");
        }
      }
      else
      {
        instance.m_StatusEffects.Add(status);
        Launch.LogDiagnostic("Registered custom monster StatusEffect in ObjectDB: " + status.name + ".");
      }
    }

    private static void AddItem(
      ObjectDB db,
      HashSet<GameObject> existing,
      GameObject newPrefab)
    {
      if (db == null || existing == null || newPrefab == null)
        return;
      ItemDrop itemDrop = newPrefab.GetComponent<ItemDrop>();
      if (itemDrop == null || itemDrop.m_itemData == null || itemDrop.m_itemData.m_shared == null)
      {
        Debug.LogError(Launch.projectName + ": " + newPrefab.name + " - invalid ItemDrop/ItemData");
      }
      else
      {
        // A different object found by RuntimePrefabRegistry.FindExact under the same name blocks
        // registration entirely, so no ObjectDB table is touched for this prefab.
        GameObject existingPrefab = RuntimePrefabRegistry.FindExact(newPrefab.name);
        if (existingPrefab != null && existingPrefab != newPrefab)
        {
          Debug.LogWarning(Launch.projectName + ": ObjectDB registration skipped for '" + newPrefab.name + "' because ZNetScene ownership belongs to another prefab instance. Keeping network/object database ownership unsplit.");
        }
        else
        {
          int key = BrivovelHashCompat.StableHash(newPrefab.name);
          GameObject registeredPrefab;
          if (db.m_itemByHash != null && db.m_itemByHash.TryGetValue(key, out registeredPrefab) && registeredPrefab != null && registeredPrefab != newPrefab)
          {
            // Equal names mean the same prefab name was registered twice; different names mean two
            // names produce the same StableHash key.
            string rejectionReason = string.Equals(registeredPrefab.name, newPrefab.name, System.StringComparison.Ordinal) ? "duplicate exact prefab name" : "stable-hash collision";
            Debug.LogWarning(Launch.projectName + ": ObjectDB " + rejectionReason + " rejected for '" + newPrefab.name + "'; keeping existing prefab '" + registeredPrefab.name + "' so ObjectDB ownership stays aligned with ZNetScene.");
          }
          else
          {
            // The dictionaries are written even when the prefab was already in m_items, so a
            // missing or stale hash entry is re-pointed and m_itemByData is keyed by this prefab's
            // shared data.
            if (existing.Add(newPrefab))
              db.m_items.Add(newPrefab);
            if (db.m_itemByHash != null)
              db.m_itemByHash[key] = newPrefab;
            if (db.m_itemByData != null)
              db.m_itemByData[itemDrop.m_itemData.m_shared] = newPrefab;
          }
        }
      }
    }
  }
}
