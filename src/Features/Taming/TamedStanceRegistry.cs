/*
 * Maps creature prefab names to stance profiles. A static table filled at type initialisation
 * holds the known adult creatures. Resolve(string) builds and caches juvenile profiles first, then
 * checks that table and a name-prefix rule. Resolve(Tameable) adds rules that depend on the
 * creature: it excludes creatures claimed by the two compatibility layers and a helper prefab,
 * narrows combat profiles for creatures driven only by AnimalAI, and gives any other creature with
 * Character and BaseAI a cached fallback. Lookups ignore case.
 */
using System;
using System.Collections.Generic;
using SolriTia.Compatibility;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class TamedStanceRegistry
    {
        /// <summary>
        /// Keys compare ordinal ignore-case, so "boar" and "Boar" share one profile.
        /// </summary>
        private static readonly Dictionary<string, TamedStanceProfile> Profiles =
            new Dictionary<string, TamedStanceProfile>(StringComparer.OrdinalIgnoreCase);
        private static readonly TamedStanceFlags LandCombat = TamedStanceFlags.Roam | TamedStanceFlags.Stay |
            TamedStanceFlags.Follow | TamedStanceFlags.Guard | TamedStanceFlags.Protect;
        private static readonly TamedStanceFlags LandPassive = TamedStanceFlags.Roam | TamedStanceFlags.Stay |
            TamedStanceFlags.Follow;
        private static readonly TamedStanceFlags FlyingCombat = TamedStanceFlags.Roam | TamedStanceFlags.Follow |
            TamedStanceFlags.Guard | TamedStanceFlags.Protect;
        private static readonly TamedStanceFlags WaterCombat = TamedStanceFlags.Roam | TamedStanceFlags.Stay |
            TamedStanceFlags.Guard;
        private static readonly TamedStanceFlags Juvenile = TamedStanceFlags.Roam | TamedStanceFlags.Stay |
            TamedStanceFlags.Follow;
        /// <summary>
        /// Guard only. With stationary set, Create also makes Guard the default stance.
        /// </summary>
        private static readonly TamedStanceFlags StationaryCombat = TamedStanceFlags.Guard;
        private static readonly Dictionary<string, TamedStanceProfile> JuvenileProfiles =
            new Dictionary<string, TamedStanceProfile>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, TamedStanceProfile> FallbackProfiles =
            new Dictionary<string, TamedStanceProfile>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Cache of the narrowed profiles built for creatures driven only by AnimalAI, keyed by
        /// prefab name.
        /// </summary>
        private static readonly Dictionary<string, TamedStanceProfile> AnimalOnlyProfiles =
            new Dictionary<string, TamedStanceProfile>(StringComparer.OrdinalIgnoreCase);

        static TamedStanceRegistry()
        {
            AddLandCombat("Asksvin"); AddLandCombat("Neck"); AddLandCombat("NeckBrute_bal"); AddLandCombat("Boar");
            AddLandCombat("Hog_bal"); AddLandCombat("Wolf"); AddLandCombat("Lox"); AddLandCombat("Seeker");
            AddLandCombat("SeekerBrute"); AddLandCombat("Habrok_bal"); AddLandCombat("Bjorn"); AddLandCombat("Moose");
            AddLandCombat("PolarBear_bal"); AddLandCombat("BoarUndead_bal"); AddLandCombat("WolfUndead_bal");
            AddLandCombat("Greyling"); AddLandCombat("Bjorn_spiritcaller"); AddLandCombat("Boar_spiritcaller");
            AddLandCombat("Moose_spiritcaller"); AddLandCombat("Wolf_spiritcaller"); AddLandCombat("Ulv_minion");
            AddLandCombat("Charred_Twitcher_minion"); AddLandCombat("Skeleton_Friendly");
            // Stationary combat entry, so Guard is both its only allowed stance and its default.
            Add("tentacle_plant_bal", StationaryCombat, TamedLocomotion.Land, TamedCombatRole.Combat, false, true);
            AddLandPassive("Goat_bal"); AddLandPassive("Deer"); AddLandPassive("Stag_bal"); AddLandPassive("Hare");
            AddLandPassive("Fox_bal"); AddLandPassive("Seal"); AddLandPassive("Hen"); AddLandPassive("Kvastur_bal");
            Add("Volture", FlyingCombat, TamedLocomotion.Flying, TamedCombatRole.Combat, false);
            Add("GiantCrow_bal", FlyingCombat, TamedLocomotion.Flying, TamedCombatRole.Combat, false);
            Add("Serpent", WaterCombat, TamedLocomotion.Water, TamedCombatRole.Combat, false);
            Add("Leech", WaterCombat, TamedLocomotion.Water, TamedCombatRole.Combat, false);
            Add("LeechPrimal_bal", WaterCombat, TamedLocomotion.Water, TamedCombatRole.Combat, false);
        }

        internal static TamedStanceProfile Resolve(Tameable tameable)
        {
            // Creatures claimed by either compatibility layer get no profile and stay unmanaged
            // here.
            if (tameable == null || OdinHorseCompatibility.OwnsCreature(tameable) ||
                NorseDemigodsCompatibility.OwnsCreature(tameable)) return null;
            string prefabName = Utils.GetPrefabName(tameable.gameObject);
            if (string.Equals(prefabName, "Placeable_HardRock", StringComparison.OrdinalIgnoreCase)) return null;
            TamedStanceProfile profile = Resolve(prefabName);
            if (profile != null)
            {
                // A creature with AnimalAI and no MonsterAI loses Guard and Protect and becomes
                // AvoidCombat. Boar gives Roam|Stay|Follow with default Roam, and Volture gives
                // Roam|Follow. A mask with nothing left, such as the Guard-only
                // tentacle_plant_bal, returns null.
                if (tameable.GetComponent<AnimalAI>() != null && tameable.GetComponent<MonsterAI>() == null &&
                    (profile.Allows(TamedStance.Guard) || profile.Allows(TamedStance.Protect)))
                {
                    TamedStanceProfile animalOnly;
                    if (!AnimalOnlyProfiles.TryGetValue(prefabName, out animalOnly))
                    {
                        TamedStanceFlags allowed = profile.Allowed &
                            ~(TamedStanceFlags.Guard | TamedStanceFlags.Protect);
                        if (allowed == TamedStanceFlags.None) return null;
                        animalOnly = Create(prefabName, allowed, profile.Locomotion,
                            TamedCombatRole.AvoidCombat, profile.Juvenile, profile.Stationary);
                        // The default prefers Roam, then Stay, then Follow among the stances that
                        // remain.
                        animalOnly.DefaultStance = (allowed & TamedStanceFlags.Roam) != 0
                            ? TamedStance.Roam : (allowed & TamedStanceFlags.Stay) != 0
                                ? TamedStance.Stay : TamedStance.Follow;
                        AnimalOnlyProfiles[prefabName] = animalOnly;
                    }
                    return animalOnly;
                }
                return profile;
            }
            // A prefab with no profile gets a fallback only if it carries both Character and
            // BaseAI.
            if (tameable.GetComponent<Character>() == null || tameable.GetComponent<BaseAI>() == null) return null;
            if (string.IsNullOrEmpty(prefabName)) return null;
            if (!FallbackProfiles.TryGetValue(prefabName, out profile))
            {
                // The fallback allows only Roam and Stay and avoids combat. Storing it in
                // FallbackProfiles is what GetDiagnosticStatus checks.
                profile = Create(prefabName, TamedStanceFlags.Roam | TamedStanceFlags.Stay,
                    TamedLocomotion.Land, TamedCombatRole.AvoidCombat, false, false);
                profile.ConservativeFallback = true;
                FallbackProfiles[prefabName] = profile;
            }
            return profile;
        }

        internal static TamedStanceProfile Resolve(string prefabName)
        {
            if (string.IsNullOrEmpty(prefabName)) return null;
            TamedStanceProfile profile;
            // Juvenile names are checked before the adult table, so a juvenile never gets an adult
            // profile.
            if (GrowthService.IsJuvenilePrefab(prefabName))
            {
                // Swimming juveniles may Roam or Stay, flying ones may Roam or Follow, and all
                // others use the Juvenile mask. Each of these sets contains Roam, which is the
                // default.
                bool flyingJuvenile = string.Equals(prefabName, "VoltureNestling_bal", StringComparison.OrdinalIgnoreCase) || string.Equals(prefabName, "CrowNestling_bal", StringComparison.OrdinalIgnoreCase); bool swimmingJuvenile = string.Equals(prefabName, "Serpentling_bal", StringComparison.OrdinalIgnoreCase) || string.Equals(prefabName, "LeechLarva_bal", StringComparison.OrdinalIgnoreCase); TamedLocomotion locomotion = swimmingJuvenile ? TamedLocomotion.Water : flyingJuvenile ? TamedLocomotion.Flying : TamedLocomotion.Land; TamedStanceFlags allowed = swimmingJuvenile ? (TamedStanceFlags.Roam | TamedStanceFlags.Stay) : flyingJuvenile ? (TamedStanceFlags.Roam | TamedStanceFlags.Follow) : Juvenile;
                if (!JuvenileProfiles.TryGetValue(prefabName, out profile))
                    JuvenileProfiles[prefabName] = profile = new TamedStanceProfile { PrefabId = prefabName, Allowed = allowed,
                        DefaultStance = TamedStance.Roam, Locomotion = locomotion,
                        CombatRole = TamedCombatRole.AvoidCombat, Juvenile = true };
                return profile;
            }
            if (Profiles.TryGetValue(prefabName, out profile)) return profile;
            // Names with this prefix get the full land combat mask, and the profile is built on
            // every call rather than stored.
            if (prefabName.StartsWith("Skeleton_Friendly_Variant_", StringComparison.OrdinalIgnoreCase))
                return Create(prefabName, LandCombat, TamedLocomotion.Land, TamedCombatRole.Combat, false, false);
            return null;
        }

        internal static bool IsManaged(Tameable tameable) { return Resolve(tameable) != null; }
        private static void AddLandCombat(string id) { Add(id, LandCombat, TamedLocomotion.Land, TamedCombatRole.Combat, false); }
        private static void AddLandPassive(string id) { Add(id, LandPassive, TamedLocomotion.Land, TamedCombatRole.AvoidCombat, false); }

        internal static string GetDiagnosticStatus(string prefabName, Tameable tameable, TamedStanceProfile profile)
        {
            if (string.Equals(prefabName, "Placeable_HardRock", StringComparison.OrdinalIgnoreCase)) return "IGNORED_HELPER";
            // The checks run in order, so the helper prefab is reported even when a profile is
            // passed. A fallback is reported before the stationary and role checks.
            if (profile == null) return tameable != null ? "UNMANAGED_TAMEABLE" : "NO_TAMEABLE";
            if (tameable != null && FallbackProfiles.ContainsKey(prefabName)) return "MANAGED_SAFE_FALLBACK";
            if (profile.Stationary) return "MANAGED_STATIONARY";
            CreatureRole role = CreatureRoleRegistry.Resolve(prefabName,
                tameable != null ? tameable.GetComponent<Character>() : null);
            if (role == CreatureRole.Summon) return "MANAGED_SUMMON";
            if (role == CreatureRole.Minion) return "MANAGED_MINION";
            return "MANAGED";
        }

        internal static bool HasMultipleStances(TamedStanceProfile profile)
        {
            if (profile == null) return false;
            int flags = (int)profile.Allowed;
            // flags & (flags - 1) clears the lowest set bit, so a nonzero result means two or more
            // stances. Roam|Stay is 3, and 3 & 2 = 2, so it is true. Guard alone is 8, and 8 & 7 =
            // 0, so it is false.
            return flags != 0 && (flags & (flags - 1)) != 0;
        }

        private static void Add(string id, TamedStanceFlags allowed, TamedLocomotion locomotion,
            TamedCombatRole role, bool juvenile)
        {
            Add(id, allowed, locomotion, role, juvenile, false);
        }

        private static void Add(string id, TamedStanceFlags allowed, TamedLocomotion locomotion,
            TamedCombatRole role, bool juvenile, bool stationary)
        {
            Profiles[id] = Create(id, allowed, locomotion, role, juvenile, stationary);
        }

        private static TamedStanceProfile Create(string id, TamedStanceFlags allowed,
            TamedLocomotion locomotion, TamedCombatRole role, bool juvenile, bool stationary)
        {
            // Stationary profiles default to Guard, and all others default to Roam.
            return new TamedStanceProfile { PrefabId = id, Allowed = allowed,
                DefaultStance = stationary ? TamedStance.Guard : TamedStance.Roam,
                Locomotion = locomotion, CombatRole = role, Juvenile = juvenile, Stationary = stationary };
        }
    }
}
