using System;
using UnityEngine;

namespace SolriTia
{
    /// <summary>
    /// Applies mod-owned creature display tokens only to existing mod clones.
    /// No vanilla prefab, animation component, or creature behavior is replaced.
    /// </summary>
    internal static class CreatureDisplayNameService
    {
        private struct Entry
        {
            internal readonly string PrefabId;
            internal readonly string Token;

            internal Entry(string prefabId, string token)
            {
                PrefabId = prefabId;
                Token = token;
            }
        }

        /// <summary>
        /// Only these clone prefab ids are renamed; ids missing from the registry are skipped with
        /// a diagnostic.
        /// </summary>
        private static readonly Entry[] Names =
        {
            new Entry("SeekerDrone_bal", "$tag_seekerdrone_bal"),
            new Entry("CrabForest_bal", "$tag_crabforest_bal"),
            new Entry("Greydwarf_Hag_bal", "$tag_greydwarf_hag_bal")
        };

        internal static void Apply()
        {
            for (int i = 0; i < Names.Length; i++)
            {
                Entry entry = Names[i];
                GameObject prefab = RuntimePrefabRegistry.FindExact(entry.PrefabId);
                if (prefab == null)
                {
                    Launch.LogDiagnostic("[Creature Names] Optional prefab not registered: " + entry.PrefabId);
                    continue;
                }

                Character character = prefab.GetComponent<Character>();
                if (character == null)
                {
                    Launch.LogWarning("[Creature Names] Registered prefab has no Character component: " + entry.PrefabId);
                    continue;
                }

                // m_name is given a localization token, not literal text.
                if (!string.Equals(character.m_name, entry.Token, StringComparison.Ordinal))
                    character.m_name = entry.Token;

                // Diagnostic contract: if a source creature has an animation
                // event component, its prefab also needs a child Animator. We
                // do not auto-add one; adding Unity scene/animator assets is a
                // Unity authoring step.
                if (prefab.GetComponentInChildren<CharacterAnimEvent>(true) != null
                    && prefab.GetComponentInChildren<Animator>(true) == null)
                {
                    Launch.LogWarning("[Creature Names] Animation prefab check: " + entry.PrefabId + " has CharacterAnimEvent but no child Animator; inspect its Unity prefab.");
                }
            }
        }
    }
}
