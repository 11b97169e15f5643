using SolriTia.Integrations;
using HarmonyLib;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal sealed class MountInventoryMarker : MonoBehaviour
    {
        internal MountInventoryProfile Profile;
    }

    /// <summary>
    /// Storage grid size for a creature prefab; both sides are at least 1, so a zero or negative
    /// size becomes a 1-wide or 1-high grid.
    /// </summary>
    internal sealed class MountInventoryProfile
    {
        internal readonly string PrefabId;
        internal readonly int Width;
        internal readonly int Height;

        internal MountInventoryProfile(string prefabId,
            int width, int height)
        {
            PrefabId = prefabId;
            Width = Mathf.Max(1, width);
            Height = Mathf.Max(1, height);
        }
    }
}
