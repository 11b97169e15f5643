namespace SolriTia.Compatibility;

/// <summary>
/// Determines whether Monster Mayhem or IdleBeasts owns creature update optimization.
/// </summary>
internal static class CreatureOptimizationCompatibility
{
    internal const string IdleBeastsGuid = "anwo.IdleBeasts";

    private static bool? _idleBeastsInstalled;

    /// <summary>True when anwo.IdleBeasts is present. Returns false when absent or when plugin detection is unavailable.</summary>
    internal static bool IdleBeastsInstalled
    {
        get
        {
            // An unreadable registry reports not installed here, but CanOwnCreatureOptimization
            // treats the same case as not proven absent.
            return TryReadIdleBeastsState(out var installed) && installed;
        }
    }

    /// <summary>
    /// Monster Mayhem may optimize tame creatures only when IdleBeasts can be
    /// proven absent. If BepInEx cannot enumerate plugins yet, stay inert.
    /// </summary>
    internal static bool CanOwnCreatureOptimization => TryReadIdleBeastsState(out var installed) && !installed;

    internal static string OwnershipSummary
    {
        get
        {
            if (!TryReadIdleBeastsState(out var installed))
                return "BepInEx plugin registry unavailable; Monster Mayhem creature update optimization disabled to avoid an ownership conflict.";
            return installed
                ? "IdleBeasts detected; creature update optimization delegated to " + IdleBeastsGuid + "."
                : "Monster Mayhem owns tame creature AI throttling.";
        }
    }

    private static bool TryReadIdleBeastsState(out bool installed)
    {
        installed = false;
        try
        {
            var pluginInfos = BepInEx.Bootstrap.Chainloader.PluginInfos;
            if (pluginInfos == null) return false;
            installed = pluginInfos.ContainsKey(IdleBeastsGuid);
            return true;
        }
        catch
        {
            // The plugin registry may be unavailable during early bootstrap.
            return false;
        }
    }
}
