/*
 * Builds or extends LevelEffects components so a creature has up to six level setups.
 * CreateLevelEffectComponent and CreateLevelEffectAt attach or reuse a LevelEffects on the visual
 * through InitLevelEffects. CreateVisuals pads the setup list with entries whose values rise in
 * equal steps from baseSetup.
 */
namespace SolriTia;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


public class LevelEffectGenerator
{
  /// <summary>
  /// Shared across calls on this instance. CreateVisuals calls GetSetup on it with the current
  /// LevelEffects before CreateSetup reads its fields.
  /// </summary>
  private readonly BaseLevelEffectSetupValue baseSetup = new();

  public void CreateVisuals(LevelEffects levelEffects)
  {
    if (levelEffects == null)
    {
      return;
    }

    levelEffects.m_levelSetups ??= new List<LevelEffects.LevelSetup>();
    baseSetup.GetSetup(levelEffects);

    var currentCount = levelEffects.m_levelSetups?.Count ?? 0;
    // Adds only the shortfall to six. With 2 existing setups, 4 are appended with deltas of 1, 2,
    // 3 and 4 times sumValue. With six or more, nothing is added.
    var levelsToAdd = Mathf.Max(0, 6 - currentCount);
    for (var i = 0; i < levelsToAdd; i++)
    {
      var delta = baseSetup.sumValue * (i + 1);
      var levelSetup = CreateSetup(delta, levelsToAdd, i + 1);
      levelEffects.m_levelSetups.Add(levelSetup);
    }
  }

  public LevelEffects CreateLevelEffectAt(Transform visual, SkinnedMeshRenderer meshRenderer)
  {
    if (meshRenderer == null)
    {
      return null;
    }

    return InitLevelEffects(visual, meshRenderer);
  }

  public LevelEffects CreateLevelEffectComponent(Transform visual)
  {
    if (visual == null)
    {
      return null;
    }

    // Passing true includes inactive children, so an inactive renderer can still serve as the
    // fallback.
    var renderers = visual.GetComponentsInChildren<SkinnedMeshRenderer>(true);
    if (renderers == null || renderers.Length == 0)
    {
      return null;
    }

    SkinnedMeshRenderer selected = null;
    foreach (var renderer in renderers)
    {
      if (renderer == null || renderer.sharedMesh == null)
      {
        continue;
      }

      // The first renderer with a mesh is kept as a fallback. The first one that is enabled and on
      // an active object replaces it and ends the search.
      if (selected == null)
      {
        selected = renderer;
      }

      if (renderer.enabled && renderer.gameObject.activeSelf)
      {
        selected = renderer;
        break;
      }
    }

    return selected != null ? InitLevelEffects(visual, selected) : null;
  }

  /// <summary>
  /// Existing main renderer and character references are kept. Only empty ones are filled, the
  /// character from a Humanoid on the visual's parent.
  /// </summary>
  private LevelEffects InitLevelEffects(Transform visual, SkinnedMeshRenderer renderer)
  {
    var levelEffects = visual.GetComponent<LevelEffects>();
    if (levelEffects == null)
    {
      levelEffects = visual.gameObject.AddComponent<LevelEffects>();
    }

    levelEffects.m_levelSetups ??= new List<LevelEffects.LevelSetup>();

    if (levelEffects.m_mainRender == null)
    {
      levelEffects.m_mainRender = renderer;
    }

    if (levelEffects.m_character == null)
    {
      levelEffects.m_character = visual.parent != null ? visual.parent.GetComponent<Humanoid>() : null;
    }

    return levelEffects;
  }

  private LevelEffects.LevelSetup CreateSetup(float delta, int addedLevelCount, int level)
  {
    // Adds delta to scale, saturation, hue, value and the emissive RGB, while emissive alpha stays
    // at the base value.
    return new LevelEffects.LevelSetup
    {
      m_scale = baseSetup.scale + delta,
      m_saturation = baseSetup.saturation + delta,
      m_hue = baseSetup.hue + delta,
      m_value = baseSetup.value + delta,
      m_enableObject = PickEnabledObject(addedLevelCount, level),
      m_setEmissiveColor = baseSetup.setEmissive,
      m_emissiveColor = new Color(
          baseSetup.emissive.r + delta,
          baseSetup.emissive.g + delta,
          baseSetup.emissive.b + delta,
          baseSetup.emissive.a)
    };
  }

  /// <summary>
  /// Six added levels happen only when the list started empty: levels 5 and 6 get
  /// enabledObjectLevel3, levels 3 and 4 get enabledObjectLevel2, and the rest get enabledObject.
  /// With three added, level 3 gets enabledObjectLevel2 and the lower levels get enabledObject.
  /// With any other count, level 2 gets enabledObjectLevel3, level 1 gets enabledObjectLevel2, and
  /// the rest get enabledObject.
  /// </summary>
  private GameObject PickEnabledObject(int addedLevelCount, int level)
  {
    if (addedLevelCount >= 6)
    {
      if (level > 4)
      {
        return baseSetup.enabledObjectLevel3;
      }

      if (level > 2)
      {
        return baseSetup.enabledObjectLevel2;
      }
    }
    else if (addedLevelCount == 3)
    {
      if (level > 3)
      {
        return baseSetup.enabledObjectLevel3;
      }

      if (level > 2)
      {
        return baseSetup.enabledObjectLevel2;
      }
    }
    else
    {
      if (level == 2)
      {
        return baseSetup.enabledObjectLevel3;
      }

      if (level == 1)
      {
        return baseSetup.enabledObjectLevel2;
      }
    }

    return baseSetup.enabledObject;
  }
}
