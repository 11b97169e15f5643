using System;
using BepInEx.Bootstrap;
using UnityEngine;

namespace SolriTia.Compatibility;

/// <summary>
/// Recognizes horses and foals, and their saddlebag containers, that belong to the OdinHorse plugin.
/// </summary>
internal static class OdinHorseCompatibility
{
    internal const string PluginGuid = "Raelaziel.OdinHorse";
    internal const string HorseId = "rae_OdinHorse";
    internal const string FoalId = "rae_Offspring_Normal";
    private static bool? _installed;

    internal static bool IsInstalled
    {
        get
        {
            // Only a populated registry result is cached, so an early false is retried on the next
            // call.
            if (_installed.HasValue) return _installed.Value;
            // Do not cache a "not installed" result before the plugin registry has been populated.
            if (Chainloader.PluginInfos == null || Chainloader.PluginInfos.Count == 0) return false;
            _installed = Chainloader.PluginInfos.ContainsKey(PluginGuid);
            return _installed.Value;
        }
    }

    internal static bool OwnsCreature(GameObject? creature)
    {
        if (creature == null || !IsInstalled) return false;
        var instanceName = creature.name;
        // Cheap instance-name prefix test first; clone names such as a "(Clone)" suffix still
        // pass, and the prefab lookup runs only for candidates.
        if (string.IsNullOrEmpty(instanceName) ||
            (!instanceName.StartsWith(HorseId, StringComparison.OrdinalIgnoreCase) &&
             !instanceName.StartsWith(FoalId, StringComparison.OrdinalIgnoreCase)))
        {
            return false;
        }

        // The prefab name must match the horse or foal exactly.
        var assetName = Utils.GetPrefabName(creature);
        // A prefix match alone would also accept other prefabs whose names merely start with these
        // ids.
        return string.Equals(assetName, HorseId, StringComparison.OrdinalIgnoreCase) ||
               string.Equals(assetName, FoalId, StringComparison.OrdinalIgnoreCase);
    }

    internal static bool OwnsCreature(Tameable? tameable) =>
        tameable != null && OwnsCreature(tameable.gameObject);

    internal static bool OwnsContainer(Container? container)
    {
        if (container == null || !IsInstalled) return false;
        // Saddlebags belong to the horse or foal they are attached to.
        var tameable = container.GetComponentInParent<Tameable>();
        return OwnsCreature(tameable);
    }
}
