/*
 * Decides whether a creature may carry a minor mutation, rolls one at most once per networked
 * object, stores the result in that object's ZDO, and reapplies its effects wherever the object is
 * loaded. MinorMutationService holds the shared rules: eligibility from exclusion sets, creature
 * roles and boss-defeat global keys, the roll chance from level, the random choice of mutation,
 * and effect factors read from config. MinorMutationRuntime is a per-creature component that polls
 * from Update. The owner rolls and writes the schema key last; then each instance loads state from
 * the ZDO, applies speed, resistance and visual scale locally, and only the owner rescales health
 * for Robust. Minibosses bypass the global enable switch and may also carry a secondary mutation
 * read from separate ZDO keys.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SolriTia
{
    internal static class MinorMutationService
    {
        /// <summary>
        /// Written under SchemaKey as the last step of a roll. A stored value of 0 or less means no
        /// roll has been persisted yet, which is what tells Update to roll.
        /// </summary>
        internal const int SchemaVersion = 1;
        /// <summary>
        /// ZDO keys for persisted mutation state. Renaming one makes values already stored under
        /// the old key unreadable.
        /// </summary>
        internal const string SchemaKey = "BMM_MutSchema";
        internal const string TypeKey = "BMM_MutType";
        internal const string ResistanceKey = "BMM_MutResist";
        internal const string RollLevelKey = "BMM_MutLevel";
        internal const string RollChanceKey = "BMM_MutChance";
        /// <summary>
        /// BaseHealthKey and ScaledHealthKey let ApplyOwnerHealth tell whether the current max
        /// health already includes the Robust bonus.
        /// </summary>
        internal const string BaseHealthKey = "BMM_MutBaseHP";
        internal const string ScaledHealthKey = "BMM_MutScaledHP";

        /// <summary>
        /// Lazy defers the reflection scan until the first HasGlobalKey call and then reuses it.
        /// </summary>
        private static readonly System.Lazy<GlobalKeyLookup> CachedGlobalKeyLookup =
            new System.Lazy<GlobalKeyLookup>(()=>new GlobalKeyLookup());

        /// <summary>
        /// Collects every ZoneSystem instance method named GetGlobalKey that returns bool and takes
        /// one parameter, plus the m_globalKeys field, so HasGlobalKey can work with whichever of
        /// these exist.
        /// </summary>
        private sealed class GlobalKeyLookup
        {
            /// <summary>
            /// Methods and ArgumentTypes are parallel arrays: index i pairs a method with the type
            /// of its single parameter.
            /// </summary>
            internal readonly System.Reflection.MethodInfo[] Methods;
            internal readonly Type[] ArgumentTypes;
            /// <summary>
            /// Null when ZoneSystem has no m_globalKeys field; HasGlobalKey then skips the fallback
            /// scan.
            /// </summary>
            internal readonly System.Reflection.FieldInfo FallbackField;

            internal GlobalKeyLookup()
            {
                var methods = new List<System.Reflection.MethodInfo>();
                var types = new List<Type>();
                foreach (var method in typeof(ZoneSystem).GetMethods(System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Public))
                {
                    if (!string.Equals(method.Name,"GetGlobalKey",StringComparison.Ordinal)||method.ReturnType!=typeof(bool))continue;
                    var p=method.GetParameters();
                    if(p.Length!=1)continue;
                    methods.Add(method);types.Add(p[0].ParameterType);
                }
                Methods=methods.ToArray();ArgumentTypes=types.ToArray();
                FallbackField=typeof(ZoneSystem).GetField("m_globalKeys",System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Public);
            }
        }

        /// <summary>
        /// Raw config string that was last parsed into ConfigExclusions. Null forces a reparse on
        /// the next IsExcluded call.
        /// </summary>
        private static string _lastExclusionConfig;
        /// <summary>
        /// Case-insensitive prefab ids that can never mutate. GetEligibilityPolicy checks this set
        /// before any other rule.
        /// </summary>
        private static readonly HashSet<string> BuiltInExclusions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "BogWitchKvastur",
            "Kvastur_bal",
            "tentacle_plant_bal",
            "Mistile",
            "DvergerTest",
            "staff_greenroots_tentaroot",
            "Goblin_Gem",
            "FrozenKing",
            "FrozenKing_p2",
            "FrozenKing_p3",
            "Ghost_sleeping",
            "Bjorn_sleeping",
            "Troll_sleeping",
            "Draugr_sleeping",
            "Draugr_Elite_sleeping",
            "Draugr_Ranged_sleeping"
        };
        /// <summary>
        /// Filled only through RegisterMutationExclusion and cleared by Reset.
        /// </summary>
        private static readonly HashSet<string> ExternalExclusions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Rebuilt from the comma-separated MutationExcludedPrefabs setting whenever that string
        /// changes.
        /// </summary>
        private static readonly HashSet<string> ConfigExclusions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// An unbound config entry (null) counts as enabled.
        /// </summary>
        internal static bool Enabled =>
            SolriTia.Config.MonsterMayhemConfig.EnableMinorMutations == null ||
            SolriTia.Config.MonsterMayhemConfig.EnableMinorMutations.Value;

        /// <summary>
        /// Checks run in order: minibosses bypass the enable switch; players, creatures owned by
        /// OdinHorseCompatibility and all excluded prefabs are rejected; minibosses are then
        /// accepted whatever their role. Summon, minion, dummy, helper and unused roles are
        /// rejected, a non-boss FallenWarrior is always accepted, and bosses pass only when
        /// MutationsAffectBosses allows it and their defeat key is set. Anything else needs a
        /// MonsterAI, AnimalAI or Tameable component.
        /// </summary>
        internal static bool IsEligible(Character character)
        {
            if ((!Enabled&&!ProceduralMinibossService.IsMiniboss(character))||character==null||character is Player||SolriTia.Compatibility.OdinHorseCompatibility.OwnsCreature(character.gameObject))return false;
            var prefabId=GetPrefabId(character);
            if(string.IsNullOrEmpty(prefabId)||string.Equals(prefabId,"Player",StringComparison.OrdinalIgnoreCase))return false;
            // Exclusions are tested before the miniboss shortcut, so an excluded prefab never
            // mutates, even as a miniboss.
            if(IsExcluded(prefabId))return false;
            var role=CreatureRoleRegistry.Resolve(prefabId,character);
            if(ProceduralMinibossService.IsMiniboss(character))return true;
            if(role==CreatureRole.Dummy||role==CreatureRole.Helper||role==CreatureRole.Unused||role==CreatureRole.Summon||role==CreatureRole.Minion)return false;
            if(string.Equals(prefabId,"FallenWarrior",StringComparison.OrdinalIgnoreCase)&&role!=CreatureRole.Boss&&role!=CreatureRole.BossPhase&&!character.IsBoss())return true;
            if(role==CreatureRole.Boss||role==CreatureRole.BossPhase||character.IsBoss())
            {
                if (SolriTia.Config.MonsterMayhemConfig.MutationsAffectBosses != null &&
                    !SolriTia.Config.MonsterMayhemConfig.MutationsAffectBosses.Value)
                    return false;
                // Boss first-kill protection: a boss stays unmutated until the global key for its
                // defeat exists.
                return HasBossBeenDefeated(character,prefabId);
            }
            // Requires at least one of these components, which keeps props and other characters
            // without AI or taming out.
            return character.GetComponent<MonsterAI>()!=null||character.GetComponent<AnimalAI>()!=null||character.GetComponent<Tameable>()!=null;
        }

        /// <summary>
        /// Returns a diagnostic label for the character's category. The order differs from
        /// IsEligible: only built-in exclusions are checked first, and config or external
        /// exclusions come last. The enable switch, minibosses and players are not considered, so a
        /// config-excluded boss is labelled by its defeat state here even though IsEligible returns
        /// false for it.
        /// </summary>
        internal static string GetEligibilityPolicy(Character character)
        {
            if(character==null)return "INVALID";
            var prefabId=GetPrefabId(character);
            var role=CreatureRoleRegistry.Resolve(prefabId,character);
            if(BuiltInExclusions.Contains(prefabId))return "EXCLUDED_DESIGN";
            if(role==CreatureRole.Boss||role==CreatureRole.BossPhase||character.IsBoss())return HasBossBeenDefeated(character,prefabId)?"BOSS_AFTER_FIRST_DEFEAT":"BOSS_FIRST_KILL_PROTECTED";
            if(string.Equals(prefabId,"FallenWarrior",StringComparison.OrdinalIgnoreCase))return "FORCED_ALWAYS";
            if(role==CreatureRole.Summon)return "EXCLUDED_SUMMON";
            if(role==CreatureRole.Minion)return "EXCLUDED_MINION";
            if(role==CreatureRole.Dummy)return "EXCLUDED_DUMMY";
            if(role==CreatureRole.Helper||role==CreatureRole.Unused)return "EXCLUDED_TECHNICAL";
            return IsExcluded(prefabId)?"EXCLUDED_CONFIG_OR_EXTERNAL":"STANDARD";
        }

        /// <summary>
        /// True only for a FallenWarrior that is not a boss by IsBoss or by role.
        /// CalculateMutationChance01 returns 1 for it.
        /// </summary>
        internal static bool IsForcedMutation(Character character)
        {
            if(character==null||character.IsBoss())return false;
            var role=CreatureRoleRegistry.Resolve(GetPrefabId(character),character);
            return role!=CreatureRole.Boss&&role!=CreatureRole.BossPhase&&string.Equals(GetPrefabId(character),"FallenWarrior",StringComparison.OrdinalIgnoreCase);
        }

        internal static float CalculateMutationChance01(Character character)
        {
            if(IsForcedMutation(character))return 1f;
            // A null character or a level below 1 is treated as level 1, which means zero stars.
            return CalculateMutationChance01(character!=null?Mathf.Max(1,character.GetLevel()):1);
        }
        /// <summary>
        /// An empty defeat key yields false, so a boss without a resolvable key stays protected.
        /// </summary>
        private static bool HasBossBeenDefeated(Character character, string prefabId)
        {
            string key=ResolveBossDefeatKey(character,prefabId);
            return !string.IsNullOrEmpty(key)&&HasGlobalKey(key);
        }
        /// <summary>
        /// Prefers the creature's own trimmed m_defeatSetGlobalKey, taken from the Character itself
        /// when it is a Humanoid or else from a Humanoid component. For FrozenKing encounter phases
        /// it falls back to the key on the FrozenKing_p3 prefab, so every phase is gated on that
        /// final-phase key. Returns an empty string when nothing is found.
        /// </summary>
        private static string ResolveBossDefeatKey(Character character, string prefabId)
        {
            var humanoid=character as Humanoid;
            if(humanoid==null&&character!=null)humanoid=character.GetComponent<Humanoid>();
            if(humanoid!=null&&!string.IsNullOrWhiteSpace(humanoid.m_defeatSetGlobalKey))return humanoid.m_defeatSetGlobalKey.Trim();
            if(FrozenKingEncounterService.TryGetPhaseInfo(prefabId,out var info)&&ZNetScene.instance!=null)
            {
                var finalPhasePrefab=ZNetScene.instance.GetPrefab("FrozenKing_p3");
                var humanoidPrefab=finalPhasePrefab!=null?finalPhasePrefab.GetComponent<Humanoid>():null;
                if(humanoidPrefab!=null&&!string.IsNullOrWhiteSpace(humanoidPrefab.m_defeatSetGlobalKey))return humanoidPrefab.m_defeatSetGlobalKey.Trim();
            }
            return string.Empty;
        }
        /// <summary>
        /// Tries each cached GetGlobalKey overload in turn and returns on the first true result. It
        /// then scans m_globalKeys, comparing each entry's ToString to the key case-insensitively.
        /// Returns false when ZoneSystem.instance is missing or the key is blank. Any exception is
        /// swallowed and returns false; it is logged only when verbose diagnostics are on.
        /// </summary>
        private static bool HasGlobalKey(string key)
        {
            if(string.IsNullOrWhiteSpace(key)||ZoneSystem.instance==null)return false;
            try
            {
                var lookup=CachedGlobalKeyLookup.Value;
                for(int i=0;i<lookup.Methods.Length;i++)
                {
                    // A string parameter gets the key as is, and an enum parameter gets a
                    // case-insensitive Enum.Parse. An unparseable key or any other parameter type
                    // leaves converted null, and that overload is skipped.
                    var type=lookup.ArgumentTypes[i];object converted=null;
                    if(type==typeof(string))converted=key;
                    else if(type.IsEnum){try{converted=Enum.Parse(type,key,true);}catch{converted=null;}}
                    if(converted==null)continue;
                    var result=lookup.Methods[i].Invoke(ZoneSystem.instance,new object[]{converted});
                    if(result is bool b&&b)return true;
                }
                // The fallback also runs when every overload returned false, not only when none
                // exist.
                var fallback=lookup.FallbackField!=null?lookup.FallbackField.GetValue(ZoneSystem.instance) as System.Collections.IEnumerable:null;
                if(fallback!=null)foreach(var value in fallback)if(value!=null&&string.Equals(value.ToString(),key,StringComparison.OrdinalIgnoreCase))return true;
            }
            catch(Exception ex) { if (SolriTia.Config.MonsterMayhemConfig.VerboseDiagnosticLogging != null && SolriTia.Config.MonsterMayhemConfig.VerboseDiagnosticLogging.Value) Launch.LogWarning("Minor mutation boss progression gate lookup failed for key '"+key+"': "+ex.Message); }
            return false;
        }

        /// <summary>
        /// Empty for null; otherwise the object's prefab name passed through
        /// SpawnEntry.NormalizePrefabName, which the exclusion sets and role lookups are matched
        /// against.
        /// </summary>
        internal static string GetPrefabId(Character character)
        {
            return character != null ? SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(character.gameObject)) : string.Empty;
        }

        /// <summary>
        /// Chance = (base% + stars × perStar%) / 100, clamped to [0, 1], with negative settings
        /// raised to 0 and 5/5 used when the entries are unbound. With the defaults, level 3 has 2
        /// stars, so (5 + 2×5) / 100 = 0.15; level 20 gives (5 + 95) / 100 = 1, and higher levels
        /// stay clamped at 1.
        /// </summary>
        internal static float CalculateMutationChance01(int level)
        {
            var baseChance=Mathf.Max(0f,SolriTia.Config.MonsterMayhemConfig.MutationBaseChancePercent!=null?SolriTia.Config.MonsterMayhemConfig.MutationBaseChancePercent.Value:5f);
            var perStar=Mathf.Max(0f,SolriTia.Config.MonsterMayhemConfig.MutationChancePerStarPercent!=null?SolriTia.Config.MonsterMayhemConfig.MutationChancePerStarPercent.Value:5f);
            var stars=Mathf.Max(0,level-1);
            return Mathf.Clamp01((baseChance+(stars*perStar))/100f);
        }

        /// <summary>
        /// Level 1 is zero stars, and levels below 1 also give 0.
        /// </summary>
        internal static int GetStarCount(int level)
        {
            return Mathf.Max(0, level - 1);
        }

        /// <summary>
        /// Each factor property reads a percent, raises negatives to 0 and returns 1 + percent/100,
        /// so it is never below 1. The Robust default of 20 gives 1.2.
        /// </summary>
        internal static float RobustHealthFactor
        {
            get
            {
                var percent=Mathf.Max(0f,SolriTia.Config.MonsterMayhemConfig.MutationRobustHealthPercent!=null?SolriTia.Config.MonsterMayhemConfig.MutationRobustHealthPercent.Value:20f);
                return 1f+(percent/100f);
            }
        }

        /// <summary>
        /// Default of 10 gives 1.1, which GetOutgoingDamageFactor returns for Ferocious.
        /// </summary>
        internal static float FerociousDamageFactor
        {
            get
            {
                var percent=Mathf.Max(0f,SolriTia.Config.MonsterMayhemConfig.MutationFerociousDamagePercent!=null?SolriTia.Config.MonsterMayhemConfig.MutationFerociousDamagePercent.Value:10f);
                return 1f+(percent/100f);
            }
        }

        /// <summary>
        /// Default of 5 gives 1.05, which ApplySpeedFactor multiplies into every speed field.
        /// </summary>
        internal static float SwiftSpeedFactor
        {
            get
            {
                var percent=Mathf.Max(0f,SolriTia.Config.MonsterMayhemConfig.MutationSwiftSpeedPercent!=null?SolriTia.Config.MonsterMayhemConfig.MutationSwiftSpeedPercent.Value:5f);
                return 1f+(percent/100f);
            }
        }

        /// <summary>
        /// Default of 5 gives 1.05, which is multiplied into the Visual child's localScale.
        /// </summary>
        internal static float VisualScaleFactor
        {
            get
            {
                var percent=Mathf.Max(0f,SolriTia.Config.MonsterMayhemConfig.MutationVisualScalePercent!=null?SolriTia.Config.MonsterMayhemConfig.MutationVisualScalePercent.Value:5f);
                return 1f+(percent/100f);
            }
        }

        /// <summary>
        /// None is never a candidate, so this overload removes nothing from the list.
        /// </summary>
        internal static bool TryChooseMutation(Character character, out MinorMutationType mutation, out MinorMutationResistance resistance)
        { return TryChooseMutation(character,MinorMutationType.None,out mutation,out resistance); }
        /// <summary>
        /// Builds the candidates from the per-type toggles, treating unbound entries as enabled.
        /// Resistant is offered only when at least one damage type is exactly Normal. After
        /// removing the excluded type it picks uniformly; for Resistant it also picks uniformly
        /// among the Normal damage types. Returns false with None/None for a null character or when
        /// no candidate is left.
        /// </summary>
        internal static bool TryChooseMutation(Character character, MinorMutationType excluded, out MinorMutationType mutation, out MinorMutationResistance resistance)
        {
            mutation = MinorMutationType.None;
            resistance = MinorMutationResistance.None;

            if (character == null) return false;

            var candidates = new List<MinorMutationType>(4);
            if (SolriTia.Config.MonsterMayhemConfig.EnableRobustMutation == null ||
                SolriTia.Config.MonsterMayhemConfig.EnableRobustMutation.Value)
                candidates.Add(MinorMutationType.Robust);
            if (SolriTia.Config.MonsterMayhemConfig.EnableFerociousMutation == null ||
                SolriTia.Config.MonsterMayhemConfig.EnableFerociousMutation.Value)
                candidates.Add(MinorMutationType.Ferocious);
            if (SolriTia.Config.MonsterMayhemConfig.EnableSwiftMutation == null ||
                SolriTia.Config.MonsterMayhemConfig.EnableSwiftMutation.Value)
                candidates.Add(MinorMutationType.Swift);

            var normalResistance = GetNormalResistanceTypes(character.m_damageModifiers);
            if ((SolriTia.Config.MonsterMayhemConfig.EnableResistantMutation == null ||
                 SolriTia.Config.MonsterMayhemConfig.EnableResistantMutation.Value) &&
                normalResistance.Count > 0)
                candidates.Add(MinorMutationType.Resistant);

            candidates.Remove(excluded);
            if (candidates.Count == 0) return false;

            // The integer Random.Range excludes its upper bound, so the index is always within
            // 0..Count-1.
            mutation = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            if (mutation == MinorMutationType.Resistant)
                resistance = normalResistance[UnityEngine.Random.Range(0, normalResistance.Count)];
            return true;
        }

        /// <summary>
        /// Lists, in this fixed order, the eight damage types whose modifier is exactly Normal. Any
        /// other modifier, weak or resistant, leaves a type out.
        /// </summary>
        internal static List<MinorMutationResistance> GetNormalResistanceTypes(HitData.DamageModifiers modifiers)
        {
            var result = new List<MinorMutationResistance>(10);
            AddIfNormal(result, MinorMutationResistance.Blunt, modifiers.m_blunt);
            AddIfNormal(result, MinorMutationResistance.Slash, modifiers.m_slash);
            AddIfNormal(result, MinorMutationResistance.Pierce, modifiers.m_pierce);
            AddIfNormal(result, MinorMutationResistance.Fire, modifiers.m_fire);
            AddIfNormal(result, MinorMutationResistance.Frost, modifiers.m_frost);
            AddIfNormal(result, MinorMutationResistance.Lightning, modifiers.m_lightning);
            AddIfNormal(result, MinorMutationResistance.Poison, modifiers.m_poison);
            AddIfNormal(result, MinorMutationResistance.Spirit, modifiers.m_spirit);
            return result;
        }

        /// <summary>
        /// Raises one Normal damage type to SlightlyResistant on the local mods and assigns them
        /// back only when that field really changed. Returns false for None, for a null character,
        /// or when the chosen type is no longer Normal, for example when the same type was already
        /// raised.
        /// </summary>
        internal static bool ApplyResistanceMutation(Character character, MinorMutationResistance resistance)
        {
            if (character == null || resistance == MinorMutationResistance.None) return false;

            var mods = character.m_damageModifiers;
            bool changed = false;
            switch (resistance)
            {
                case MinorMutationResistance.Blunt: changed = RaiseNormal(ref mods.m_blunt); break;
                case MinorMutationResistance.Slash: changed = RaiseNormal(ref mods.m_slash); break;
                case MinorMutationResistance.Pierce: changed = RaiseNormal(ref mods.m_pierce); break;
                case MinorMutationResistance.Fire: changed = RaiseNormal(ref mods.m_fire); break;
                case MinorMutationResistance.Frost: changed = RaiseNormal(ref mods.m_frost); break;
                case MinorMutationResistance.Lightning: changed = RaiseNormal(ref mods.m_lightning); break;
                case MinorMutationResistance.Poison: changed = RaiseNormal(ref mods.m_poison); break;
                case MinorMutationResistance.Spirit: changed = RaiseNormal(ref mods.m_spirit); break;
            }
            if (changed) character.m_damageModifiers = mods;
            return changed;
        }

        /// <summary>
        /// Refreshes the config set first, so edits to the setting take effect on the next check.
        /// Matching is case-insensitive, and an empty id is never excluded.
        /// </summary>
        internal static bool IsExcluded(string prefabId)
        {
            RefreshConfigExclusions();
            return !string.IsNullOrEmpty(prefabId) && (
                BuiltInExclusions.Contains(prefabId) ||
                ExternalExclusions.Contains(prefabId) ||
                ConfigExclusions.Contains(prefabId));
        }

        /// <summary>
        /// Clears the external and config sets and forgets the parsed string, so the config is
        /// reparsed on the next check. Built-in exclusions are untouched.
        /// </summary>
        internal static void Reset()
        {
            ExternalExclusions.Clear();
            ConfigExclusions.Clear();
            _lastExclusionConfig = null;
        }

        /// <summary>
        /// Moves only Normal up one step; existing resistances and weaknesses are left as they are.
        /// </summary>
        private static bool RaiseNormal(ref HitData.DamageModifier value)
        {
            if (value != HitData.DamageModifier.Normal) return false;
            value = HitData.DamageModifier.SlightlyResistant;
            return true;
        }

        private static void AddIfNormal(List<MinorMutationResistance> result, MinorMutationResistance type, HitData.DamageModifier value)
        {
            if (value == HitData.DamageModifier.Normal) result.Add(type);
        }

        /// <summary>
        /// Reparses only when the raw string differs ordinally from the last one parsed. It splits
        /// on commas, trims each part and drops empty ones, so "Troll, ,Neck " becomes Troll and
        /// Neck. An unbound setting counts as an empty string; on the first call it still differs
        /// from the null cache, so the set is cleared and the empty string is stored.
        /// </summary>
        private static void RefreshConfigExclusions()
        {
            var raw = SolriTia.Config.MonsterMayhemConfig.MutationExcludedPrefabs != null
                ? SolriTia.Config.MonsterMayhemConfig.MutationExcludedPrefabs.Value
                : string.Empty;
            if (string.Equals(raw, _lastExclusionConfig, StringComparison.Ordinal)) return;

            ConfigExclusions.Clear();
            _lastExclusionConfig = raw;
            if (string.IsNullOrWhiteSpace(raw)) return;

            var parts = raw.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                var id = parts[i] != null ? parts[i].Trim() : string.Empty;
                if (!string.IsNullOrEmpty(id)) ConfigExclusions.Add(id);
            }
        }

        /// <summary>
        /// Stores the trimmed id; duplicates and case variants collapse because the set compares
        /// case-insensitively.
        /// </summary>
        public static void RegisterMutationExclusion(string prefabId)
        {
            if (!string.IsNullOrWhiteSpace(prefabId)) ExternalExclusions.Add(prefabId.Trim());
        }

        /// <summary>
        /// Removes only from the external set; built-in and config exclusions cannot be undone
        /// here.
        /// </summary>
        public static void UnregisterMutationExclusion(string prefabId)
        {
            if (!string.IsNullOrWhiteSpace(prefabId)) ExternalExclusions.Remove(prefabId.Trim());
        }
    }

    /// <summary>
    /// Per-creature component that treats the ZDO as the source of truth and applies the stored
    /// mutation once per local instance. Speed and scale multiply the creature's current values, so
    /// the flags below keep each effect from compounding on repeated calls.
    /// </summary>
    internal sealed class MinorMutationRuntime : MonoBehaviour
    {
        private Character _character;
        private ZNetView _nview;
        private string _prefabId;

        /// <summary>
        /// Guard flags: each records that its effect already ran on this instance.
        /// </summary>
        private bool _stateLoaded;
        private bool _localEffectsApplied;
        private bool _ownerHealthApplied;
        private bool _visualScaleApplied;
        private bool _resistanceApplied;
        private bool _speedApplied;

        private MinorMutationType _mutation;
        private MinorMutationResistance _resistance;
        /// <summary>
        /// Secondary mutation and resistance are read only for minibosses and stay None otherwise.
        /// </summary>
        private MinorMutationType _secondaryMutation;
        private MinorMutationResistance _secondaryResistance;
        private int _rollLevel;
        private float _rollChance;
        /// <summary>
        /// Time.time of the next Update poll.
        /// </summary>
        private float _nextAttempt;

        /// <summary>
        /// True only when the scale was actually multiplied. _visualScaleApplied is also set for
        /// minibosses, which are skipped.
        /// </summary>
        private bool _visualMutationScaleWasApplied;

        /// <summary>
        /// Loads from the ZDO on first access. Stays None while no roll has been persisted.
        /// </summary>
        internal MinorMutationType Mutation
        {
            get { EnsureStateLoaded(); return _mutation; }
        }

        internal MinorMutationResistance Resistance
        {
            get { EnsureStateLoaded(); return _resistance; }
        }

        internal string PrefabId
        {
            get { return _prefabId ?? string.Empty; }
        }

        internal int RollLevel
        {
            get { EnsureStateLoaded(); return _rollLevel; }
        }

        internal float RollChance
        {
            get { EnsureStateLoaded(); return _rollChance; }
        }

        internal bool LocalEffectsApplied
        {
            get { return _localEffectsApplied; }
        }

        internal bool OwnerHealthApplied
        {
            get { return _ownerHealthApplied; }
        }

        internal bool HasVisualMutationScaleApplied
        {
            get { return _visualMutationScaleWasApplied; }
        }

        internal bool VisualScaleApplied { get { return _visualScaleApplied; } }
        internal bool ResistanceApplied { get { return _resistanceApplied; } }

        private void Awake()
        {
            _character = GetComponent<Character>();
            _nview = GetComponent<ZNetView>();
            _prefabId = MinorMutationService.GetPrefabId(_character);
            // The first poll waits 0.25 s.
            _nextAttempt = Time.time + 0.25f;
        }

        /// <summary>
        /// Polls every 0.25 s. An ineligible creature is rechecked after 5 s. When no schema is
        /// stored, only the owner rolls; other instances wait for the synced ZDO. Once state exists
        /// it applies the local effects and, on the owner, health, then disables itself.
        /// </summary>
        private void Update()
        {
            if (Time.time < _nextAttempt) return;
            _nextAttempt = Time.time + 0.25f;

            if ((!MinorMutationService.Enabled && !ProceduralMinibossService.IsMiniboss(_character)) || _character == null || _nview == null || !_nview.IsValid()) return;

            if (!MinorMutationService.IsEligible(_character))
            {
                _nextAttempt = Time.time + 5f;
                return;
            }

            var zdo = _nview.GetZDO();
            if (zdo == null) return;

            int schema = zdo.GetInt(MinorMutationService.SchemaKey, 0);
            if (schema <= 0)
            {
                if (!_nview.IsOwner() || !MinorMutationService.IsEligible(_character)) return;
                RollAndPersist(zdo);
                // Reread because RollAndPersist has just written the schema key.
                schema = zdo.GetInt(MinorMutationService.SchemaKey, 0);
            }

            if (schema <= 0) return;

            LoadState(zdo);
            ApplyLocalEffects();

            if (_nview.IsOwner()) ApplyOwnerHealth(zdo);

            // A non-owner with Robust keeps polling every second, because ApplyOwnerHealth runs
            // only on the owner; if ownership later moves here, the health is applied.
            bool waitingForOwnerHealth = HasMutation(MinorMutationType.Robust) && !_ownerHealthApplied && !_nview.IsOwner();
            // Setting enabled to false stops Update; no further polling happens.
            if (!waitingForOwnerHealth) enabled = false;
            else _nextAttempt = Time.time + 1f;
        }
        /// <summary>
        /// Lets callers apply stored effects outside the Update schedule. It returns at once when
        /// the state is loaded and either there is no mutation, or local effects are done and
        /// health is done or not needed. It never rolls: it does nothing until a schema value is
        /// stored.
        /// </summary>
        internal void EnsureRuntimeEffects()
        {
            if(_stateLoaded&&(_mutation==MinorMutationType.None&&_secondaryMutation==MinorMutationType.None||_localEffectsApplied&&(_ownerHealthApplied||_mutation!=MinorMutationType.Robust&&_secondaryMutation!=MinorMutationType.Robust)))return;
            if(!((MinorMutationService.Enabled||ProceduralMinibossService.IsMiniboss(_character))&&_character!=null&&_nview!=null&&_nview.IsValid())||!MinorMutationService.IsEligible(_character))return;
            var zdo=_nview.GetZDO();if(zdo==null||zdo.GetInt(MinorMutationService.SchemaKey,0)<=0)return;
            if(!_stateLoaded)LoadState(zdo);
            ApplyLocalEffects();
            if(_nview.IsOwner())ApplyOwnerHealth(zdo);
        }

        /// <summary>
        /// For minibosses only. When the primary or secondary type stored in the ZDO differs from
        /// the loaded state, it resets the load, local-effect and health flags and reloads. The
        /// speed, resistance and scale flags are not reset, so effects already applied are not
        /// repeated.
        /// </summary>
        internal void EnsureForcedMinibossMutation()
        {
            if(_character==null||_nview==null||!_nview.IsValid()||!ProceduralMinibossService.IsMiniboss(_character))return;
            var zdo=_nview.GetZDO();if(zdo==null||zdo.GetInt(MinorMutationService.TypeKey,0)==0)return;
            if(!_stateLoaded||(int)_mutation!=zdo.GetInt(MinorMutationService.TypeKey,0)||(int)_secondaryMutation!=zdo.GetInt("BMM_MiniMut2Type",0)){_stateLoaded=false;_localEffectsApplied=false;_ownerHealthApplied=false;LoadState(zdo);}
            EnsureRuntimeEffects();
        }

        /// <summary>
        /// Fast path returns 1 when the state is loaded and neither mutation is Ferocious.
        /// Otherwise it requires eligibility, loads the state and returns FerociousDamageFactor,
        /// which is 1.1 by default.
        /// </summary>
        internal float GetOutgoingDamageFactor()
        {
            if(_stateLoaded&&_mutation!=MinorMutationType.Ferocious&&_secondaryMutation!=MinorMutationType.Ferocious)return 1f;
            if(!MinorMutationService.IsEligible(_character))return 1f;
            EnsureStateLoaded();
            return HasMutation(MinorMutationType.Ferocious) ? MinorMutationService.FerociousDamageFactor : 1f;
        }

        /// <summary>
        /// Makes one Random.value draw against the chance: with a chance of 0.15, a draw of 0.08
        /// picks a mutation and 0.4 stores None. None is stored too, so an unmutated creature is
        /// never rolled again. If TryChooseMutation finds no candidate, None/None is written.
        /// </summary>
        private void RollAndPersist(ZDO zdo)
        {
            int level = Mathf.Max(1, _character.GetLevel());
            float chance = MinorMutationService.CalculateMutationChance01(_character);
            MinorMutationType mutation = MinorMutationType.None;
            MinorMutationResistance resistance = MinorMutationResistance.None;
            if (UnityEngine.Random.value < chance) MinorMutationService.TryChooseMutation(_character, out mutation, out resistance);

            zdo.Set(MinorMutationService.TypeKey, (int)mutation);
            zdo.Set(MinorMutationService.ResistanceKey, (int)resistance);
            zdo.Set(MinorMutationService.RollLevelKey, level);
            zdo.Set(MinorMutationService.RollChanceKey, chance);
            // Written after the other keys, because a positive schema is what tells readers the
            // rest is present.
            zdo.Set(MinorMutationService.SchemaKey, MinorMutationService.SchemaVersion);

            // Forces the next load to pick up the values just written.
            _stateLoaded = false;
            if (mutation != MinorMutationType.None && Launch.IsVerboseDiagnosticsEnabled)
            {
                Launch.LogVerbose("Minor mutation rolled: " + _prefabId + " level=" + level + " stars=" + MinorMutationService.GetStarCount(level) + " chance=" + (chance * 100f).ToString("0.#") + "% mutation=" + mutation + (resistance != MinorMutationResistance.None ? " resistance=" + resistance : string.Empty) + ".");
            }
        }

        private void EnsureStateLoaded()
        {
            if (_stateLoaded || _nview == null || !_nview.IsValid()) return;
            var zdo = _nview.GetZDO();
            if (zdo != null && zdo.GetInt(MinorMutationService.SchemaKey, 0) > 0)
                LoadState(zdo);
        }

        /// <summary>
        /// Missing keys default to None, level 1 and chance 0.
        /// </summary>
        private void LoadState(ZDO zdo)
        {
            if (zdo == null) return;
            _mutation = (MinorMutationType)zdo.GetInt(MinorMutationService.TypeKey, (int)MinorMutationType.None);
            _resistance = (MinorMutationResistance)zdo.GetInt(MinorMutationService.ResistanceKey, (int)MinorMutationResistance.None);
            bool miniboss=ProceduralMinibossService.IsMiniboss(_character);
            _secondaryMutation=miniboss?(MinorMutationType)zdo.GetInt("BMM_MiniMut2Type",(int)MinorMutationType.None):MinorMutationType.None;
            _secondaryResistance=miniboss?(MinorMutationResistance)zdo.GetInt("BMM_MiniMut2Resist",(int)MinorMutationResistance.None):MinorMutationResistance.None;
            _rollLevel = zdo.GetInt(MinorMutationService.RollLevelKey, 1);
            _rollChance = zdo.GetFloat(MinorMutationService.RollChanceKey, 0f);
            _stateLoaded = true;
        }

        /// <summary>
        /// The secondary mutation counts only while the character is still a miniboss.
        /// </summary>
        private bool HasMutation(MinorMutationType type){ return _mutation==type||(_secondaryMutation==type&&ProceduralMinibossService.IsMiniboss(_character)); }
        /// <summary>
        /// Returns early when the primary mutation is None, so a secondary mutation takes effect
        /// only alongside a primary one.
        /// </summary>
        private void ApplyLocalEffects()
        {
            if (_localEffectsApplied || _mutation == MinorMutationType.None || _character == null) return;

            // Applied once even when both mutations are Swift, since HasMutation only reports
            // presence.
            if (HasMutation(MinorMutationType.Swift) && !_speedApplied)
            {
                ApplySpeedFactor(MinorMutationService.SwiftSpeedFactor);
                _speedApplied = true;
            }

            if (_mutation==MinorMutationType.Resistant) _resistanceApplied=MinorMutationService.ApplyResistanceMutation(_character,_resistance);
            // |= keeps the flag true if either call changed a modifier.
            if(_secondaryMutation==MinorMutationType.Resistant&&ProceduralMinibossService.IsMiniboss(_character))_resistanceApplied|=MinorMutationService.ApplyResistanceMutation(_character,_secondaryResistance);

            // Every mutation type gets the visual scale, not only Swift or Robust.
            ApplyVisualScale();

            _localEffectsApplied = true;
        }

        /// <summary>
        /// Uses the stored base only when the stored scaled value equals the current max health,
        /// meaning the bonus is already present; otherwise the current max is taken as the base.
        /// Example: max 100, health 50, factor 1.2 gives max 120 and health 60, storing base 100
        /// and scaled 120. On a later load with max 120, the base stays 100 and the target stays
        /// 120 rather than 144.
        /// </summary>
        private void ApplyOwnerHealth(ZDO zdo)
        {
            if (_ownerHealthApplied || !HasMutation(MinorMutationType.Robust) || _character == null || zdo == null) return;

            float current = Mathf.Max(1f, _character.GetMaxHealth());
            float storedBase = zdo.GetFloat(MinorMutationService.BaseHealthKey, 0f);
            float storedScaled = zdo.GetFloat(MinorMutationService.ScaledHealthKey, 0f);
            float baseHealth = storedBase;
            if (baseHealth <= 0f || storedScaled <= 0f || !Mathf.Approximately(current, storedScaled))
                baseHealth = current;

            // Keeps the same health fraction; the ratio is clamped to [0, 1], and current is at
            // least 1, so the division never divides by zero.
            float ratio = Mathf.Clamp01(_character.GetHealth() / current);
            float target = Mathf.Max(1f, baseHealth * MinorMutationService.RobustHealthFactor);
            _character.SetMaxHealth(target);
            _character.SetHealth(Mathf.Clamp(target * ratio, 0f, target));

            zdo.Set(MinorMutationService.BaseHealthKey, baseHealth);
            zdo.Set(MinorMutationService.ScaledHealthKey, target);
            _ownerHealthApplied = true;
        }

        /// <summary>
        /// Multiplies six movement speeds by the factor, which is floored at 0.01; a walk speed of
        /// 2 with 1.05 becomes 2.1.
        /// </summary>
        private void ApplySpeedFactor(float factor)
        {
            factor = Mathf.Max(0.01f, factor);
            _character.m_walkSpeed *= factor;
            _character.m_speed *= factor;
            _character.m_runSpeed *= factor;
            _character.m_swimSpeed *= factor;
            _character.m_flySlowSpeed *= factor;
            _character.m_flyFastSpeed *= factor;
        }

        /// <summary>
        /// Minibosses are marked as done without any scaling. Without a Visual child nothing is
        /// marked, but ApplyLocalEffects still sets its own flag, so that path does not retry.
        /// </summary>
        private void ApplyVisualScale()
        {
            if (_visualScaleApplied) return;
            var visual = FindVisualTransform();
            if (visual == null) return;
            if(ProceduralMinibossService.IsMiniboss(_character)){_visualScaleApplied=true;return;}
            var factor = MinorMutationService.VisualScaleFactor;
            visual.localScale = visual.localScale * factor;
            _visualMutationScaleWasApplied = true;
            _visualScaleApplied = true;
        }

        /// <summary>
        /// Returns the first transform named exactly "Visual" among the children, inactive ones
        /// included, skipping the root itself.
        /// </summary>
        private Transform FindVisualTransform()
        {
            var transforms = GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < transforms.Length; i++)
            {
                var t = transforms[i];
                if (t != null && t != transform && string.Equals(t.name, "Visual", StringComparison.Ordinal))
                    return t;
            }
            return null;
        }
    }

    /// <summary>Stored as an int under BMM_MutType; None (0) means no mutation.</summary>
    internal enum MinorMutationType
    {
        None = 0,
        /// <summary>
        /// Members are numbered implicitly, so inserting or reordering members changes what stored
        /// ints mean.
        /// </summary>
        Robust,
        Ferocious,
        Swift,
        Resistant
    }

    /// <summary>Stored as an int under BMM_MutResist; None (0) means no resistance.</summary>
    internal enum MinorMutationResistance
    {
        None = 0,
        /// <summary>
        /// Implicit numbering is persisted under ResistanceKey and BMM_MiniMut2Resist, so member
        /// order must stay fixed.
        /// </summary>
        Blunt,
        Slash,
        Pierce,
        Fire,
        Frost,
        Lightning,
        Poison,
        Spirit
    }
}
