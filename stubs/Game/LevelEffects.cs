// Stand-in for the game's level effects: how a creature looks at each level above the first
// (size, colour shift, glow, an extra object shown).
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelEffects : MonoBehaviour
{
    public Renderer m_mainRender;
    public Character m_character;
    public List<LevelSetup> m_levelSetups = new List<LevelSetup>();

    [Serializable]
    public class LevelSetup
    {
        public float m_scale = 1f;
        public float m_hue;
        public float m_saturation;
        public float m_value;
        public bool m_setEmissiveColor;
        public Color m_emissiveColor = Color.white;
        public GameObject m_enableObject;
    }

    /// <summary>Applies the setup for the level: level 2 uses the first setup, level 3 the
    /// second, and so on; levels past the last setup use the last one. Level 1 keeps the base
    /// look.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetupLevelVisualization(int level)
    {
        if (level <= 1 || m_levelSetups == null || m_levelSetups.Count == 0)
        {
            return;
        }

        LevelSetup setup = m_levelSetups[Mathf.Min(level - 2, m_levelSetups.Count - 1)];
        if (setup == null)
        {
            return;
        }

        transform.localScale = new Vector3(setup.m_scale, setup.m_scale, setup.m_scale);
        if (m_mainRender != null)
        {
            Material[] shared = m_mainRender.sharedMaterials;
            var materials = new Material[shared.Length];
            for (int i = 0; i < shared.Length; i++)
            {
                if (shared[i] == null)
                {
                    continue;
                }

                // Each creature gets its own copies, so the shared materials keep their look.
                Material material = new Material(shared[i]);
                material.SetFloat("_Hue", setup.m_hue);
                material.SetFloat("_Saturation", setup.m_saturation);
                material.SetFloat("_Value", setup.m_value);
                if (setup.m_setEmissiveColor)
                {
                    material.SetColor("_EmissionColor", setup.m_emissiveColor);
                }

                materials[i] = material;
            }

            m_mainRender.materials = materials;
        }

        if (setup.m_enableObject != null)
        {
            setup.m_enableObject.SetActive(true);
        }
    }
}
