using BepInEx.Bootstrap;
using UnityEngine;

namespace SolriTia.Compatibility;

/// <summary>Guards integrations that deliberately ship without C# API references.</summary>
internal static class DependencyCompatibility
{
    internal const string HumanoidRandomizerGuid = "brivovel.beldevio.BrivovelHumanoidRandomizer";
    internal const string AbsoluteOverhaulGuid = "brivovel.beldevio.BrivovelAbsoluteOverhaul";
    internal const string SecondChanceGuid = "brivovel.beldevio.BrivovelSecondChance";
    private const string SecondChanceDownedKey = "brs_downed";
    private static bool? _secondChanceInstalled;

    /// <summary>
    /// Reads the downed marker that Second Chance stores on the player's ZDO,
    /// without referencing the Second Chance assembly.
    /// </summary>
    internal static bool IsSecondChanceDownedTarget(Character target)
    {
        // Only players can carry the downed marker, so any other character is never treated as
        // downed.
        if (target is not Player player) return false;
        if (!_secondChanceInstalled.HasValue)
        {
            // Do not cache the result before the plugin registry has been populated.
            if (Chainloader.PluginInfos == null || Chainloader.PluginInfos.Count == 0) return false;
            // Cached once the registry has entries; a later change to the plugin list is not
            // picked up.
            _secondChanceInstalled = Chainloader.PluginInfos.ContainsKey(SecondChanceGuid);
        }
        if (!_secondChanceInstalled.Value) return false;
        var view = player.m_nview;
        // An invalid or missing view has no ZDO to read, so the target counts as not downed.
        if (view == null || !view.IsValid()) return false;
        var zdo = view.GetZDO();
        return zdo != null && zdo.GetBool(SecondChanceDownedKey);
    }
}
