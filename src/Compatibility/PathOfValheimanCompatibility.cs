using BepInEx.Bootstrap;
using UnityEngine;

namespace SolriTia.Compatibility;

/// <summary>
/// Recognizes companions, encounter creatures and containers that belong to Path of Valheiman.
/// </summary>
internal static class PathOfValheimanCompatibility
{
    internal const string PluginGuid = "treextr.pathofvalheiman";
    private static readonly int CompanionOwnerKey = BrivovelHashCompat.StableHash("pt.comp.owner");
    private static readonly int CreatureRarityKey = BrivovelHashCompat.StableHash("pt.crar");
    private static readonly int MonolithGuardKey = BrivovelHashCompat.StableHash("pt_mono_at");
    private static readonly int VacuumChest = BrivovelHashCompat.StableHash("PT_VacuumBox");
    private static readonly int RunicAnvil = BrivovelHashCompat.StableHash("PT_RunicAnvil");
    private static readonly int RunicAnvilCache = BrivovelHashCompat.StableHash("PT_RunicAnvilCache");
    /// <summary>
    /// Starts at -1 so the first call always performs the lookup, since frameCount is never
    /// negative.
    /// </summary>
    private static int _lastFrame = -1;
    private static bool _installed;

    /// <summary>
    /// Looks the plugin up at most once per frame.
    /// </summary>
    private static bool IsInstalled
    {
        get
        {
            var frame = Time.frameCount;
            // Re-reads the registry once per frame rather than caching forever, so a registry that
            // fills in later is still seen.
            if (_lastFrame != frame)
            {
                _lastFrame = frame;
                _installed = Chainloader.PluginInfos != null &&
                    Chainloader.PluginInfos.ContainsKey(PluginGuid);
            }

            return _installed;
        }
    }

    /// <summary>True for creatures that carry a POV companion owner.</summary>
    internal static bool OwnsCompanion(ZNetView? view) =>
        IsInstalled && view != null && view.IsValid() &&
        view.GetZDO().GetLong(CompanionOwnerKey) != 0L;

    /// <summary>
    /// POV stores a rarity on normal encounter creatures and a marker string on Monolith guards.
    /// Either one marks the creature as POV's own.
    /// </summary>
    internal static bool OwnsEncounterCreature(ZDO? zdo) =>
        IsInstalled && zdo != null &&
        (zdo.GetInt(CreatureRarityKey) > 0 ||
         !string.IsNullOrEmpty(zdo.GetString(MonolithGuardKey)));

    /// <summary>
    /// Recognizes POV's vacuum chest, runic anvil and anvil cache by prefab.
    /// </summary>
    internal static bool OwnsContainer(Container? container)
    {
        if (!IsInstalled || container == null) return false;
        var view = container.m_nview;
        // The hashed ZDO prefab is checked first; the name comparison below runs only when there
        // is no valid view or a root override redirects the object.
        if (view != null && view.IsValid())
        {
            var prefab = view.GetZDO().GetPrefab();
            if (prefab == VacuumChest || prefab == RunicAnvil || prefab == RunicAnvilCache)
                return true;
            // Without a root override the container cannot be one of POV's.
            if (container.m_rootObjectOverride == null) return false;
        }

        // Fallback by prefab name must use the same strings hashed into the prefab constants
        // above.
        return Utils.GetPrefabName(container.gameObject) is
            "PT_VacuumBox" or "PT_RunicAnvil" or "PT_RunicAnvilCache";
    }
}
