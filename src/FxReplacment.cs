using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
  public sealed class FxReplacment
  {
    private IReadOnlyDictionary<string, GameObject> prefabsByName;
    private readonly HashSet<string> preservedOwnedBal = new HashSet<string>(StringComparer.Ordinal);
    private readonly HashSet<string> preservedLocalNonNetwork = new HashSet<string>(StringComparer.Ordinal);
    private readonly HashSet<string> unresolvedNetworked = new HashSet<string>(StringComparer.Ordinal);
    /// <summary>
    /// Fallback mapping from a source effect name to the add-on's replacement when no prefab has
    /// the exact source name.
    /// </summary>
    private static readonly Dictionary<string, string> ExplicitNetworkAliases = new Dictionary<string, string>(StringComparer.Ordinal)
    {
      { "sfx_neckBruteSpit", "sfx_neckBruteSpit_bal" }
    };

    /// <summary>
    /// The three counters describe the references left as they were since the last SetInstance;
    /// each name is counted once.
    /// </summary>
    public int PreservedOwnedBalCount { get { return preservedOwnedBal.Count; } }
    public int PreservedLocalNonNetworkCount { get { return preservedLocalNonNetwork.Count; } }
    public int UnresolvedNetworkedCount { get { return unresolvedNetworked.Count; } }

    public string[] GetOwnedBalReferences()
    {
      return Snapshot(preservedOwnedBal);
    }

    public string[] GetLocalNonNetworkReferences()
    {
      return Snapshot(preservedLocalNonNetwork);
    }

    public string[] GetUnresolvedNetworkedReferences()
    {
      return Snapshot(unresolvedNetworked);
    }

    /// <summary>
    /// Returns an ordinal-sorted copy so callers get a stable order and cannot change the internal
    /// set.
    /// </summary>
    private static string[] Snapshot(HashSet<string> source)
    {
      string[] names = new string[source.Count];
      source.CopyTo(names);
      Array.Sort(names, StringComparer.Ordinal);
      return names;
    }

    public string DescribeUnresolvedNetworked(int maxNames)
    {
      if (unresolvedNetworked.Count == 0) return string.Empty;
      List<string> names = new List<string>(unresolvedNetworked);
      names.Sort(StringComparer.Ordinal);
      // At least one name is always shown even if maxNames is zero or negative. With 5 names and
      // maxNames 3 the result lists 3 and ends with " (and 2 more)".
      int count = Math.Min(Math.Max(1, maxNames), names.Count);
      string result = string.Join(", ", names.GetRange(0, count).ToArray());
      if (names.Count > count) result += " (and " + (names.Count - count).ToString() + " more)";
      return result;
    }

    /// <summary>
    /// Swapping the lookup also clears the preserved and unresolved sets, so the counters only
    /// reflect replacements done with the current lookup.
    /// </summary>
    public void SetInstance(IReadOnlyDictionary<string, GameObject> lookup)
    {
      prefabsByName = lookup;
      preservedOwnedBal.Clear();
      preservedLocalNonNetwork.Clear();
      unresolvedNetworked.Clear();
    }

    public void setInstance(List<GameObject> gameObjects)
    {
      Dictionary<string, GameObject> lookup = new Dictionary<string, GameObject>(StringComparer.Ordinal);
      if (gameObjects != null)
      {
        for (int i = 0; i < gameObjects.Count; i++)
        {
          GameObject gameObject = gameObjects[i];
          // The first object with a given name wins; later duplicates and unnamed objects are
          // ignored.
          if (gameObject == null || string.IsNullOrEmpty(gameObject.name) || lookup.ContainsKey(gameObject.name)) continue;
          lookup.Add(gameObject.name, gameObject);
        }
      }
      SetInstance(lookup);
    }

    public void ReplaceOnObject(GameObject gameObject)
    {
      if ((UnityEngine.Object) gameObject == (UnityEngine.Object) null) return;
      SpawnArea component1 = gameObject.GetComponent<SpawnArea>();
      if ((UnityEngine.Object) component1 != (UnityEngine.Object) null)
        ReplaceEffectList(component1.m_spawnEffects);
      Destructible component2 = gameObject.GetComponent<Destructible>();
      if ((UnityEngine.Object) component2 != (UnityEngine.Object) null)
      {
        ReplaceEffectList(component2.m_hitEffect);
        ReplaceEffectList(component2.m_destroyedEffect);
      }
      Projectile component3 = gameObject.GetComponent<Projectile>();
      if (!((UnityEngine.Object) component3 != (UnityEngine.Object) null))
        return;
      ReplaceEffectList(component3.m_hitEffects);
      ReplaceEffectList(component3.m_hitWaterEffects);
      ReplaceEffectList(component3.m_spawnOnHitEffects);
    }

    public void ReplaceOnVegetation(GameObject gameObject)
    {
      if ((UnityEngine.Object) gameObject == (UnityEngine.Object) null) return;
      Pickable component1 = gameObject.GetComponent<Pickable>();
      if ((UnityEngine.Object) component1 != (UnityEngine.Object) null)
        ReplaceEffectList(component1.m_pickEffector);
      Destructible component2 = gameObject.GetComponent<Destructible>();
      if ((UnityEngine.Object) component2 != (UnityEngine.Object) null)
      {
        ReplaceEffectList(component2.m_hitEffect);
        ReplaceEffectList(component2.m_destroyedEffect);
      }
      MineRock5 component3 = gameObject.GetComponent<MineRock5>();
      if ((UnityEngine.Object) component3 != (UnityEngine.Object) null)
      {
        ReplaceEffectList(component3.m_hitEffect);
        ReplaceEffectList(component3.m_destroyedEffect);
      }
      MineRock component4 = gameObject.GetComponent<MineRock>();
      if (!((UnityEngine.Object) component4 != (UnityEngine.Object) null))
        return;
      ReplaceEffectList(component4.m_hitEffect);
      ReplaceEffectList(component4.m_destroyedEffect);
    }

    public void ReplaceOnMonster(GameObject gameObject)
    {
      if ((UnityEngine.Object) gameObject == (UnityEngine.Object) null) return;
      Humanoid component1 = gameObject.GetComponent<Humanoid>();
      if ((UnityEngine.Object) component1 != (UnityEngine.Object) null)
      {
        this.ReplaceEffectList(component1.m_dropEffects);
        this.ReplaceEffectList(component1.m_backstabHitEffects);
        this.ReplaceEffectList(component1.m_consumeItemEffects);
        this.ReplaceEffectList(component1.m_critHitEffects);
        this.ReplaceEffectList(component1.m_deathEffects);
        this.ReplaceEffectList(component1.m_hitEffects);
        this.ReplaceEffectList(component1.m_jumpEffects);
        this.ReplaceEffectList(component1.m_perfectBlockEffect);
        this.ReplaceEffectList(component1.m_pickupEffects);
        this.ReplaceEffectList(component1.m_slideEffects);
        this.ReplaceEffectList(component1.m_tarEffects);
        this.ReplaceEffectList(component1.m_waterEffects);
      }
      FootStep component2 = gameObject.GetComponent<FootStep>();
      // Footstep effects keep their prefabs in plain arrays, not EffectLists, so they are replaced
      // slot by slot through ReplacePrefabArray.
      if ((UnityEngine.Object) component2 == (UnityEngine.Object) null || component2.m_effects == null)
        return;
      for (int i = 0; i < component2.m_effects.Count; ++i)
      {
        FootStep.StepEffect effect = component2.m_effects[i];
        if (effect != null && effect.m_effectPrefabs != null)
          this.ReplacePrefabArray(effect.m_effectPrefabs);
      }
    }

    public void ReplaceOnItem(GameObject gameObject)
    {
      if ((UnityEngine.Object) gameObject == (UnityEngine.Object) null) return;
      ItemDrop component = gameObject.GetComponent<ItemDrop>();
      if ((UnityEngine.Object) component == (UnityEngine.Object) null || component.m_itemData == null || component.m_itemData.m_shared == null)
        return;
      ItemDrop.ItemData.SharedData shared = component.m_itemData.m_shared;
      this.ReplaceEffectList(shared.m_hitEffect);
      this.ReplaceEffectList(shared.m_hitTerrainEffect);
      this.ReplaceEffectList(shared.m_holdStartEffect);
      this.ReplaceEffectList(shared.m_trailStartEffect);
      this.ReplaceEffectList(shared.m_blockEffect);
    }

    public void ReplaceFxOnPiece(GameObject gameObject)
    {
      if ((UnityEngine.Object) gameObject == (UnityEngine.Object) null) return;
      Piece component1 = gameObject.GetComponent<Piece>();
      if ((UnityEngine.Object) component1 != (UnityEngine.Object) null)
        this.ReplaceEffectList(component1.m_placeEffect);
      WearNTear component2 = gameObject.GetComponent<WearNTear>();
      if (!((UnityEngine.Object) component2 != (UnityEngine.Object) null))
        return;
      this.ReplaceEffectList(component2.m_hitEffect);
    }

    /// <summary>
    /// Null lists are skipped; the replacement happens in place on the list's effect entries.
    /// </summary>
    private void ReplaceEffectList(
      EffectList effectList)
    {
      if (effectList == null)
        return;
      this.ReplaceEffects(effectList.m_effectPrefabs);
    }

    private void ReplaceEffects(
      EffectList.EffectData[] effects)
    {
      // With no lookup set, nothing is replaced and nothing is recorded.
      if (effects == null || effects.Length == 0 || this.prefabsByName == null)
        return;
      for (int index = 0; index < effects.Length; ++index)
      {
        EffectList.EffectData effect = effects[index];
        if (effect != null && !((UnityEngine.Object) effect.m_prefab == (UnityEngine.Object) null))
        {
          GameObject replacement;
          if (this.TryResolveReplacement(effect.m_prefab, out replacement))
            effect.m_prefab = replacement;
        }
      }
    }

    private void ReplacePrefabArray(
      GameObject[] prefabs)
    {
      if (prefabs == null || this.prefabsByName == null)
        return;
      for (int index = 0; index < prefabs.Length; ++index)
      {
        GameObject source = prefabs[index];
        if (!((UnityEngine.Object) source == (UnityEngine.Object) null))
        {
          GameObject replacement;
          if (this.TryResolveReplacement(source, out replacement))
            prefabs[index] = replacement;
        }
      }
    }

    /// <summary>
    /// Order of checks: exact name match, then explicit alias, then classification of what was left
    /// unchanged. Only the first two can yield a replacement.
    /// </summary>
    private bool TryResolveReplacement(GameObject source, out GameObject replacement)
    {
      replacement = null;
      if (source == null || string.IsNullOrEmpty(source.name)) return false;
      string sourceName = source.name;
      if (prefabsByName != null && prefabsByName.TryGetValue(sourceName, out replacement) && replacement != null)
      {
        // A lookup hit that is the source itself counts as no replacement, and it is not recorded
        // in any of the sets.
        if (replacement != source) return true;
        replacement = null;
        return false;
      }
      string aliasTarget;
      if (prefabsByName != null
        && ExplicitNetworkAliases.TryGetValue(sourceName, out aliasTarget)
        && !string.IsNullOrEmpty(aliasTarget)
        && prefabsByName.TryGetValue(aliasTarget, out replacement)
        && replacement != null)
      {
        return true;
      }
      // Names ending in "_bal" in any case are treated as already owned by the add-on and left in
      // place.
      if (sourceName.EndsWith("_bal", StringComparison.OrdinalIgnoreCase))
      {
        preservedOwnedBal.Add(sourceName);
        replacement = null;
        return false;
      }
      // Effects without a ZNetView are local-only, so keeping the original does not affect
      // networked state.
      if (source.GetComponent<ZNetView>() == null)
      {
        preservedLocalNonNetwork.Add(sourceName);
        replacement = null;
        return false;
      }

      // What remains is a networked effect that has neither a replacement nor an alias.
      unresolvedNetworked.Add(sourceName);
      replacement = null;
      return false;
    }
  }
}
