/*
 * Thin static wrapper that passes a prefab id to MinorMutationService's RegisterMutationExclusion
 * or UnregisterMutationExclusion.
 */
using UnityEngine;

namespace SolriTia
{
    public static class MinorMutationCompatibility
    {
        public static void ExcludePrefab(string prefabId)
        {
            MinorMutationService.RegisterMutationExclusion(prefabId);
        }

        public static void IncludePrefab(string prefabId)
        {
            MinorMutationService.UnregisterMutationExclusion(prefabId);
        }
    }
}
