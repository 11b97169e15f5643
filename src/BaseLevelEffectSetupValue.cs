/*
 * Reads the visual level-effect settings (scale, saturation, hue, value, enabled objects and
 * emissive colour) from a LevelEffects component into public fields. GetSetup first restores the
 * fields to their defaults. It then copies from the last entry of m_levelSetups when any exist,
 * and otherwise uses SetDefaultValues with the level count and the component's local Y scale.
 * Last, a character whose game object is named exactly "Deer" has its per-level objects remapped
 * by EditDeer, which also writes back into the component's own setup list.
 */
using System;
using System.Linq;
using UnityEngine;

namespace SolriTia
{
    public class BaseLevelEffectSetupValue
    {
        public float scale = 1.1f;
        public float saturation = 0.5f;
        public float hue = -0.1f;
        public float value = -0.1f;
        public Boolean setEmmisive = false;
        public float sumValue = 0.05f;

        public LevelEffects.LevelSetup setup = null;
        public GameObject enabledObject = null;
        public GameObject enabledObjectLevel2 = null;
        public GameObject enabledObjectLevel3 = null;

        public Boolean setEmissive = false;
        public Color emissive = Color.white;

        public void GetSetup(LevelEffects levelEffects)
        {
            // Resetting first keeps values from an earlier call from surviving an early return or
            // a branch that sets only some fields.
            ResetTransientState();

            if (levelEffects == null)
            {
                Debug.LogWarning("LevelEffects is null");
                return;
            }

            var levelSetups = levelEffects.m_levelSetups;
            // A null setup list counts as zero levels, so it goes to the default branch.
            var levels = levelSetups?.Count ?? 0;

            if (levels > 0)
            {
                // The last setup is used, and every earlier entry is ignored here.
                setup = levelSetups.Last();
                ApplySetupValues();
            }
            else
            {
                // Only counts that are not positive reach this call, so levels is 0 here. For
                // example, a local Y scale of 1.2 gives scale 1.2 with no colour shifts.
                SetDefaultValues(levels, levelEffects.transform.localScale.y);
            }

            HandleCharacterSpecificAdjustments(levelEffects);
        }

        private void ApplySetupValues()
        {
            if (setup == null) return;

            scale = setup.m_scale;
            saturation = setup.m_saturation;
            hue = setup.m_hue;
            value = setup.m_value;
            enabledObject = setup.m_enableObject;
            // All three object slots start as the same object, and only EditDeer separates them.
            enabledObjectLevel2 = enabledObject;
            enabledObjectLevel3 = enabledObject;
            
            emissive = setup.m_emissiveColor;
            setEmissive = setup.m_setEmissiveColor;
        }

        /// <summary>
        /// Only counts 0 to 2 have a case. Any other count keeps the values already in the fields.
        /// </summary>
        private void SetDefaultValues(int levels, float baseScale)
        {
            switch (levels)
            {
                case 0:
                    scale = baseScale;
                    saturation = 0f;
                    hue = 0f;
                    value = 0f;
                    break;
                case 1:
                    scale = baseScale + 0.05f;
                    saturation = 0.5f;
                    hue = -0.05f;
                    value = -0.05f;
                    break;
                case 2:
                    scale = baseScale + 0.1f;
                    saturation = 0.5f;
                    hue = -0.1f;
                    value = -0.1f;
                    break;
            }
        }

        private void HandleCharacterSpecificAdjustments(LevelEffects levelEffects)
        {
            // The null-conditional chain turns a missing character or game object into null, which
            // skips all adjustments.
            string characterName = levelEffects.m_character?.gameObject?.name;
            if (string.IsNullOrEmpty(characterName)) return;

            switch (characterName)
            {
                case "Deer":
                    EditDeer(levelEffects);
                    break;
            }
        }

        private void EditDeer(LevelEffects levelEffects)
        {
            // Setups 0 and 1 are both read below, so at least two are required.
            if (levelEffects.m_levelSetups.Count < 2) return;

            GameObject level1Object = levelEffects.m_levelSetups[0].m_enableObject;
            GameObject level2Object = levelEffects.m_levelSetups[1].m_enableObject;

            // Only the first object is checked, so enabledObjectLevel3 may end up null.
            if (level1Object == null) return;

            enabledObjectLevel2 = level1Object;
            enabledObjectLevel3 = level2Object;

            // Looks for a sibling named "Antler1" under the first level object's parent.
            GameObject antlerChild = level1Object.transform.parent?.Find("Antler1")?.gameObject;
            if (antlerChild != null)
            {
                enabledObject = antlerChild;
                // This changes the component's own setups, so later readers of m_levelSetups see
                // the antler object for both levels.
                levelEffects.m_levelSetups[0].m_enableObject = antlerChild;
                levelEffects.m_levelSetups[1].m_enableObject = antlerChild;
            }
        }

        private void ResetTransientState()
        {
            setup = null;
            enabledObject = null;
            enabledObjectLevel2 = null;
            enabledObjectLevel3 = null;
            setEmissive = false;
            emissive = Color.white;
            scale = 1.1f;
            saturation = 0.5f;
            hue = -0.1f;
            value = -0.1f;
        }

    }
}
