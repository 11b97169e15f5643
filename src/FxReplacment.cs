/*
 * Swaps effect prefabs referenced by game objects for same-named prefabs from a lookup, and
 * records every reference it could not replace. SetInstance or setInstance must run first: until a
 * lookup is set, every Replace* call leaves the arrays untouched. Each Replace* entry point
 * gathers the effect fields of certain component types (spawn areas, destructibles, projectiles,
 * pickables, rocks, humanoids, footsteps, item shared data, pieces) and passes them to
 * TryResolveReplacement, which rewrites array slots in place. Unreplaced names go into three sets,
 * cleared on each SetInstance, which the count properties, snapshots and
 * DescribeUnresolvedNetworked report.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
  public sealed class FxReplacment
  {
    /// <summary>
    /// Name-to-prefab lookup; null until SetInstance, and while null ReplaceEffects and
    /// ReplacePrefabArray return without changing anything.
    /// </summary>
    private IReadOnlyDictionary<string, GameObject> prefabsByName;
    /// <summary>
    /// Unmatched source names ending in _bal, compared case-insensitively.
    /// </summary>
    private readonly HashSet<string> preservedOwnedBal = new HashSet<string>(StringComparer.Ordinal);
    /// <summary>
    /// Unmatched names of prefabs that have no ZNetView.
    /// </summary>
    private readonly HashSet<string> preservedLocalNonNetwork = new HashSet<string>(StringComparer.Ordinal);
    /// <summary>
    /// Unmatched names of prefabs that have a ZNetView and do not end in _bal.
    /// </summary>
    private readonly HashSet<string> unresolvedNetworked = new HashSet<string>(StringComparer.Ordinal);
    /// <summary>
    /// Maps a source name to a lookup name; tried only after a direct lookup by the source's own
    /// name fails.
    /// </summary>
    private static readonly Dictionary<string, string> ExplicitNetworkAliases = new Dictionary<string, string>(StringComparer.Ordinal)
    {
      { "sfx_neckBruteSpit", "sfx_neckBruteSpit_bal" }
    };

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
    /// Copies the set into a new array and sorts it ordinally, so callers get a stable order and
    /// cannot modify the set.
    /// </summary>
    private static string[] Snapshot(HashSet<string> source)
    {
      string[] names = new string[source.Count];
      source.CopyTo(names);
      Array.Sort(names, StringComparer.Ordinal);
      return names;
    }

    /// <summary>
    /// Returns an empty string when nothing is unresolved, and a maxNames below 1 is raised to 1.
    /// Example: five sorted names with maxNames 2 gives count 2 and the text "n1, n2 (and 3 more)".
    /// </summary>
    public string DescribeUnresolvedNetworked(int maxNames)
    {
      if (unresolvedNetworked.Count == 0) return string.Empty;
      List<string> names = new List<string>(unresolvedNetworked);
      names.Sort(StringComparer.Ordinal);
      int count = Math.Min(Math.Max(1, maxNames), names.Count);
      string result = string.Join(", ", names.GetRange(0, count).ToArray());
      if (names.Count > count) result += " (and " + (names.Count - count).ToString() + " more)";
      return result;
    }

    /// <summary>
    /// Replacing the lookup also empties all three report sets, so afterwards they only describe
    /// references met since this call.
    /// </summary>
    public void SetInstance(IReadOnlyDictionary<string, GameObject> lookup)
    {
      prefabsByName = lookup;
      preservedOwnedBal.Clear();
      preservedLocalNonNetwork.Clear();
      unresolvedNetworked.Clear();
    }

    /// <summary>
    /// Builds an ordinal lookup from the list, skipping null and unnamed objects; when two share a
    /// name, the first in list order is kept. A null list yields an empty, non-null lookup, which
    /// still enables resolution, so every reference then lands in one of the report sets.
    /// </summary>
    public void setInstance(List<GameObject> gameObjects)
    {
      Dictionary<string, GameObject> lookup = new Dictionary<string, GameObject>(StringComparer.Ordinal);
      if (gameObjects != null)
      {
        for (int i = 0; i < gameObjects.Count; i++)
        {
          GameObject gameObject = gameObjects[i];
          if (gameObject == null || string.IsNullOrEmpty(gameObject.name) || lookup.ContainsKey(gameObject.name)) continue;
          lookup.Add(gameObject.name, gameObject);
        }
      }
      SetInstance(lookup);
    }

    public void ReplaceOnObject(GameObject gameObject)
    {
      if (gameObject == null) return;
      SpawnArea spawnArea = gameObject.GetComponent<SpawnArea>();
      if (spawnArea != null)
        ReplaceEffectList(spawnArea.m_spawnEffects);
      Destructible destructible = gameObject.GetComponent<Destructible>();
      if (destructible != null)
      {
        ReplaceEffectList(destructible.m_hitEffect);
        ReplaceEffectList(destructible.m_destroyedEffect);
      }
      Projectile projectile = gameObject.GetComponent<Projectile>();
      if (projectile == null)
        return;
      ReplaceEffectList(projectile.m_hitEffects);
      ReplaceEffectList(projectile.m_hitWaterEffects);
      ReplaceEffectList(projectile.m_spawnOnHitEffects);
    }

    public void ReplaceOnVegetation(GameObject gameObject)
    {
      if (gameObject == null) return;
      Pickable pickable = gameObject.GetComponent<Pickable>();
      if (pickable != null)
        ReplaceEffectList(pickable.m_pickEffector);
      Destructible destructible = gameObject.GetComponent<Destructible>();
      if (destructible != null)
      {
        ReplaceEffectList(destructible.m_hitEffect);
        ReplaceEffectList(destructible.m_destroyedEffect);
      }
      MineRock5 mineRock5 = gameObject.GetComponent<MineRock5>();
      if (mineRock5 != null)
      {
        ReplaceEffectList(mineRock5.m_hitEffect);
        ReplaceEffectList(mineRock5.m_destroyedEffect);
      }
      MineRock mineRock = gameObject.GetComponent<MineRock>();
      if (mineRock == null)
        return;
      ReplaceEffectList(mineRock.m_hitEffect);
      ReplaceEffectList(mineRock.m_destroyedEffect);
    }

    public void ReplaceOnMonster(GameObject gameObject)
    {
      if (gameObject == null) return;
      Humanoid humanoid = gameObject.GetComponent<Humanoid>();
      if (humanoid != null)
      {
        this.ReplaceEffectList(humanoid.m_dropEffects);
        this.ReplaceEffectList(humanoid.m_backstabHitEffects);
        this.ReplaceEffectList(humanoid.m_consumeItemEffects);
        this.ReplaceEffectList(humanoid.m_critHitEffects);
        this.ReplaceEffectList(humanoid.m_deathEffects);
        this.ReplaceEffectList(humanoid.m_hitEffects);
        this.ReplaceEffectList(humanoid.m_jumpEffects);
        this.ReplaceEffectList(humanoid.m_perfectBlockEffect);
        this.ReplaceEffectList(humanoid.m_pickupEffects);
        this.ReplaceEffectList(humanoid.m_slideEffects);
        this.ReplaceEffectList(humanoid.m_tarEffects);
        this.ReplaceEffectList(humanoid.m_waterEffects);
      }
      FootStep footStep = gameObject.GetComponent<FootStep>();
      if (footStep == null || footStep.m_effects == null)
        return;
      // Footstep effects hold bare prefab arrays rather than EffectLists, so each slot is
      // rewritten through ReplacePrefabArray.
      for (int i = 0; i < footStep.m_effects.Count; ++i)
      {
        FootStep.StepEffect effect = footStep.m_effects[i];
        if (effect != null && effect.m_effectPrefabs != null)
          this.ReplacePrefabArray(effect.m_effectPrefabs);
      }
    }

    public void ReplaceOnItem(GameObject gameObject)
    {
      if (gameObject == null) return;
      ItemDrop itemDrop = gameObject.GetComponent<ItemDrop>();
      if (itemDrop == null || itemDrop.m_itemData == null || itemDrop.m_itemData.m_shared == null)
        return;
      ItemDrop.ItemData.SharedData shared = itemDrop.m_itemData.m_shared;
      this.ReplaceEffectList(shared.m_hitEffect);
      this.ReplaceEffectList(shared.m_hitTerrainEffect);
      this.ReplaceEffectList(shared.m_holdStartEffect);
      this.ReplaceEffectList(shared.m_trailStartEffect);
      this.ReplaceEffectList(shared.m_blockEffect);
    }

    public void ReplaceFxOnPiece(GameObject gameObject)
    {
      if (gameObject == null) return;
      Piece piece = gameObject.GetComponent<Piece>();
      if (piece != null)
        this.ReplaceEffectList(piece.m_placeEffect);
      WearNTear wearNTear = gameObject.GetComponent<WearNTear>();
      if (wearNTear == null)
        return;
      this.ReplaceEffectList(wearNTear.m_hitEffect);
    }

    private void ReplaceEffectList(
      EffectList effectList)
    {
      if (effectList == null)
        return;
      this.ReplaceEffects(effectList.m_effectPrefabs);
    }

    /// <summary>
    /// Replacements are written into the EffectData objects themselves, so every holder of this
    /// array sees the new prefabs.
    /// </summary>
    private void ReplaceEffects(
      EffectList.EffectData[] effects)
    {
      if (effects == null || effects.Length == 0 || this.prefabsByName == null)
        return;
      for (int index = 0; index < effects.Length; ++index)
      {
        EffectList.EffectData effect = effects[index];
        if (effect != null && !(effect.m_prefab == null))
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
        if (!(source == null))
        {
          GameObject replacement;
          if (this.TryResolveReplacement(source, out replacement))
            prefabs[index] = replacement;
        }
      }
    }

    /// <summary>
    /// Resolution order: lookup by the source's exact name, then ExplicitNetworkAliases, then
    /// classification of the miss. A lookup hit that is the source object itself counts as no
    /// replacement and is not recorded anywhere. Example: if sfx_neckBruteSpit is missing from the
    /// lookup but sfx_neckBruteSpit_bal is present, the latter is returned; if both are missing,
    /// the name does not end in _bal, so it goes to the local or networked set depending on
    /// ZNetView.
    /// </summary>
    private bool TryResolveReplacement(GameObject source, out GameObject replacement)
    {
      replacement = null;
      if (source == null || string.IsNullOrEmpty(source.name)) return false;
      string sourceName = source.name;
      if (prefabsByName != null && prefabsByName.TryGetValue(sourceName, out replacement) && replacement != null)
      {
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
      // This test comes before the ZNetView check, so a _bal name is recorded here and kept even
      // when it carries a ZNetView.
      if (sourceName.EndsWith("_bal", StringComparison.OrdinalIgnoreCase))
      {
        preservedOwnedBal.Add(sourceName);
        replacement = null;
        return false;
      }
      // A reference with no ZNetView is kept as is and recorded apart from networked misses.
      if (source.GetComponent<ZNetView>() == null)
      {
        preservedLocalNonNetwork.Add(sourceName);
        replacement = null;
        return false;
      }

      unresolvedNetworked.Add(sourceName);
      replacement = null;
      return false;
    }
  }
}
