/*
 * Builds the MonsterResistanceManager preset table once, in its static constructor: a
 * case-insensitive dictionary from name strings to HitData.DamageModifiers, where each value comes
 * from CreateModifiers with ten DamageModifier arguments in one fixed slot order. The constructor
 * first fills _presets with a large collection initializer. It then creates the GeneratedCoverage
 * and IntentionalNativeProfiles name sets and calls RegisterRuntimeCoverageBaseline. Only after
 * that does it register more rows through AddPreset (one name, one row) and AddPresets (one row
 * shared by a list of names). Many later calls name keys the initializer already holds, so the
 * final contents also depend on how those helpers treat an existing key.
 */
using HarmonyLib;
using UnityEngine;
using System;
using System.Collections.Generic;
using static HitData;

namespace SolriTia
{
    public static partial class MonsterResistanceManager
    {
        /// <summary>
        /// The CLR runs this static constructor once, before the first access to any static member
        /// of the class, so every step below finishes before other code can read _presets or the
        /// two sets. If any step throws, the type stays uninitialized and each later use of the
        /// class raises TypeInitializationException. A single bad row here therefore disables the
        /// whole manager, not just one entry. The steps run strictly top to bottom, and that order
        /// decides which rows exist when RegisterRuntimeCoverageBaseline is called.
        /// </summary>
        static MonsterResistanceManager()
        {
            // The collection initializer calls Dictionary.Add for each pair. Two keys that differ
            // only in letter case count as duplicates under OrdinalIgnoreCase and would throw
            // ArgumentException during type initialization, so a new key needs a case-insensitive
            // check against this whole list. Lookups also ignore case: a query for "troll" or
            // "TROLL" finds the "Troll" row. Each row passes ten values in a fixed slot order.
            // Slots four and five are Ignore in most rows; the crab, golem, serpent, Greydwarf and
            // TentaRoot rows are examples that break this.
            _presets = new Dictionary<string, HitData.DamageModifiers>(StringComparer.OrdinalIgnoreCase)
            {
                { "BonemassWisp_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune) },

                { "YagluthWisp_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore) },

                { "TentaRootSlow_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal) },

                { "FrostbjornBrown_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant) },

                { "MossRootStatic_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },

                { "FrostDrake_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant) },

                { "WildWisp_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant) },
                { "CorpseCollector_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "CrabSea_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant) },
                { "CrabForest_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant) },
                { "CrabStone_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },

                { "Ashdrake_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal) },
                { "Stormdrake_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal) },
                { "Forsaken_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },

                { "Bjorn",  CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant) },
                { "Unbjorn", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Fox_bal",   CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },
                { "LostSoul_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.VeryResistant) },

                { "Troll",     CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant) },
                { "Troll_ru",  CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant) },
                { "TrollOutcast_bal",  CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant) },
                { "TrollBrute_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant) },
                { "TrollUndead_bal", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "TrollAshlands",     CreateModifiers(HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                
                { "Greydwarf_Frozen_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.SlightlyResistant) },
                { "Greydwarf_Scorched_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.SlightlyResistant) },
                { "goblin_skeleton_bal",   CreateModifiers(HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Stag_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal) },
                { "StagGhost_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.VeryResistant) },
                
                { "Habrok_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal) },
                { "HabrokBirb_bal",   CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant) },
                { "GiantCrow_bal",   CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant) },
                { "GoatKid_bal",              CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant) },
                { "NeckTadpole_bal",          CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.SlightlyResistant) },
                { "DeerFawn_bal",             CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant) },
                { "NeckBrute_bal",            CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant) },
                { "Goleming_bal", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.VeryResistant) },
                { "Penguin_bal",              CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },
                { "Goat_bal",  CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },
                { "Moth_bal",  CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },
                { "DarkBat_bal",  CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.VeryResistant) },
                
                { "Skeleton_Hildir", CreateModifiers(HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "GoblinShaman_Hildir", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },
                { "Fenring_Cultist_Hildir", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant) },
                { "Skeleton_Hildir_nochest", CreateModifiers(HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "GoblinBruteBros_nochest", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },
                { "GoblinShaman_Hildir_nochest", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },
                { "GoblinBrute_Hildir", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },
                { "Fenring_Cultist_Hildir_nochest", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant) },
                
                { "Abomination", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal) },
                { "Hare", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },
                { "Leech", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Resistant) },
                { "Charred_Archer", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Charred_Melee", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Charred_Mage", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyWeak) },
                { "Charred_Twitcher", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },

                { "Surtling", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal) },
                { "Dragon", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant) },
                { "GoblinKing", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyWeak) },
                { "GoblinBrute", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak) },
                { "GoblinShaman", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant) },
                { "Goblin", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal) },

                { "Draugr_Elite", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "DraugrArcher", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Draugr_Ranged", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Draugr_Archer", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Draugr", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },

                { "Skeleton_Poison", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Skeleton", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Skeleton_NoArcher", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },

                { "gd_king",   CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant) },
                { "MossRoot_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },
                { "Greydwarf_Crusher_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant) },
                { "Greydwarf_Moss_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant) },
                { "GreylingBeeKeeper_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },
                { "GreylingElite_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant) },

                { "Greydwarf_Elite", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant) },
                { "Greyling", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant) },
                { "Greydwarf", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant) },
                { "Greydwarf_Shaman", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant) },
                { "Deer", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal) },
                { "Hatchling", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant) },
                { "BlobElite", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal) },
                { "Blob", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyWeak) },

                { "DvergerMage", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant) },
                { "DvergerMageFire", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant) },
                { "DvergerMageIce", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant) },
                { "DvergerMageSupport", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },
                { "Dverger", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant) },

                { "Tick", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant) },
                { "SeekerBrood", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal) },
                { "SeekerBrute", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant) },
                { "Seeker", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },
                { "SeekerQueen", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant) },

                { "Bonemass",  CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Eikthyr",   CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },
                { "Neck",   CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyResistant) },
                { "BattleHog_bal",   CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant) },
                { "Hog_bal",   CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant) },
                { "Boar_piggy", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant) },
                { "Boar",  CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },
                
                { "Spectre_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "GhostYagluth_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Wraith", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Disir_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Haugbui_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Ghost", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.VeryWeak) },

                { "Fenring_Brute_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant) },

                { "Ulv", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal) },
                { "Fenring",  CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant) },
                { "Fenring_Cultist", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant) },

                { "Bat", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant) },
                { "Serpent",  CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant) },

                { "Serpentling_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },
                { "BonemawSerpent",   CreateModifiers(HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant) },
                { "Shark_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },

                { "Ell_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Immune, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },

                { "LeechPrimal_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Resistant) },

                { "BlobLava_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },
                { "AshboneGiant_bal", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "MossGolem_bal", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.VeryResistant) },
                { "Bloodling_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal) },
                { "Yotun_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak) },
                { "YotunWarrior_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak) },
                { "Kelpie_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak) },

                { "Deathsquito", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant) },
                { "BlobTar",   CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyWeak) },
                { "BogWitchKvastur",  CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },
                { "Fader",     CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "FallenValkyrie",    CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant) },
                { "Gjall",     CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant) },
                { "Mistile",   CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },

                { "Volture", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant) },
                { "Chicken", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },
                { "Hen", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },

                { "Lox",   CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },
                { "Lox_Calf", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant) },

                { "Wolf",      CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal) },
                { "Wolf_cub",  CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },

                { "Hive",   CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },
                { "TheHive",  CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },

                { "GoblinArcher",   CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal) },
                { "GoblinBruteBros",   CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },

                { "TentaRoot", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },
                { "tentacle_plant_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },
                { "staff_greenroots_tentaroot", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant) },
                { "Asksvin",   CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant) },
                { "Asksvin_hatchling", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant) },
                { "Morgen",   CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "Morgen_NonSleeping",   CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak) },
                { "AshlandsGolem_bal", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.VeryResistant) },
                { "LeechLarva_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.VeryResistant) },
                { "BjornCub_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant) },
                { "Frostbjorn_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant) },
                { "Fox_cub_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant) },
                { "PolarBear_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant) },
                { "VoltureNestling_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant) },
                { "CrowNestling_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant) },
            };
            // Starts empty and uses the same case-insensitive comparer as _presets, so names kept
            // here compare the same way as dictionary keys. It is assigned before
            // RegisterRuntimeCoverageBaseline runs, so that call finds a set rather than null if
            // it refers to it.
            GeneratedCoverage = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Holds exactly two names, compared without regard to case. Neither "SeekerDrone_bal"
            // nor "Greydwarf_Hag_bal" gets a row anywhere in this constructor, so _presets holds
            // no entry for either name once construction ends.
            IntentionalNativeProfiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "SeekerDrone_bal",
                "Greydwarf_Hag_bal"
            };
            // Runs after _presets and both sets are assigned but before any AddPreset or
            // AddPresets call below. If it reads _presets, it sees only the initializer rows:
            // names such as "Kvastur_bal", "StoneGolem", "FrozenKing" or any Skeleton_Variant
            // alias are not present yet. Moving this call lower, or moving the registration block
            // above it, changes which names exist when it runs.
            RegisterRuntimeCoverageBaseline();

            // Variant rows are family aliases. Keep them on the exact same resistance
            // shape as their native parent instead of relying on a weak or partial match.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Weak), "Charred_Archer_Fader");
            // Two Charred_Melee aliases share one row that equals the initializer's
            // "Charred_Melee" entry slot for slot: Weak, SlightlyResistant, SlightlyResistant,
            // Ignore, Ignore, Resistant, Weak, Resistant, Immune, Weak. The values are written out
            // again instead of being read from the dictionary. An edit to the parent row therefore
            // has to be repeated here, or the aliases keep the old shape.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Weak), "Charred_Melee_Dyrnwyn", "Charred_Melee_Fader");
            // The row equals the initializer's "Charred_Twitcher" entry and also the
            // "Charred_Archer_Fader" row just above. "Charred_Twitcher_minion", added much further
            // down, has a different shape: Normal in slot one and VeryResistant in slot six. The
            // summoned twitcher and the minion twitcher therefore resolve to different
            // resistances.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Weak), "Charred_Twitcher_Summoned");
            // Three names map to the plain "Dverger" shape: Normal in slot one, SlightlyResistant
            // in slots two, three and six through nine, VeryResistant in slot ten. The four
            // DvergerMage event aliases that follow each copy their own mage parent instead.
            // "DvergerMage_event" does not take this row, even though its name shares the Dverger
            // prefix and the _event suffix.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.VeryResistant), "DvergerAshlands", "DvergerTest", "Dverger_event");
            // Matches "DvergerMage" in the initializer, with Resistant in slots six, seven and
            // eight and SlightlyResistant in slot nine. The fire, ice and support event rows below
            // each change one or more of slots six to nine, mirroring their own initializer
            // parents.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.VeryResistant), "DvergerMage_event");
            // Matches "DvergerMageFire". Compared with the DvergerMage row, only slot seven
            // changes, from Resistant to SlightlyResistant; slots six and eight stay Resistant.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.VeryResistant), "DvergerMageFire_event");
            // Matches "DvergerMageIce". Slots six and eight are SlightlyResistant and slot seven
            // is Resistant, the reverse of the fire row above in those three positions. Slots one
            // to five and nine to ten are the same across all four mage rows.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.VeryResistant), "DvergerMageIce_event");
            // Matches "DvergerMageSupport". Slots six to eight are SlightlyResistant and slot nine
            // rises to Resistant. Among the Dverger rows in this constructor, it is the only one
            // with slot nine above SlightlyResistant.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.VeryResistant), "DvergerMageSupport_event");
            // This alias row is not identical to its parent. It equals the initializer's "Troll"
            // entry except in slot nine, which is Immune instead of SlightlyResistant. The other
            // nine slots are unchanged: Resistant, Normal, Weak, Ignore, Ignore, SlightlyWeak,
            // VeryResistant, Resistant, VeryResistant. "Troll_ru", "TrollOutcast_bal" and
            // "TrollBrute_bal" keep the parent's SlightlyResistant.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak,
                HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune,
                HitData.DamageModifier.VeryResistant), "Troll_Summoned");
            // Equals the initializer's "Leech" and "LeechPrimal_bal" rows: VeryResistant in slot
            // six, Weak in slots seven and eight, Immune in slot nine, Resistant in slot ten. The
            // AddPreset call for "LeechLarva_bal" further down passes Resistant in slot nine, so
            // not every leech name carries the same slot-nine value.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant,
                HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Resistant), "Leech_cave");
            // All three names already hold this exact row in the initializer, so this call
            // registers identical values a second time. Whether AddPresets replaces or keeps an
            // existing entry, the stored row for these names is the same. The row is one of the
            // few with Weak in slot four, a slot it shares with the Greydwarf and MossRoot rows.
            // It also has Resistant in slot nine and SlightlyResistant in slot ten.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak,
                HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.SlightlyResistant), "TentaRoot", "tentacle_plant_bal", "staff_greenroots_tentaroot");
            // Fifty-one names share the initializer's "Skeleton" row: "Skeleton_Friendly" plus
            // fifty Skeleton_Variant names. The row has Weak in slots one and ten, SlightlyWeak in
            // slot two, VeryResistant in slot three, SlightlyResistant in slot seven and Immune in
            // slot nine. The NoArcher and Poison lists below reuse many of these suffixes but not
            // all. A suffix missing from a sub-family list gets no alias row for that sub-family.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal,
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Weak),
                "Skeleton_Friendly",
                "Skeleton_Variant_Guardian", "Skeleton_Variant_Protector", "Skeleton_Variant_Vanguard",
                "Skeleton_Variant_Defender", "Skeleton_Variant_Sentry", "Skeleton_Variant_Warden",
                "Skeleton_Variant_Archer", "Skeleton_Variant_Firestarter", "Skeleton_Variant_Sharpshooter",
                "Skeleton_Variant_Coldblood", "Skeleton_Variant_Soulpiercer", "Skeleton_Variant_Hunter",
                "Skeleton_Variant_Assassin", "Skeleton_Variant_Cutthroat", "Skeleton_Variant_Brute",
                "Skeleton_Variant_Duelist", "Skeleton_Variant_Berserker", "Skeleton_Variant_Bonebreaker",
                "Skeleton_Variant_Swordmaster", "Skeleton_Variant_Executioner", "Skeleton_Variant_Marauder",
                "Skeleton_Variant_Mercenary", "Skeleton_Variant_Fighter", "Skeleton_Variant_Warrior",
                "Skeleton_Variant_Bruiser", "Skeleton_Variant_Solider", "Skeleton_Variant_Thug",
                "Skeleton_Variant_Scout", "Skeleton_Variant_Savage", "Skeleton_Variant_Pugilist",
                "Skeleton_Variant_Corsair", "Skeleton_Variant_Sailor", "Skeleton_Variant_Stabber",
                "Skeleton_Variant_Thief", "Skeleton_Variant_Lightbringer", "Skeleton_Variant_Reaper",
                "Skeleton_Variant_Frozenhammer", "Skeleton_Variant_Icecrusher", "Skeleton_Variant_Soulshreder",
                "Skeleton_Variant_Blackblade", "Skeleton_Variant_Soulcalibur", "Skeleton_Variant_Splasher",
                "Skeleton_Variant_Pyromancer", "Skeleton_Variant_Cryomancer", "Skeleton_Variant_Thundercaller",
                "Skeleton_Variant_Venomancer", "Skeleton_Variant_Cultist", "Skeleton_Variant_Mage",
                "Skeleton_Variant_Cleric", "Skeleton_Variant_Reaver");
            // Forty-one Skeleton_NoArcher_Variant names share the initializer's
            // "Skeleton_NoArcher" row. That row differs from the plain Skeleton row only in slot
            // seven: Resistant instead of SlightlyResistant. The suffix list leaves out Archer,
            // Firestarter, Sharpshooter, Coldblood, Soulpiercer, Cryomancer, Venomancer, Cultist
            // and Cleric. A name such as "Skeleton_NoArcher_Variant_Archer" therefore gets no row
            // from this call.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Weak),
                "Skeleton_NoArcher_Variant_Guardian", "Skeleton_NoArcher_Variant_Protector",
                "Skeleton_NoArcher_Variant_Vanguard", "Skeleton_NoArcher_Variant_Defender",
                "Skeleton_NoArcher_Variant_Sentry", "Skeleton_NoArcher_Variant_Warden",
                "Skeleton_NoArcher_Variant_Hunter", "Skeleton_NoArcher_Variant_Assassin",
                "Skeleton_NoArcher_Variant_Cutthroat", "Skeleton_NoArcher_Variant_Brute",
                "Skeleton_NoArcher_Variant_Duelist", "Skeleton_NoArcher_Variant_Berserker",
                "Skeleton_NoArcher_Variant_Bonebreaker", "Skeleton_NoArcher_Variant_Swordmaster",
                "Skeleton_NoArcher_Variant_Executioner", "Skeleton_NoArcher_Variant_Marauder",
                "Skeleton_NoArcher_Variant_Mercenary", "Skeleton_NoArcher_Variant_Fighter",
                "Skeleton_NoArcher_Variant_Warrior", "Skeleton_NoArcher_Variant_Bruiser",
                "Skeleton_NoArcher_Variant_Solider", "Skeleton_NoArcher_Variant_Thug",
                "Skeleton_NoArcher_Variant_Scout", "Skeleton_NoArcher_Variant_Savage",
                "Skeleton_NoArcher_Variant_Pugilist", "Skeleton_NoArcher_Variant_Corsair",
                "Skeleton_NoArcher_Variant_Sailor", "Skeleton_NoArcher_Variant_Stabber",
                "Skeleton_NoArcher_Variant_Thief", "Skeleton_NoArcher_Variant_Lightbringer",
                "Skeleton_NoArcher_Variant_Reaper", "Skeleton_NoArcher_Variant_Frozenhammer",
                "Skeleton_NoArcher_Variant_Icecrusher", "Skeleton_NoArcher_Variant_Soulshreder",
                "Skeleton_NoArcher_Variant_Blackblade", "Skeleton_NoArcher_Variant_Soulcalibur",
                "Skeleton_NoArcher_Variant_Splasher", "Skeleton_NoArcher_Variant_Pyromancer",
                "Skeleton_NoArcher_Variant_Thundercaller", "Skeleton_NoArcher_Variant_Mage",
                "Skeleton_NoArcher_Variant_Reaver");
            // Thirty-one Skeleton_Poison_Variant names share the initializer's "Skeleton_Poison"
            // row, which has SlightlyResistant in slots six, seven and eight. Compared with the
            // plain Skeleton row, slots six and eight rise from Normal to SlightlyResistant and
            // everything else is kept. Suffixes such as Guardian and Reaver appear here, while
            // Archer, Scout, Sailor, Mage and several others do not.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Weak),
                "Skeleton_Poison_Variant_Guardian", "Skeleton_Poison_Variant_Protector",
                "Skeleton_Poison_Variant_Vanguard", "Skeleton_Poison_Variant_Defender",
                "Skeleton_Poison_Variant_Sentry", "Skeleton_Poison_Variant_Warden",
                "Skeleton_Poison_Variant_Hunter", "Skeleton_Poison_Variant_Assassin",
                "Skeleton_Poison_Variant_Cutthroat", "Skeleton_Poison_Variant_Brute",
                "Skeleton_Poison_Variant_Duelist", "Skeleton_Poison_Variant_Berserker",
                "Skeleton_Poison_Variant_Bonebreaker", "Skeleton_Poison_Variant_Swordmaster",
                "Skeleton_Poison_Variant_Executioner", "Skeleton_Poison_Variant_Marauder",
                "Skeleton_Poison_Variant_Mercenary", "Skeleton_Poison_Variant_Fighter",
                "Skeleton_Poison_Variant_Warrior", "Skeleton_Poison_Variant_Bruiser",
                "Skeleton_Poison_Variant_Solider", "Skeleton_Poison_Variant_Thug",
                "Skeleton_Poison_Variant_Savage", "Skeleton_Poison_Variant_Pugilist",
                "Skeleton_Poison_Variant_Corsair", "Skeleton_Poison_Variant_Stabber",
                "Skeleton_Poison_Variant_Thief", "Skeleton_Poison_Variant_Blackblade",
                "Skeleton_Poison_Variant_Splasher", "Skeleton_Poison_Variant_Venomancer",
                "Skeleton_Poison_Variant_Reaver");
            // Fifty Draugr_Variant names take the initializer's "Draugr" row: SlightlyWeak in slot
            // two, SlightlyResistant in slot three, Resistant in slot six, Immune in slot nine and
            // Weak in slot ten. The suffixes are the same fifty, in the same order, as the
            // Skeleton_Variant list above. Adding a suffix to one family does not add it to the
            // other.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Weak),
                "Draugr_Variant_Guardian", "Draugr_Variant_Protector", "Draugr_Variant_Vanguard",
                "Draugr_Variant_Defender", "Draugr_Variant_Sentry", "Draugr_Variant_Warden",
                "Draugr_Variant_Archer", "Draugr_Variant_Firestarter", "Draugr_Variant_Sharpshooter",
                "Draugr_Variant_Coldblood", "Draugr_Variant_Soulpiercer", "Draugr_Variant_Hunter",
                "Draugr_Variant_Assassin", "Draugr_Variant_Cutthroat", "Draugr_Variant_Brute",
                "Draugr_Variant_Duelist", "Draugr_Variant_Berserker", "Draugr_Variant_Bonebreaker",
                "Draugr_Variant_Swordmaster", "Draugr_Variant_Executioner", "Draugr_Variant_Marauder",
                "Draugr_Variant_Mercenary", "Draugr_Variant_Fighter", "Draugr_Variant_Warrior",
                "Draugr_Variant_Bruiser", "Draugr_Variant_Solider", "Draugr_Variant_Thug",
                "Draugr_Variant_Scout", "Draugr_Variant_Savage", "Draugr_Variant_Pugilist",
                "Draugr_Variant_Corsair", "Draugr_Variant_Sailor", "Draugr_Variant_Stabber",
                "Draugr_Variant_Thief", "Draugr_Variant_Lightbringer", "Draugr_Variant_Reaper",
                "Draugr_Variant_Frozenhammer", "Draugr_Variant_Icecrusher", "Draugr_Variant_Soulshreder",
                "Draugr_Variant_Blackblade", "Draugr_Variant_Soulcalibur", "Draugr_Variant_Splasher",
                "Draugr_Variant_Pyromancer", "Draugr_Variant_Cryomancer", "Draugr_Variant_Thundercaller",
                "Draugr_Variant_Venomancer", "Draugr_Variant_Cultist", "Draugr_Variant_Mage",
                "Draugr_Variant_Cleric", "Draugr_Variant_Reaver");
            // Nine Draugr_Ranged_Variant names take a row identical to "Draugr_Ranged", which is
            // itself identical to the plain "Draugr" row. The "Draugr_Ranged_sleeping" row further
            // down has a different shape: Normal in slots two, three and ten. Sleeping and variant
            // ranged names therefore resolve differently.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Weak),
                "Draugr_Ranged_Variant_Archer", "Draugr_Ranged_Variant_Firestarter",
                "Draugr_Ranged_Variant_Sharpshooter", "Draugr_Ranged_Variant_Coldblood",
                "Draugr_Ranged_Variant_Soulpiercer", "Draugr_Ranged_Variant_Cleric",
                "Draugr_Ranged_Variant_Venomancer", "Draugr_Ranged_Variant_Cultist",
                "Draugr_Ranged_Variant_Cryomancer");
            // Sixteen Draugr_Elite_Variant names match "Draugr_Elite". Compared with the plain
            // Draugr row, slot two rises from SlightlyWeak to Normal, and slots seven and eight
            // rise from Normal to SlightlyResistant. Slots six, nine and ten keep the Draugr
            // values of Resistant, Immune and Weak.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Weak),
                "Draugr_Elite_Variant_Bonebreaker", "Draugr_Elite_Variant_Swordmaster",
                "Draugr_Elite_Variant_Executioner", "Draugr_Elite_Variant_Warrior",
                "Draugr_Elite_Variant_Bruiser", "Draugr_Elite_Variant_Solider",
                "Draugr_Elite_Variant_Thug", "Draugr_Elite_Variant_Sailor",
                "Draugr_Elite_Variant_Reaper", "Draugr_Elite_Variant_Frozenhammer",
                "Draugr_Elite_Variant_Blackblade", "Draugr_Elite_Variant_Soulcalibur",
                "Draugr_Elite_Variant_Splasher", "Draugr_Elite_Variant_Cultist",
                "Draugr_Elite_Variant_Mage", "Draugr_Elite_Variant_Reaver");
            // Thirty-four names share the "Goblin" row, which is Normal in every slot except
            // Ignore in slots four and five. They are "GoblinArcher", twenty-seven Goblin_Variant
            // names and six GoblinArcher_Variant names. The initializer gives "GoblinArcher"
            // SlightlyResistant in slot three, so this call supplies a different row for a key
            // that already exists; which one lookups return depends on how AddPresets treats an
            // existing key. The GoblinArcher_Variant names follow the plain Goblin row, not that
            // initializer row.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Normal),
                "GoblinArcher", "Goblin_Variant_Guardian", "Goblin_Variant_Protector",
                "Goblin_Variant_Vanguard", "Goblin_Variant_Defender", "Goblin_Variant_Sentry",
                "Goblin_Variant_Warden", "Goblin_Variant_Archer", "Goblin_Variant_Firestarter",
                "Goblin_Variant_Sharpshooter", "Goblin_Variant_Coldblood", "Goblin_Variant_Hunter",
                "Goblin_Variant_Brute", "Goblin_Variant_Duelist", "Goblin_Variant_Berserker",
                "Goblin_Variant_Marauder", "Goblin_Variant_Mercenary", "Goblin_Variant_Fighter",
                "Goblin_Variant_Warrior", "Goblin_Variant_Bruiser", "Goblin_Variant_Solider",
                "Goblin_Variant_Thug", "Goblin_Variant_Scout", "Goblin_Variant_Corsair",
                "Goblin_Variant_Stabber", "Goblin_Variant_Thief", "Goblin_Variant_Lightbringer",
                "Goblin_Variant_Cleric", "GoblinArcher_Variant_Archer",
                "GoblinArcher_Variant_Firestarter", "GoblinArcher_Variant_Sharpshooter",
                "GoblinArcher_Variant_Coldblood", "GoblinArcher_Variant_Soulpiercer",
                "GoblinArcher_Variant_Cleric");
            // "GoblinBruteBros" already holds this exact row in the initializer.
            // "GoblinCheftain_bal" is new and is tied to the same values: SlightlyResistant in
            // slot one, Resistant in slots two and three, VeryResistant in slot ten. The
            // initializer's "GoblinBrute" row is lighter, with SlightlyResistant in slot three and
            // SlightlyWeak in slot ten, and is not used here.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.VeryResistant), "GoblinBruteBros", "GoblinCheftain_bal");
            // Six GoblinShaman_Variant names take Resistant in slot nine and VeryResistant in slot
            // ten. That is the shape of "GoblinShaman_Hildir", not of the plain "GoblinShaman"
            // initializer row, which has SlightlyResistant in both of those slots. Slots six to
            // eight are SlightlyResistant in both shapes.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.VeryResistant),
                "GoblinShaman_Variant_Pyromancer", "GoblinShaman_Variant_Cryomancer",
                "GoblinShaman_Variant_Thundercaller", "GoblinShaman_Variant_Venomancer",
                "GoblinShaman_Variant_Cultist", "GoblinShaman_Variant_Mage");
            // "BlobFrost" is a new key. It keeps the "Blob" opening of Weak, Resistant and
            // VeryResistant in slots one to three, Immune in slot nine and SlightlyWeak in slot
            // ten. It sets slot six to Weak, slot seven to Immune and slot eight to SlightlyWeak,
            // where Blob has SlightlyResistant, Weak and Weak.
            AddPreset("BlobFrost", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyWeak));
            // "BlobLava" gets the same row as "BlobLava_bal" in the initializer: Immune in slot
            // six, Weak in slot seven, Resistant in slot nine and VeryResistant in slot ten. The
            // dictionary matches whole keys only, so each spelling needs its own entry for a
            // direct lookup to succeed.
            AddPreset("BlobLava", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant));
            // The initializer already stores this identical row for "BlobTar", so this call
            // registers the same values again. Compared with "Blob", slot six becomes Weak, slot
            // seven SlightlyResistant and slot eight SlightlyWeak. The opening three slots and the
            // Immune slot nine stay the same.
            AddPreset("BlobTar", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyWeak));
            // Repeats the initializer's "Asksvin" row value for value: SlightlyResistant in slots
            // one and two, SlightlyWeak in slot three, Resistant in slot six, Weak in slot seven,
            // SlightlyResistant in slot nine and VeryResistant in slot ten.
            AddPreset("Asksvin", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant));
            // Repeats the initializer's "Asksvin_hatchling" row. Against the adult row above,
            // slots one, two and six each step down one level, and slot nine drops from
            // SlightlyResistant to Normal. Slots three, seven, eight and ten are unchanged.
            AddPreset("Asksvin_hatchling", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant));
            // The initializer's "BogWitchKvastur" row differs from this one: it has SlightlyWeak
            // in slots six and eight, Resistant in slot nine and SlightlyResistant in slot ten.
            // This call passes Normal in slots six through nine and VeryResistant in slot ten.
            // Which row ends up stored depends on how AddPreset handles a key that already exists.
            AddPreset("BogWitchKvastur", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant));
            // Gives "Kvastur_bal" the same ten values as the call above. The values are written
            // out twice rather than shared through a local, so the two names stay alike only while
            // both calls are edited together.
            AddPreset("Kvastur_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant));
            // Both names already hold this identical row in the initializer, and it also equals
            // the "Hare" row there. It has SlightlyResistant in slot one, SlightlyWeak in slots
            // two and three, SlightlyResistant in slots seven and eight, and VeryResistant in slot
            // ten.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal,
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal,
                HitData.DamageModifier.VeryResistant), "Chicken", "Hen");
            // "Deathsquito" repeats its initializer row, and "Deathsquito_bal" is added with the
            // same values. The row also equals the "Tick" entry: Weak in slots one, six, seven and
            // eight, SlightlyResistant in slots two, three, nine and ten.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak,
                HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant,
                HitData.DamageModifier.SlightlyResistant), "Deathsquito", "Deathsquito_bal");
            // "Fader" already has an initializer row with Immune in slot six. This call passes
            // Resistant there and matches the initializer row in the other nine slots, which makes
            // it identical to "Charred_Melee". The slot-six value stored for "Fader" is decided by
            // how AddPreset treats an existing key.
            AddPreset("Fader", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // The initializer's "FallenValkyrie" row has Immune in slot six and SlightlyWeak in
            // slot eight. This call has SlightlyResistant in both and the same values in the other
            // eight slots. The stored row again depends on AddPreset's handling of an existing
            // key.
            AddPreset("FallenValkyrie", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant));
            // Repeats the initializer's "Gjall" row unchanged: Weak in slots one and six,
            // SlightlyWeak in slots seven and eight, Resistant in slots nine and ten.
            AddPreset("Gjall", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant));
            // This row equals the initializer's "TheHive" entry: Normal everywhere except Ignore
            // in slots four and five and VeryResistant in slot ten. The initializer's "Hive" entry
            // differs, with Weak in slot six and Resistant in slot nine. For "Hive", the outcome
            // depends on how AddPresets handles the existing key.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.VeryResistant), "Hive", "TheHive");
            // A one-name AddPresets call that repeats the initializer's "Lox" row exactly:
            // Resistant in slot one, SlightlyWeak in slot three, Weak in slots six and eight,
            // SlightlyResistant in slots seven and ten, Resistant in slot nine.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak,
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.SlightlyResistant), "Lox");
            // Repeats the initializer's "Lox_Calf" row. Against the "Lox" row above, slots one and
            // nine drop from Resistant to Normal and every other slot is unchanged.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak,
                HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal,
                HitData.DamageModifier.SlightlyResistant), "Lox_Calf");
            // The initializer's "Mistile" row has SlightlyResistant in slots two, three and ten,
            // SlightlyWeak in slots six and seven and Resistant in slot nine. This call passes
            // Normal in slots one to three and six to nine, with VeryResistant in slot ten, the
            // same values given to "TheHive" and "BogWitchKvastur" here. The stored row depends on
            // AddPreset's handling of the existing key.
            AddPreset("Mistile", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant));
            // Both Morgen names already have this exact row in the initializer. Both share Weak in
            // slots one and ten, VeryResistant in slot three, SlightlyWeak in slot six and Immune
            // in slot nine.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak,
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Weak), "Morgen", "Morgen_NonSleeping");
            // "StoneGolem" is a new key with the same row as "Goleming_bal". It has Weak in slot
            // one and in slot five, which is Ignore in most rows. It also has VeryResistant in
            // slots three, six, seven and ten and Immune in slot nine.
            AddPreset("StoneGolem", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.VeryResistant));
            // Repeats the initializer's "Volture" row exactly. "VoltureNestling_bal" below differs
            // from it only in slot six: SlightlyResistant instead of Resistant.
            AddPreset("Volture", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant));
            // Repeats the initializer's "VoltureNestling_bal" row. Its only difference from
            // "Volture" is slot six, one step lower; slots seven to nine stay SlightlyWeak and
            // slot ten Resistant.
            AddPreset("VoltureNestling_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant));
            // Repeats the initializer's "CrowNestling_bal" row, which sets slot six to
            // SlightlyWeak where the Volture nestling has SlightlyResistant. Slots seven to nine
            // are SlightlyWeak and slot ten is Resistant in all three of these rows.
            AddPreset("CrowNestling_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant));
            // Repeats the initializer's "Wolf" row, which also equals the "Ulv" row: SlightlyWeak
            // in slots two and six, VeryResistant in slot seven, Weak in slot eight,
            // SlightlyResistant in slot nine and Normal in slot ten.
            AddPreset("Wolf", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal));
            // Repeats the initializer's "Wolf_cub" row. Compared with "Wolf", slots two and three
            // trade their Normal and SlightlyWeak values. Slot seven drops to Resistant, slot nine
            // drops to Normal, and slot ten rises to VeryResistant.
            AddPreset("Wolf_cub", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant));
            // Repeats the initializer's "AshlandsGolem_bal" row. Next to "StoneGolem", it differs
            // in slot six (Resistant instead of VeryResistant) and slot seven (Weak instead of
            // VeryResistant). It keeps the Weak slot five shared by both golem rows.
            AddPreset("AshlandsGolem_bal", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.VeryResistant));
            // The initializer stores Immune in slot nine for "LeechLarva_bal". This call passes
            // Resistant there, with the other nine slots the same. The slot-nine value in effect
            // depends on how AddPreset handles a key that already exists.
            AddPreset("LeechLarva_bal", CreateModifiers(HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant));
            // Repeats the initializer's "BjornCub_bal" row, which is identical to the "Bjorn" row:
            // Resistant in slots one, three and seven, Weak in slots six and eight, SlightlyWeak
            // in slot nine and VeryResistant in slot ten.
            AddPreset("BjornCub_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant));
            // Repeats the initializer's "Frostbjorn_bal" row. It matches "Bjorn" except slot
            // seven, which is Immune instead of Resistant, and it equals "FrostbjornBrown_bal" and
            // "PolarBear_bal" exactly.
            AddPreset("Frostbjorn_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant));
            // Repeats the initializer's "Fox_cub_bal" row, which has the same values as the adult
            // "Fox_bal" row: Resistant in slots seven and nine, Weak in slot eight, VeryResistant
            // in slot ten.
            AddPreset("Fox_cub_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant));
            // Repeats the initializer's "PolarBear_bal" row, the same values as "Frostbjorn_bal"
            // two lines above, including the Immune slot seven.
            AddPreset("PolarBear_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant));
            // "TrollFrost" is a new key and does not follow the "Troll" shape. It has Resistant in
            // slots one to three, Weak in slot five, Immune in slots six and ten, Resistant in
            // slot seven and Normal in slots eight and nine.
            AddPreset("TrollFrost", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "Barka" has Normal in slot four, one of the few rows where that slot is not Ignore
            // or Weak. It is Resistant in slots one to three, seven and eight, Weak in slot six
            // and Immune in slots nine and ten.
            AddPreset("Barka", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune));
            // "JotunWarrior" has Ignore in slot ten as well as in slots four and five, while most
            // rows put a ranked value in slot ten. "JotunWarriorDualWield" further down repeats
            // this row exactly.
            AddPreset("JotunWarrior", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Ignore));
            // "JotunWitch" shares the warrior's VeryResistant slot seven and Immune slot nine. It
            // has Normal in slot three, Weak in slot six, and Immune rather than Ignore in slot
            // ten.
            AddPreset("JotunWitch", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune));
            // Built once into a local so the three Moose names receive their row from a single
            // CreateModifiers call. The row has Resistant in slots one, two and seven, Weak in
            // slot six and Immune in slot ten.
            var moose = CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak,
                HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Immune);
            // Passing the same local for "Moose", "Moose_calf" and "Moose_spiritcaller" keeps the
            // three names on one shape. The Bjorn, Boar and Wolf spiritcaller names get their own
            // rows further down, but the Moose spiritcaller does not.
            AddPresets(moose, "Moose", "Moose_calf", "Moose_spiritcaller");
            // "ShadowPerson" is the only row in this constructor with Ignore in all ten slots.
            AddPreset("ShadowPerson", CreateModifiers(HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore));
            // Kept in a local named seal. Its only values other than Normal and the two Ignore
            // slots are Weak in slot six and Immune in slot ten.
            var seal = CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak,
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Immune);
            // Only "Seal" uses the seal local. "Seal_Pup" on the next line is built separately
            // because it differs in slot six.
            AddPreset("Seal", seal);
            // Built inline rather than from the seal local because slot six is Normal where "Seal"
            // has Weak. The result is the same ten values used for "Goblin_Gem" and "Deer_White".
            AddPreset("Seal_Pup", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "Elaking" adds Resistant in slot seven to the seal shape and keeps Weak in slot six
            // and Immune in slot ten. "ElakingLantern" below repeats this row exactly.
            AddPreset("Elaking", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "ElakingMole" equals the "Elaking" row above except slot six, which is Normal
            // instead of Weak.
            AddPreset("ElakingMole", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // Both names take Normal in every ranked slot except Immune in slot ten. The same ten
            // values recur below for "Seal_Pup", "Goblin_Gem", "Deer_White", "CorruptedWisp_bal",
            // "Bunny_bal", "ElkCalf_bal" and the three Varsvin keys. Each of those has its own
            // CreateModifiers call.
            AddPresets(CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Immune), "DvergerDeepNorth", "GoblinDeepNorth");
            // "FallenWarrior" is Resistant in slots one to three and six, Immune in slot nine and
            // Weak in slot ten; those last two slots match the Draugr rows.
            AddPreset("FallenWarrior", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // Held in a local so "BlobMork" and "BlobMorkMini" share one row. The same ten values
            // are written out again for "BlobAspect" further down.
            var blobMork = CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune,
                HitData.DamageModifier.Normal);
            // Binds both BlobMork names to the local above. Compared with "Blob", slot three drops
            // from VeryResistant to Resistant, slot six rises from SlightlyResistant to Resistant,
            // and slot ten becomes Normal.
            AddPresets(blobMork, "BlobMork", "BlobMorkMini");
            // "Frysling" is Immune in slots six, nine and ten and Weak in slot seven. Its other
            // ranked slots are Normal.
            AddPreset("Frysling", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune));
            // "Deer_White" is Normal in every ranked slot except Immune in slot ten. The
            // initializer's "Deer" row differs: it has SlightlyWeak in slots two and three and
            // Normal in slot ten.
            AddPreset("Deer_White", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "FrostWisp" has Resistant in slots one to three, Weak in slots six and ten, and
            // Immune in slots seven and nine. "Bat_Swamp", "GiantBat_bal" and "DarkBatPlains_bal"
            // below use these same values.
            AddPreset("FrostWisp", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // "Ghost_old" keeps the Resistant first three slots of the initializer's "Ghost" row
            // but sets slots six to eight to Normal and slot ten to Weak. "Ghost_sleeping",
            // "Ghost_Void" and "Ghost_bal" below repeat this row.
            AddPreset("Ghost_old", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // "Tendril" is Weak in slot six, Resistant in slot seven and Immune in slot nine, with
            // Normal in the other ranked slots. "Aspect_TentaRoot", "TentaRoot_wild" and
            // "tentacle_minion" repeat these values, which are not the initializer's "TentaRoot"
            // shape.
            AddPreset("Tendril", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Matches the initializer's "Bjorn" row except slot ten, which is Resistant instead of
            // VeryResistant. The Boar and Wolf spiritcaller rows below follow the same pattern:
            // they copy their parent and set slot ten to Resistant.
            AddPreset("Bjorn_spiritcaller", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Resistant));
            // Equals "Boar" except slot ten, which is Resistant where "Boar" has
            // SlightlyResistant.
            AddPreset("Boar_spiritcaller", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant));
            // Equals "Wolf" except slot ten. For example, slot ten reads Resistant for
            // "Wolf_spiritcaller" but Normal for "Wolf" and "Ulv".
            AddPreset("Wolf_spiritcaller", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Resistant));
            // "Aspect_Bonemass" opens like "Blob" with Weak, Resistant and VeryResistant, keeps
            // Immune in slot nine, and has VeryResistant in slot six, Weak in slot seven and
            // Normal in slot ten. It does not copy the initializer's "Bonemass" row, which starts
            // with Normal.
            AddPreset("Aspect_Bonemass", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // "Aspect_Eikthyr" is the all-Normal row, the same values as the "Goblin" shape. It
            // does not copy the initializer's "Eikthyr" row, which has Immune in slot eight.
            AddPreset("Aspect_Eikthyr", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal));
            // "Aspect_Elder" has VeryWeak in slot six, one of the few uses of VeryWeak in this
            // constructor. It also has Immune in slots nine and ten.
            AddPreset("Aspect_Elder", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune));
            // "Aspect_Fader" is Resistant in slot three and Immune in slots six and ten, with
            // Normal in the other ranked slots.
            AddPreset("Aspect_Fader", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "Aspect_Moder" is Weak in slot six and Immune in slots seven and ten, with Normal in
            // the other ranked slots.
            AddPreset("Aspect_Moder", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "Aspect_SeekerQueen" is Resistant in slot three and Immune in slot ten. It matches
            // "Aspect_Fader" except slot six, which is Normal here rather than Immune.
            AddPreset("Aspect_SeekerQueen", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // Same values as "Tendril" above. Unlike the Fader, Moder and SeekerQueen aspect rows,
            // slot ten here is Normal, not Immune.
            AddPreset("Aspect_TentaRoot", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // "Aspect_Yagluth" is VeryResistant in slot three, Resistant in slot six and Immune in
            // slot nine, with Normal in slot ten.
            AddPreset("Aspect_Yagluth", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Same values as "FrostWisp": Immune in slots seven and nine, Weak in slots six and
            // ten.
            AddPreset("Bat_Swamp", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // "Bjorn_sleeping" keeps the Bjorn opening of Resistant, Normal, Resistant, plus Weak
            // in slot six and Resistant in slot seven. It sets slots eight and nine to Normal and
            // slot ten to Immune.
            AddPreset("Bjorn_sleeping", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // Written out with the same ten values as the blobMork local instead of reusing it.
            // Editing the arguments of one does not change the other.
            AddPreset("BlobAspect", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // The three sleeping Draugr rows share Normal in slots one to three and ten, Resistant
            // in slot six and Immune in slot nine. The plain "Draugr" row instead has SlightlyWeak
            // in slot two, SlightlyResistant in slot three and Weak in slot ten.
            AddPreset("Draugr_Elite_sleeping", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Identical to "Draugr_Elite_sleeping" above, although the awake "Draugr_Ranged" and
            // "Draugr_Elite" rows differ from each other in slots two, seven and eight.
            AddPreset("Draugr_Ranged_sleeping", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Third copy of the sleeping Draugr row. "Draugr_Floodplains_bal" and
            // "Draugr_Mistfen_bal" further down carry the same values.
            AddPreset("Draugr_sleeping", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Repeats the "Elaking" row exactly, including Weak in slot six and Resistant in slot
            // seven.
            AddPreset("ElakingLantern", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // Same values as "Ghost_old": Resistant in slots one to three, Immune in slot nine,
            // Weak in slot ten.
            AddPreset("Ghost_sleeping", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // Same values as "Ghost_old" and "Ghost_sleeping", unlike the initializer's "Ghost"
            // row, which ends in VeryWeak.
            AddPreset("Ghost_Void", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // Normal in every ranked slot except Immune in slot ten, the shape also given to
            // "DvergerDeepNorth" and "GoblinDeepNorth". The plain "Goblin" row has Normal in slot
            // ten.
            AddPreset("Goblin_Gem", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "Greydwarf_Frozen" is a separate key from the initializer's "Greydwarf_Frozen_bal"
            // and has a different row. Here slots six, nine and ten are VeryWeak, Resistant and
            // Immune. The _bal row has Weak, VeryResistant and SlightlyResistant in those slots
            // and Immune in slot seven.
            AddPreset("Greydwarf_Frozen", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune));
            // Identical to "Greydwarf_Frozen" above. The dictionary matches whole keys, so the
            // initializer's "Greydwarf_Shaman" row is not what this key stores.
            AddPreset("Greydwarf_Shaman_Frozen", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune));
            // Repeats the "JotunWarrior" row, including Ignore in slot ten.
            AddPreset("JotunWarriorDualWield", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Ignore));
            // The eight Skeleton area and aspect names from here to "Skeleton_Swamps_noarcher"
            // share one row: Weak in slots one and six, Resistant in slots three and seven, Immune
            // in slot nine and Normal in slot ten. It is not the initializer's "Skeleton" row.
            // That row differs in slots two, three, six, seven and ten.
            AddPreset("Skeleton_aspect", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Same row as "Skeleton_aspect". The same key is registered again at the end of this
            // block with identical arguments.
            AddPreset("Skeleton_DeepNorth", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Registered here and again further down with identical arguments. Whether AddPreset
            // replaces or keeps an existing entry, "Skeleton_Meadows" ends with the same row.
            AddPreset("Skeleton_Meadows", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // The "_noarcher" suffix does not change the row here. In the initializer, by
            // contrast, "Skeleton_NoArcher" differs from "Skeleton" in slot seven.
            AddPreset("Skeleton_Meadows_noarcher", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Same values as the other Skeleton area rows. This key is also registered a second
            // time in the repeat run below.
            AddPreset("Skeleton_Mountains", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Same values as "Skeleton_Mountains"; here too the noarcher form keeps the shared
            // row.
            AddPreset("Skeleton_Mountains_noarcher", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Same values as the other Skeleton area rows; it is registered again with identical
            // arguments further down.
            AddPreset("Skeleton_Swamps", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Last of the first run of Skeleton area names, with the same values as
            // "Skeleton_Swamps".
            AddPreset("Skeleton_Swamps_noarcher", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // "Tendril_back" is Immune in every slot except slots four and five, which keep
            // Ignore. It is the only row in this constructor with that pattern.
            AddPreset("Tendril_back", CreateModifiers(HitData.DamageModifier.Immune, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune));
            // Same values as "Tendril". The dictionary matches whole keys, so "TentaRoot_wild"
            // does not pick up the initializer's "TentaRoot" row despite the shared prefix.
            AddPreset("TentaRoot_wild", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // "Troll_sleeping" keeps the Troll opening of Resistant, Normal and Weak, but sets
            // slots six to nine to Normal and slot ten to Immune.
            AddPreset("Troll_sleeping", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "Writhan" is Resistant in slots one and six, Weak in slot two, Immune in slot nine
            // and Normal in slot ten.
            AddPreset("Writhan", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // "Ulv_minion" has VeryResistant in slot six, Weak in slot nine and Normal in the
            // other ranked slots. The initializer's "Ulv" row puts its VeryResistant in slot seven
            // instead and has SlightlyResistant in slot nine.
            AddPreset("Ulv_minion", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal));
            // Same values as "Tendril" and "TentaRoot_wild".
            AddPreset("tentacle_minion", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // "Charred_Twitcher_minion" uses Normal in slots one and two, Resistant in slot three,
            // VeryResistant in slot six, Immune in slot nine and Weak in slot ten. The
            // "Charred_Twitcher" and "Charred_Twitcher_Summoned" rows start with Weak instead.
            AddPreset("Charred_Twitcher_minion", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // Same values as "Ghost_old", so "Ghost_bal" and the initializer's "Ghost" resolve to
            // different rows.
            AddPreset("Ghost_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // Same values as the Skeleton area rows above: Weak in slots one and six, Resistant in
            // slots three and seven.
            AddPreset("SkeletonElite_bal", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Matches "Greydwarf_Frozen" except slot nine, which is Immune instead of Resistant.
            AddPreset("Greydwarf_Guardian_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.VeryWeak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune));
            // Same values as "FrostWisp" and "Bat_Swamp".
            AddPreset("GiantBat_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // "BlobAcid_bal" keeps the Blob opening of Weak and Resistant in slots one and two. It
            // has Resistant in slot three, Weak in slot six, Resistant in slot seven and Normal in
            // slot ten.
            AddPreset("BlobAcid_bal", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // "Elk_bal" is SlightlyResistant in slot seven and VeryResistant in slot ten.
            // "ElkCalf_bal" below does not follow it: it has Normal in slot seven and Immune in
            // slot ten.
            AddPreset("Elk_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant));
            // Normal in every ranked slot except Immune in slot ten, the same values as
            // "Goblin_Gem".
            AddPreset("CorruptedWisp_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // Same values as "CorruptedWisp_bal" on the line above, written out as a separate
            // call.
            AddPreset("Bunny_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "BullFrog_bal" is Resistant in slot one, Weak in slots three and eight, and Immune
            // in slots nine and ten.
            AddPreset("BullFrog_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune));
            // "SerpentBlood_bal" is Immune in slots six and ten, Weak in slot seven and
            // VeryResistant in slot nine. "SerpentlingBlood_bal" below differs only in slot nine.
            AddPreset("SerpentBlood_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Immune));
            // Identical to "SerpentBlood_bal" except slot nine, which is Resistant instead of
            // VeryResistant.
            AddPreset("SerpentlingBlood_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Immune));
            // "DeepSeaSerpent_bal" is Resistant in slots six, seven and ten, Weak in slot eight
            // and VeryResistant in slot nine. "GiantSnake_bal" two lines down repeats it.
            AddPreset("DeepSeaSerpent_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant));
            // Normal in every ranked slot except Immune in slot ten; it does not copy the
            // "Elk_bal" row above.
            AddPreset("ElkCalf_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // Same values as "DeepSeaSerpent_bal".
            AddPreset("GiantSnake_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Weak, HitData.DamageModifier.VeryResistant, HitData.DamageModifier.Resistant));
            // "BoarUndead_bal" is Resistant in slots one and seven and Immune in slot nine.
            // "WolfUndead_bal" below differs only in slot six.
            AddPreset("BoarUndead_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Equals "BoarUndead_bal" except slot six, which is Weak instead of Normal. It does
            // not take the "Wolf" row's VeryResistant slot seven.
            AddPreset("WolfUndead_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // "HatchlingUndead_bal" is Immune in slots six and nine and Weak in slot seven. The
            // initializer's "Hatchling" row is Weak in slot six and VeryResistant in slot seven.
            AddPreset("HatchlingUndead_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // "Wyvern_bal" is Immune in slot six, SlightlyWeak in slot seven and SlightlyResistant
            // in slots eight and nine.
            AddPreset("Wyvern_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Normal));
            // The three Varsvin keys each get their own CreateModifiers call with the same values:
            // Normal throughout and Immune in slot ten. Editing one call leaves the other two
            // unchanged.
            AddPreset("Varsvin_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // Same values as "Varsvin_bal".
            AddPreset("Varsvin_Brute_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // Same values as "Varsvin_bal" and "Varsvin_Brute_bal".
            AddPreset("Varsvin_Hunter_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "DragonLord_bal" is Resistant in slot three and Immune in slots six, seven, nine and
            // ten.
            AddPreset("DragonLord_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Immune));
            // "RuneBear_bal" keeps the Bjorn Resistant slots one and three, but is Immune in slots
            // seven and ten, SlightlyWeak in slot six and SlightlyResistant in slots eight and
            // nine.
            AddPreset("RuneBear_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.SlightlyWeak, HitData.DamageModifier.Immune, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.SlightlyResistant, HitData.DamageModifier.Immune));
            // "SeekerSpitter_bal" is Resistant in slots one to three and Immune in slot ten. It
            // has none of the Weak slots that the initializer's Seeker rows carry.
            AddPreset("SeekerSpitter_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // "TrollDraugr_bal" keeps the Troll Resistant slot one but is Immune in slots six and
            // ten and Weak in slot seven.
            AddPreset("TrollDraugr_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune));
            // Same values as "FrostWisp", "Bat_Swamp" and "GiantBat_bal".
            AddPreset("DarkBatPlains_bal", CreateModifiers(HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Weak));
            // Same values as the sleeping Draugr rows: Resistant in slot six, Immune in slot nine.
            AddPreset("Draugr_Floodplains_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Same values as "Draugr_Floodplains_bal".
            AddPreset("Draugr_Mistfen_bal", CreateModifiers(HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // From here to the end of this run, the eight Skeleton area and aspect names are
            // registered a second time with the same arguments as their first calls. Whether
            // AddPreset replaces or keeps an existing entry, each of these keys ends with an
            // unchanged row.
            AddPreset("Skeleton_Meadows", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Second registration of "Skeleton_Meadows_noarcher", identical to its first.
            AddPreset("Skeleton_Meadows_noarcher", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Second registration of "Skeleton_Swamps", identical to its first.
            AddPreset("Skeleton_Swamps", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Second registration of "Skeleton_Swamps_noarcher", identical to its first.
            AddPreset("Skeleton_Swamps_noarcher", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Second registration of "Skeleton_Mountains", identical to its first.
            AddPreset("Skeleton_Mountains", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Second registration of "Skeleton_Mountains_noarcher", identical to its first.
            AddPreset("Skeleton_Mountains_noarcher", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Second registration of "Skeleton_DeepNorth", identical to its first.
            AddPreset("Skeleton_DeepNorth", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));
            // Second registration of "Skeleton_aspect", identical to its first.
            AddPreset("Skeleton_aspect", CreateModifiers(HitData.DamageModifier.Weak, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant, HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Weak, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal, HitData.DamageModifier.Immune, HitData.DamageModifier.Normal));

            // Held in a local so the three FrozenKing names share one row: Resistant in slots
            // three and six to eight, Normal in slots one, two and nine, Immune in slot ten.
            var frozenKingPhases = CreateModifiers(
                HitData.DamageModifier.Normal, HitData.DamageModifier.Normal, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Ignore, HitData.DamageModifier.Ignore, HitData.DamageModifier.Resistant,
                HitData.DamageModifier.Resistant, HitData.DamageModifier.Resistant, HitData.DamageModifier.Normal,
                HitData.DamageModifier.Immune);
            // Binds "FrozenKing", "FrozenKing_p2" and "FrozenKing_p3" to the local above. Listing
            // each name gives every form its own exact key, rather than relying on any partial
            // match against "FrozenKing". This is the last step of the constructor, so all three
            // names are present once type initialization completes.
            AddPresets(frozenKingPhases, "FrozenKing", "FrozenKing_p2", "FrozenKing_p3");
        }
    }
}
