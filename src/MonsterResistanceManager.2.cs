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
        /// Runs once, before the first use of any static member of the class. An exception thrown
        /// here leaves the whole type unusable for the rest of the process, so any key or helper
        /// failure in this body disables every lookup.
        /// </summary>
        static MonsterResistanceManager()
        {
            // The dictionary is assigned first because the AddPreset and AddPresets calls further
            // down in this constructor write into it. OrdinalIgnoreCase makes "troll" and "Troll"
            // the same key. The collection initializer adds entries with Add, so two keys here
            // that differ only by letter case would throw and abort the type initializer.
            _presets = new Dictionary<string, HitData.DamageModifiers>(StringComparer.OrdinalIgnoreCase)
            {
                { "BonemassWisp_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)3) },

                { "YagluthWisp_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4) },

                { "TentaRootSlow_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)3, (HitData.DamageModifier)0) },

                { "FrostbjornBrown_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5) },

                { "MossRootStatic_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },

                { "FrostDrake_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1) },

                { "WildWisp_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)5) },
                { "CorpseCollector_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "CrabSea_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5) },
                { "CrabForest_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)5) },
                { "CrabStone_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },

                { "Ashdrake_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0) },
                { "Stormdrake_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)5, (HitData.DamageModifier)3, (HitData.DamageModifier)8, (HitData.DamageModifier)0) },
                { "Forsaken_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },

                { "Bjorn",  CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5) },
                { "Unbjorn", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Fox_bal",   CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },
                { "LostSoul_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)5) },

                { "Troll",     CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)5) },
                { "Troll_ru",  CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)5) },
                { "TrollOutcast_bal",  CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)5) },
                { "TrollBrute_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)5) },
                { "TrollUndead_bal", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "TrollAshlands",     CreateModifiers((HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                
                { "Greydwarf_Frozen_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)7) },
                { "Greydwarf_Scorched_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)7) },
                { "goblin_skeleton_bal",   CreateModifiers((HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Stag_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0) },
                { "StagGhost_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)5) },
                
                { "Habrok_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)0) },
                { "HabrokBirb_bal",   CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1) },
                { "GiantCrow_bal",   CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)1) },
                { "GoatKid_bal",              CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)7) },
                { "NeckTadpole_bal",          CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)7) },
                { "DeerFawn_bal",             CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)7) },
                { "NeckBrute_bal",            CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)1) },
                { "Goleming_bal", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)5) },
                { "Penguin_bal",              CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },
                { "Goat_bal",  CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },
                { "Moth_bal",  CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },
                { "DarkBat_bal",  CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)5) },
                
                { "Skeleton_Hildir", CreateModifiers((HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "GoblinShaman_Hildir", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },
                { "Fenring_Cultist_Hildir", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1) },
                { "Skeleton_Hildir_nochest", CreateModifiers((HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "GoblinBruteBros_nochest", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },
                { "GoblinShaman_Hildir_nochest", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },
                { "GoblinBrute_Hildir", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },
                { "Fenring_Cultist_Hildir_nochest", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1) },
                
                { "Abomination", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)6, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)0) },
                { "Hare", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },
                { "Leech", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)1) },
                { "Charred_Archer", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Charred_Melee", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Charred_Mage", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)3, (HitData.DamageModifier)8) },
                { "Charred_Twitcher", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },

                { "Surtling", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)0) },
                { "Dragon", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)7) },
                { "GoblinKing", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)3, (HitData.DamageModifier)8) },
                { "GoblinBrute", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8) },
                { "GoblinShaman", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7) },
                { "Goblin", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0) },

                { "Draugr_Elite", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "DraugrArcher", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Draugr_Ranged", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Draugr_Archer", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Draugr", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },

                { "Skeleton_Poison", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Skeleton", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Skeleton_NoArcher", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },

                { "gd_king",   CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)5) },
                { "MossRoot_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },
                { "Greydwarf_Crusher_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)5) },
                { "Greydwarf_Moss_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)5) },
                { "GreylingBeeKeeper_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },
                { "GreylingElite_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7) },

                { "Greydwarf_Elite", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)5) },
                { "Greyling", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7) },
                { "Greydwarf", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)1) },
                { "Greydwarf_Shaman", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)5) },
                { "Deer", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0) },
                { "Hatchling", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1) },
                { "BlobElite", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)3, (HitData.DamageModifier)0) },
                { "Blob", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)8) },

                { "DvergerMage", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)5) },
                { "DvergerMageFire", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)5) },
                { "DvergerMageIce", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)5) },
                { "DvergerMageSupport", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },
                { "Dverger", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)5) },

                { "Tick", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7) },
                { "SeekerBrood", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)0) },
                { "SeekerBrute", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1, (HitData.DamageModifier)1) },
                { "Seeker", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },
                { "SeekerQueen", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)5) },

                { "Bonemass",  CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Eikthyr",   CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)3, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },
                { "Neck",   CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)7) },
                { "BattleHog_bal",   CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)1) },
                { "Hog_bal",   CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)1) },
                { "Boar_piggy", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)7) },
                { "Boar",  CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },
                
                { "Spectre_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "GhostYagluth_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Wraith", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Disir_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Haugbui_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Ghost", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)6) },

                { "Fenring_Brute_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)1) },

                { "Ulv", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)0) },
                { "Fenring",  CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7) },
                { "Fenring_Cultist", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)1) },

                { "Bat", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)5) },
                { "Serpent",  CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)1) },

                { "Serpentling_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },
                { "BonemawSerpent",   CreateModifiers((HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)1) },
                { "Shark_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },

                { "Ell_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)8, (HitData.DamageModifier)3, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },

                { "LeechPrimal_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)1) },

                { "BlobLava_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },
                { "AshboneGiant_bal", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "MossGolem_bal", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)5) },
                { "Bloodling_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)0) },
                { "Yotun_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)5, (HitData.DamageModifier)8, (HitData.DamageModifier)8) },
                { "YotunWarrior_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)5, (HitData.DamageModifier)8, (HitData.DamageModifier)8) },
                { "Kelpie_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5, (HitData.DamageModifier)3, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)8) },

                { "Deathsquito", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7) },
                { "BlobTar",   CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)3, (HitData.DamageModifier)8) },
                { "BogWitchKvastur",  CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },
                { "Fader",     CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "FallenValkyrie",    CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)1) },
                { "Gjall",     CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1, (HitData.DamageModifier)1) },
                { "Mistile",   CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },

                { "Volture", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1) },
                { "Chicken", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },
                { "Hen", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },

                { "Lox",   CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },
                { "Lox_Calf", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)7) },

                { "Wolf",      CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)0) },
                { "Wolf_cub",  CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },

                { "Hive",   CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },
                { "TheHive",  CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },

                { "GoblinArcher",   CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0) },
                { "GoblinBruteBros",   CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },

                { "TentaRoot", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },
                { "tentacle_plant_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },
                { "staff_greenroots_tentaroot", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)7) },
                { "Asksvin",   CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)5) },
                { "Asksvin_hatchling", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5) },
                { "Morgen",   CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "Morgen_NonSleeping",   CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2) },
                { "AshlandsGolem_bal", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)5) },
                { "LeechLarva_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)5) },
                { "BjornCub_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5) },
                { "Frostbjorn_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5) },
                { "Fox_cub_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5) },
                { "PolarBear_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5) },
                { "VoltureNestling_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1) },
                { "CrowNestling_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1) },
            };
            // This starts empty and uses the same case-insensitive comparer as _presets, so
            // membership checks agree with preset lookups no matter how a name is cased.
            GeneratedCoverage = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // These names are kept apart from the preset table, and no row in this constructor
            // adds them. They must not gain a preset entry unless they are also taken out of this
            // set.
            IntentionalNativeProfiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "SeekerDrone_bal",
                "Greydwarf_Hag_bal"
            };
            // This runs after both sets and the dictionary are assigned. Until a static field is
            // assigned here it is null, so calling this any earlier would see null collections. It
            // also runs before the AddPreset calls below, so whatever baseline it records covers
            // only the initializer rows, not the aliases added afterwards.
            RegisterRuntimeCoverageBaseline();

            // Variant rows are family aliases. Keep them on the exact same resistance
            // shape as their native parent instead of relying on a weak or partial match.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1,
                (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)3,
                (HitData.DamageModifier)2), "Charred_Archer_Fader");
            // Both melee aliases reuse the Charred_Melee row value for value. One modifier object
            // is built here and shared by every name in the call.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1,
                (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)3,
                (HitData.DamageModifier)2), "Charred_Melee_Dyrnwyn", "Charred_Melee_Fader");
            // This repeats the Charred_Twitcher row exactly, so the summoned form resists the same
            // way as the native one.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1,
                (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)3,
                (HitData.DamageModifier)2), "Charred_Twitcher_Summoned");
            // Three Dverger aliases share one set of values, identical to the "Dverger" row. A
            // change to the parent row has to be copied here by hand, because nothing links the
            // two.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7,
                (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7,
                (HitData.DamageModifier)5), "DvergerAshlands", "DvergerTest", "Dverger_event");
            // This matches the "DvergerMage" row. Each mage element variant below is also matched
            // to its own parent row, not to the generic mage row.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1,
                (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)7,
                (HitData.DamageModifier)5), "DvergerMage_event");
            // This matches the "DvergerMageFire" row.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1,
                (HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)7,
                (HitData.DamageModifier)5), "DvergerMageFire_event");
            // This matches the "DvergerMageIce" row.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7,
                (HitData.DamageModifier)1, (HitData.DamageModifier)7, (HitData.DamageModifier)7,
                (HitData.DamageModifier)5), "DvergerMageIce_event");
            // This matches the "DvergerMageSupport" row.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7,
                (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)1,
                (HitData.DamageModifier)5), "DvergerMageSupport_event");
            // This alias has its own set of ten values, kept here separately from the "Troll" row
            // in the initializer.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)2,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8,
                (HitData.DamageModifier)5, (HitData.DamageModifier)1, (HitData.DamageModifier)3,
                (HitData.DamageModifier)5), "Troll_Summoned");
            // This matches the "Leech" row.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)0,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5,
                (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)3,
                (HitData.DamageModifier)1), "Leech_cave");
            // All three of these names already exist as keys in the initializer. This call
            // therefore relies on AddPresets accepting an existing key; a plain Dictionary.Add
            // would throw and abort the type initializer.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0,
                (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)2,
                (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)1,
                (HitData.DamageModifier)7), "TentaRoot", "tentacle_plant_bal", "staff_greenroots_tentaroot");
            // Every Skeleton variant name, plus Skeleton_Friendly, shares the "Skeleton" row
            // values. Adding a new variant means extending this list. Because the dictionary is
            // keyed by exact name and ignores only letter case, a name spelled differently here
            // will not match.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0,
                (HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)3,
                (HitData.DamageModifier)2),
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
            // These NoArcher variants copy the "Skeleton_NoArcher" row. That row differs from the
            // plain Skeleton row in one position, so the two lists must not be merged.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0,
                (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3,
                (HitData.DamageModifier)2),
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
            // These Poison variants copy the "Skeleton_Poison" row. The list is shorter than the
            // plain Skeleton list, and the names it leaves out have no alias here.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7,
                (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)3,
                (HitData.DamageModifier)2),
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
            // These Draugr variants copy the "Draugr" row, which is also identical to
            // "DraugrArcher", "Draugr_Ranged" and "Draugr_Archer".
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1,
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3,
                (HitData.DamageModifier)2),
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
            // The ranged variants use the same ten values as the plain Draugr variants but stay in
            // a separate call, so each family can be changed on its own.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1,
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3,
                (HitData.DamageModifier)2),
                "Draugr_Ranged_Variant_Archer", "Draugr_Ranged_Variant_Firestarter",
                "Draugr_Ranged_Variant_Sharpshooter", "Draugr_Ranged_Variant_Coldblood",
                "Draugr_Ranged_Variant_Soulpiercer", "Draugr_Ranged_Variant_Cleric",
                "Draugr_Ranged_Variant_Venomancer", "Draugr_Ranged_Variant_Cultist",
                "Draugr_Ranged_Variant_Cryomancer");
            // These Elite variants copy the "Draugr_Elite" row, not the base Draugr row.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1,
                (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)3,
                (HitData.DamageModifier)2),
                "Draugr_Elite_Variant_Bonebreaker", "Draugr_Elite_Variant_Swordmaster",
                "Draugr_Elite_Variant_Executioner", "Draugr_Elite_Variant_Warrior",
                "Draugr_Elite_Variant_Bruiser", "Draugr_Elite_Variant_Solider",
                "Draugr_Elite_Variant_Thug", "Draugr_Elite_Variant_Sailor",
                "Draugr_Elite_Variant_Reaper", "Draugr_Elite_Variant_Frozenhammer",
                "Draugr_Elite_Variant_Blackblade", "Draugr_Elite_Variant_Soulcalibur",
                "Draugr_Elite_Variant_Splasher", "Draugr_Elite_Variant_Cultist",
                "Draugr_Elite_Variant_Mage", "Draugr_Elite_Variant_Reaver");
            // "GoblinArcher" already exists as an initializer key with these values, so this call
            // also depends on AddPresets tolerating an existing key. The Goblin and GoblinArcher
            // variant names share the "Goblin" row values.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0,
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)0),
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
            // "GoblinBruteBros" is already an initializer key, so this again depends on AddPresets
            // accepting an existing key. GoblinCheftain_bal receives the same values.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)7, (HitData.DamageModifier)1, (HitData.DamageModifier)1,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0,
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)5), "GoblinBruteBros", "GoblinCheftain_bal");
            // These GoblinShaman variants use their own set of ten values, written here rather
            // than taken from the "GoblinShaman" row.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7,
                (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)1,
                (HitData.DamageModifier)5),
                "GoblinShaman_Variant_Pyromancer", "GoblinShaman_Variant_Cryomancer",
                "GoblinShaman_Variant_Thundercaller", "GoblinShaman_Variant_Venomancer",
                "GoblinShaman_Variant_Cultist", "GoblinShaman_Variant_Mage");
            // BlobFrost has no initializer row, so this call is its only source.
            AddPreset("BlobFrost", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)8, (HitData.DamageModifier)3, (HitData.DamageModifier)8));
            // "BlobLava" is a separate key from "BlobLava_bal" in the initializer, even though the
            // two carry the same values.
            AddPreset("BlobLava", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)5));
            // "BlobTar" is already an initializer key with the same values, so this line depends
            // on AddPreset accepting an existing key.
            AddPreset("BlobTar", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)3, (HitData.DamageModifier)8));
            // "Asksvin" and "Asksvin_hatchling" are already initializer keys with the same values.
            AddPreset("Asksvin", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)5));
            AddPreset("Asksvin_hatchling", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5));
            // "BogWitchKvastur" is already an initializer key. This call passes a different set of
            // values, so the entry that ends up in the table depends on how AddPreset treats an
            // existing key.
            AddPreset("BogWitchKvastur", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5));
            // Kvastur_bal gets the same values as the BogWitchKvastur call directly above.
            AddPreset("Kvastur_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5));
            // Both names are already initializer keys with these same values.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)8,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0,
                (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)0,
                (HitData.DamageModifier)5), "Chicken", "Hen");
            // "Deathsquito" is already an initializer key. Deathsquito_bal is new and gets the
            // same values.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2,
                (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)7,
                (HitData.DamageModifier)7), "Deathsquito", "Deathsquito_bal");
            // This re-adds an existing initializer key with the same values.
            AddPreset("Fader", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            // "FallenValkyrie" is already an initializer key. The values here differ from that
            // row, so the result depends on how AddPreset treats an existing key.
            AddPreset("FallenValkyrie", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)1));
            // This re-adds an existing initializer key with the same values.
            AddPreset("Gjall", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1, (HitData.DamageModifier)1));
            // Both names are already initializer keys. Hive's row in the initializer differs from
            // these values.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0,
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)5), "Hive", "TheHive");
            // This re-adds an existing initializer key with the same values.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)8,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2,
                (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)1,
                (HitData.DamageModifier)7), "Lox");
            // This re-adds an existing initializer key with the same values.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2,
                (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)0,
                (HitData.DamageModifier)7), "Lox_Calf");
            // "Mistile" is already an initializer key. The values here differ from that row.
            AddPreset("Mistile", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5));
            // Both names are already initializer keys with the same values.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)5,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8,
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3,
                (HitData.DamageModifier)2), "Morgen", "Morgen_NonSleeping");
            // "StoneGolem" is a new key. Its values equal the "Goleming_bal" row.
            AddPreset("StoneGolem", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)5));
            // This re-adds an existing initializer key with the same values.
            AddPreset("Volture", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1));
            // This and the next line re-add initializer keys with the same values.
            AddPreset("VoltureNestling_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1));
            AddPreset("CrowNestling_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)8, (HitData.DamageModifier)1));
            // "Wolf" and "Wolf_cub" are already initializer keys with the same values.
            AddPreset("Wolf", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)0));
            AddPreset("Wolf_cub", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)5));
            // This re-adds an existing initializer key with the same values.
            AddPreset("AshlandsGolem_bal", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)5));
            // "LeechLarva_bal" is already an initializer key. The value in the ninth position
            // differs from that row.
            AddPreset("LeechLarva_bal", CreateModifiers((HitData.DamageModifier)7, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5));
            // This line and the ones through PolarBear_bal re-add initializer keys with the same
            // values.
            AddPreset("BjornCub_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5));
            AddPreset("Frostbjorn_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5));
            AddPreset("Fox_cub_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5));
            AddPreset("PolarBear_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)5));
            AddPreset("TrollFrost", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Barka", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)3, (HitData.DamageModifier)3));
            AddPreset("JotunWarrior", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)4));
            AddPreset("JotunWitch", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)3));
            // The values are built once and held in a local so that all three Moose names receive
            // the same object from a single CreateModifiers call.
            var moose = CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)0,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2,
                (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)3);
            AddPresets(moose, "Moose", "Moose_calf", "Moose_spiritcaller");
            // Every one of the ten positions uses the same value, so the modifier is identical for
            // each damage kind.
            AddPreset("ShadowPerson", CreateModifiers((HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)4));
            // The local is used only for "Seal". Seal_Pup on the next line builds its own values,
            // which differ in the sixth position.
            var seal = CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2,
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)3);
            AddPreset("Seal", seal);
            AddPreset("Seal_Pup", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Elaking", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("ElakingMole", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            // Both Deep North names share a single modifier set.
            AddPresets(CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0,
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0,
                (HitData.DamageModifier)3), "DvergerDeepNorth", "GoblinDeepNorth");
            AddPreset("FallenWarrior", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            // One shared set serves both BlobMork and its mini form.
            var blobMork = CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)1,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1,
                (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)3,
                (HitData.DamageModifier)0);
            AddPresets(blobMork, "BlobMork", "BlobMorkMini");
            AddPreset("Frysling", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)3));
            AddPreset("Deer_White", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("FrostWisp", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            AddPreset("Ghost_old", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            AddPreset("Tendril", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Bjorn_spiritcaller", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)8, (HitData.DamageModifier)1));
            AddPreset("Boar_spiritcaller", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)1));
            AddPreset("Wolf_spiritcaller", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)8, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)7, (HitData.DamageModifier)1));
            AddPreset("Aspect_Bonemass", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Aspect_Eikthyr", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0));
            AddPreset("Aspect_Elder", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)6, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)3));
            AddPreset("Aspect_Fader", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Aspect_Moder", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Aspect_SeekerQueen", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Aspect_TentaRoot", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Aspect_Yagluth", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Bat_Swamp", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            AddPreset("Bjorn_sleeping", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("BlobAspect", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Draugr_Elite_sleeping", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Draugr_Ranged_sleeping", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Draugr_sleeping", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("ElakingLantern", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Ghost_sleeping", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            AddPreset("Ghost_Void", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            AddPreset("Goblin_Gem", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Greydwarf_Frozen", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)6, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)3));
            AddPreset("Greydwarf_Shaman_Frozen", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)6, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)3));
            AddPreset("JotunWarriorDualWield", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)4));
            AddPreset("Skeleton_aspect", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_DeepNorth", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_Meadows", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_Meadows_noarcher", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            // "Skeleton_Mountains" and the other regional Skeleton names are added again further
            // down with the same values. A second call for the same name must be accepted by
            // AddPreset, or it would fail the type initializer.
            AddPreset("Skeleton_Mountains", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_Mountains_noarcher", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_Swamps", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_Swamps_noarcher", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Tendril_back", CreateModifiers((HitData.DamageModifier)3, (HitData.DamageModifier)3, (HitData.DamageModifier)3, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)3, (HitData.DamageModifier)3, (HitData.DamageModifier)3, (HitData.DamageModifier)3));
            AddPreset("TentaRoot_wild", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Troll_sleeping", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Writhan", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Ulv_minion", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)0));
            AddPreset("tentacle_minion", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Charred_Twitcher_minion", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)5, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            AddPreset("Ghost_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            AddPreset("SkeletonElite_bal", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Greydwarf_Guardian_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)6, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)3));
            AddPreset("GiantBat_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            AddPreset("BlobAcid_bal", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Elk_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)7, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)5));
            AddPreset("CorruptedWisp_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Bunny_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("BullFrog_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)3));
            AddPreset("SerpentBlood_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)5, (HitData.DamageModifier)3));
            AddPreset("SerpentlingBlood_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)3));
            AddPreset("DeepSeaSerpent_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)1));
            AddPreset("ElkCalf_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("GiantSnake_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)2, (HitData.DamageModifier)5, (HitData.DamageModifier)1));
            AddPreset("BoarUndead_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("WolfUndead_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("HatchlingUndead_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Wyvern_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)8, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)0));
            AddPreset("Varsvin_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Varsvin_Brute_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("Varsvin_Hunter_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("DragonLord_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)3, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)3));
            AddPreset("RuneBear_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)8, (HitData.DamageModifier)3, (HitData.DamageModifier)7, (HitData.DamageModifier)7, (HitData.DamageModifier)3));
            AddPreset("SeekerSpitter_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("TrollDraugr_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)3, (HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3));
            AddPreset("DarkBatPlains_bal", CreateModifiers((HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)3, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)2));
            AddPreset("Draugr_Floodplains_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Draugr_Mistfen_bal", CreateModifiers((HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            // These repeat, with the same values, the regional Skeleton and aspect entries added
            // above. Keeping the two copies identical makes the outcome the same whether AddPreset
            // keeps the first entry or the last.
            AddPreset("Skeleton_Meadows", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_Meadows_noarcher", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_Swamps", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_Swamps_noarcher", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_Mountains", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_Mountains_noarcher", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_DeepNorth", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));
            AddPreset("Skeleton_aspect", CreateModifiers((HitData.DamageModifier)2, (HitData.DamageModifier)0, (HitData.DamageModifier)1, (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)2, (HitData.DamageModifier)1, (HitData.DamageModifier)0, (HitData.DamageModifier)3, (HitData.DamageModifier)0));

            // All three FrozenKing phases share one modifier set, so every phase resists the same
            // way.
            var frozenKingPhases = CreateModifiers(
                (HitData.DamageModifier)0, (HitData.DamageModifier)0, (HitData.DamageModifier)1,
                (HitData.DamageModifier)4, (HitData.DamageModifier)4, (HitData.DamageModifier)1,
                (HitData.DamageModifier)1, (HitData.DamageModifier)1, (HitData.DamageModifier)0,
                (HitData.DamageModifier)3);
            AddPresets(frozenKingPhases, "FrozenKing", "FrozenKing_p2", "FrozenKing_p3");
        }
    }
}
