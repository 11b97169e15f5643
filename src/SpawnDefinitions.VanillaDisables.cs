using System.Collections.Generic;
using System.Collections.Concurrent;
using BepInEx;
using UnityEngine;
using BepInEx.Configuration;

namespace SolriTia
{
    public static partial class SpawnDefinitions
    {
        /// <summary>
        /// Appends four edit entries to the caller's list, each of which sets Enabled to false for
        /// the named spawn.
        /// </summary>
        private static void AddVanillaDisables(List<SpawnEntry> entries)
        {
            var odin = SpawnEntry.Edit("ODIN", "odin")
                .With(e => { e.Enabled = false; });
            entries.Add(odin);
            // Unlike the other three entries, this one adds a MatchWhere condition: Ocean biome,
            // with required-environment matching on for ThunderStorm and Rain.
            var serpent = SpawnEntry.Edit("Serpent", "Serpent")
                .MatchWhere(m => { m.Biome = Heightmap.Biome.Ocean; m.MatchRequiredEnvironments = true; m.RequiredEnvironments = new[] { "ThunderStorm", "Rain" }; })
                .With(e => { e.Enabled = false; });
            entries.Add(serpent);
            // Like the Odin entry, this and the Tick entry set no MatchWhere condition.
            var seekerBrood = SpawnEntry.Edit("SeekerBrood  defeated queen other biomes", "SeekerBrood")
                .With(e => { e.Enabled = false; });
            entries.Add(seekerBrood);
            var tick = SpawnEntry.Edit("Tick defeated queen other biomes", "Tick")
                .With(e => { e.Enabled = false; });
            entries.Add(tick);
        }
    }
}
