/*
 * Describes one change to the spawn table: either an edit of an existing SpawnSystem.SpawnData or
 * a new spawn built from a matched template or from nothing. The static factories set the mode and
 * trimmed names. MatchWhere, TemplateWhere and With then fill in criteria and overrides in a
 * fluent chain. Apply later copies every override that has a value onto a SpawnData and leaves
 * unset ones alone. Shared helpers trim names, drop a trailing "(Clone)" and compare
 * case-insensitively. The log helpers pass messages through shared static switches and add a
 * project prefix when one can be read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolriTia
{
    public sealed class SpawnEntry
    {
        /// <summary>
        /// Static switches shared by all entries. LoggingEnabled gates both Log and LogWarning.
        /// InfoLoggingEnabled also gates Log, which further needs
        /// Launch.IsVerboseDiagnosticsEnabled. WarningLoggingEnabled gates only LogWarning.
        /// </summary>
        public static bool LoggingEnabled = true;
        public static bool InfoLoggingEnabled = false;
        public static bool WarningLoggingEnabled = true;
        /// <summary>
        /// Gates only the "name did not match, trying fallback" messages; the "fallback found"
        /// messages go straight to Log and its own switches.
        /// </summary>
        public static bool LogPrefabFallback = false;
        /// <summary>
        /// Unity appends this to the names of instantiated objects; NormalizePrefabName strips it
        /// so an instance name compares equal to its prefab name.
        /// </summary>
        private const string CloneSuffix = "(Clone)";

        /// <summary>
        /// Decides which ApplyEntries pass in SpawnerBuilder handles the entry: edits run before
        /// additions.
        /// </summary>
        public SpawnEntryMode Mode;

        /// <summary>
        /// Edit-mode lookup keys. GetDescription and the log messages present MatchSpawnName as the
        /// m_name searched for and MatchPrefabName as the prefab-name fallback.
        /// </summary>
        public string MatchSpawnName;
        public string MatchPrefabName;

        /// <summary>
        /// TargetPrefabName is the prefab given to an added spawn. A non-blank SpawnName is written
        /// to m_name by Apply and wins in GetOutputSpawnName.
        /// </summary>
        public string TargetPrefabName;
        public string SpawnName;

        /// <summary>
        /// Select the SpawnData an addition starts from; when both are blank, HasTemplate is false
        /// and ApplyAdd starts from a new SpawnData.
        /// </summary>
        public string TemplateSpawnName;
        public string TemplatePrefabName;

        /// <summary>
        /// Each nullable override from here on is written by Apply only when it has a value, so
        /// null means keep the spawn's current value.
        /// </summary>
        public bool? Enabled;
        public bool? DevDisabled;

        public global::Heightmap.Biome? Biome;
        public global::Heightmap.BiomeArea? BiomeArea;

        public int? MaxSpawned;
        public float? SpawnInterval;
        public float? SpawnChance;

        public float? SpawnDistance;
        public float? SpawnRadiusMin;
        public float? SpawnRadiusMax;

        /// <summary>
        /// Each value has its own "set" flag because null is a value worth writing. Assigning null
        /// through the property still marks it set, and Apply then writes null to the spawn. If the
        /// property is never assigned, the spawn keeps its own value.
        /// </summary>
        private string _requiredGlobalKey;
        private bool _requiredGlobalKeySet;
        private string _requiredPersistentEvent;
        private bool _requiredPersistentEventSet;

        public string RequiredGlobalKey
        {
            get { return _requiredGlobalKey; }
            set
            {
                _requiredGlobalKey = value;
                _requiredGlobalKeySet = true;
            }
        }

        public string RequiredPersistentEvent
        {
            get { return _requiredPersistentEvent; }
            set
            {
                _requiredPersistentEvent = value;
                _requiredPersistentEventSet = true;
            }
        }

        /// <summary>
        /// ApplyAdd reads this: without an override, the persistent event copied from the template
        /// is cleared before Apply runs.
        /// </summary>
        internal bool HasRequiredPersistentEventOverride
        {
            get { return _requiredPersistentEventSet; }
        }

        /// <summary>
        /// Either a true ClearRequiredEnvironments or a non-null RequiredEnvironments makes Apply
        /// replace the spawn's list with a new one. With only the clear flag set, the list ends up
        /// empty.
        /// </summary>
        public bool ClearRequiredEnvironments;
        public string[] RequiredEnvironments;

        public int? GroupSizeMin;
        public int? GroupSizeMax;
        public float? GroupRadius;

        public bool? SpawnAtNight;
        public bool? SpawnAtDay;

        public float? MinAltitude;
        public float? MaxAltitude;

        public float? MinTilt;
        public float? MaxTilt;

        public bool? InForest;
        public bool? OutsideForest;

        public bool? InLava;
        public bool? OutsideLava;

        public bool? CanSpawnCloseToPlayer;
        public bool? InsidePlayerBase;

        public float? MinOceanDepth;
        public float? MaxOceanDepth;

        public bool? HuntPlayer;

        public float? GroundOffset;
        public float? GroundOffsetRandom;

        public float? MinDistanceFromCenter;
        public float? MaxDistanceFromCenter;

        public int? MaxLevel;
        public int? MinLevel;
        public float? LevelUpMinCenterDistance;
        public float? OverrideLevelupChance;

        public bool? Foldout;

        /// <summary>
        /// Extra filters passed to the cache lookup along with the names; a fresh
        /// SpawnMatchCriteria has no constraints.
        /// </summary>
        public SpawnMatchCriteria MatchCriteria = new SpawnMatchCriteria();
        public SpawnMatchCriteria TemplateCriteria = new SpawnMatchCriteria();

        /// <summary>
        /// Per-entry switches for the warning helpers; a missing template stays silent unless
        /// WarnIfTemplateMissing is turned on.
        /// </summary>
        public bool WarnIfTemplateMissing = false;
        public bool WarnIfTargetPrefabMissing = true;
        public bool WarnIfEditTargetMissing = true;

        /// <summary>
        /// Invoked as the final step of Apply, after every field override, so it sees those values
        /// and can overwrite them.
        /// </summary>
        public Action<SpawnSystem.SpawnData> Configure;

        /// <summary>
        /// Private so entries come only from the factories, which always set Mode.
        /// </summary>
        private SpawnEntry()
        {
        }

        /// <summary>
        /// The one trimmed name serves both as the m_name to match and as the prefab fallback.
        /// </summary>
        public static SpawnEntry Edit(string matchSpawnName)
        {
            return new SpawnEntry
            {
                Mode = SpawnEntryMode.EditExisting,
                MatchSpawnName = NormalizeName(matchSpawnName),
                MatchPrefabName = NormalizeName(matchSpawnName)
            };
        }

        public static SpawnEntry Edit(string matchSpawnName, string matchPrefabName)
        {
            return new SpawnEntry
            {
                Mode = SpawnEntryMode.EditExisting,
                MatchSpawnName = NormalizeName(matchSpawnName),
                MatchPrefabName = NormalizeName(matchPrefabName)
            };
        }

        /// <summary>
        /// The one template name serves both the m_name lookup and the prefab fallback.
        /// </summary>
        public static SpawnEntry Add(string targetPrefabName, string templateName)
        {
            return new SpawnEntry
            {
                Mode = SpawnEntryMode.AddFromTemplate,
                TargetPrefabName = NormalizeName(targetPrefabName),
                TemplateSpawnName = NormalizeName(templateName),
                TemplatePrefabName = NormalizeName(templateName)
            };
        }

        /// <summary>
        /// Unlike the two-argument Add, the template lookup keys come from separate arguments:
        /// spawnName is the template m_name, baseId is the template prefab, and id is the target
        /// prefab.
        /// </summary>
        public static SpawnEntry Add(
            string id,
            string baseId,
            string spawnName)
        {
            return new SpawnEntry
            {
                Mode = SpawnEntryMode.AddFromTemplate,
                TargetPrefabName = NormalizeName(id),
                TemplateSpawnName = NormalizeName(spawnName),
                TemplatePrefabName = NormalizeName(baseId)
            };
        }

        /// <summary>
        /// Sets no template names, so ApplyAdd builds a new SpawnData and puts it in the cache's
        /// first usable list.
        /// </summary>
        public static SpawnEntry AddScratch(string targetPrefabName)
        {
            return new SpawnEntry
            {
                Mode = SpawnEntryMode.AddFromTemplate,
                TargetPrefabName = NormalizeName(targetPrefabName)
            };
        }

        /// <summary>
        /// A null setup is ignored; returning this lets calls be chained after a factory.
        /// </summary>
        public SpawnEntry MatchWhere(Action<SpawnMatchCriteria> setup)
        {
            if (setup != null)
                setup(MatchCriteria);

            return this;
        }

        public SpawnEntry TemplateWhere(Action<SpawnMatchCriteria> setup)
        {
            if (setup != null)
                setup(TemplateCriteria);

            return this;
        }

        /// <summary>
        /// Runs setup on the entry itself, which is where the override fields are usually filled
        /// in.
        /// </summary>
        public SpawnEntry With(Action<SpawnEntry> setup)
        {
            if (setup != null)
            {
                setup(this);
            }

            return this;
        }

        public bool HasTemplate()
        {
            return
                !IsNullOrWhiteSpace(TemplateSpawnName) ||
                !IsNullOrWhiteSpace(TemplatePrefabName);
        }

        public bool HasEditTarget()
        {
            return
                !IsNullOrWhiteSpace(MatchSpawnName) ||
                !IsNullOrWhiteSpace(MatchPrefabName);
        }

        /// <summary>
        /// Priority is SpawnName, then TargetPrefabName, then MatchSpawnName, and an empty string
        /// if none is set. Example: Add("Wolf_Elite", "Wolf") with no SpawnName gives "Wolf_Elite".
        /// Edit("Troll") gives "Troll", because TargetPrefabName is null in edit mode.
        /// </summary>
        public string GetOutputSpawnName()
        {
            if (!IsNullOrWhiteSpace(SpawnName))
            {
                return SpawnName.Trim();
            }

            if (!IsNullOrWhiteSpace(TargetPrefabName))
            {
                return TargetPrefabName.Trim();
            }

            if (!IsNullOrWhiteSpace(MatchSpawnName))
            {
                return MatchSpawnName.Trim();
            }

            return string.Empty;
        }

        /// <summary>
        /// Used in failure warnings; SafeValue shows blank fields as &lt;empty&gt; so the message
        /// always shows every slot.
        /// </summary>
        public string GetDescription()
        {
            if (Mode == SpawnEntryMode.EditExisting)
            {
                return
                    "Edit[" +
                    "m_name='" + SafeValue(MatchSpawnName) + "', " +
                    "fallback prefab='" + SafeValue(MatchPrefabName) + "']";
            }

            return
                "Add[" +
                "target prefab='" + SafeValue(TargetPrefabName) + "', " +
                "template m_name='" + SafeValue(TemplateSpawnName) + "', " +
                "fallback template prefab='" + SafeValue(TemplatePrefabName) + "']";
        }

        /// <summary>
        /// A null spawn is ignored. Field overrides come first, then the environment list is
        /// rebuilt, then Configure runs.
        /// </summary>
        public void Apply(SpawnSystem.SpawnData spawn)
        {
            if (spawn == null)
                return;

            if (!IsNullOrWhiteSpace(SpawnName))
            {
                spawn.m_name = SpawnName.Trim();
            }

            if (Enabled.HasValue)
                spawn.m_enabled = Enabled.Value;

            if (DevDisabled.HasValue)
                spawn.m_devDisabled = DevDisabled.Value;

            if (Biome.HasValue)
                spawn.m_biome = Biome.Value;

            if (BiomeArea.HasValue)
                spawn.m_biomeArea = BiomeArea.Value;

            if (MaxSpawned.HasValue)
                spawn.m_maxSpawned = MaxSpawned.Value;

            if (SpawnInterval.HasValue)
                spawn.m_spawnInterval = SpawnInterval.Value;

            if (SpawnChance.HasValue)
                spawn.m_spawnChance = SpawnChance.Value;

            if (SpawnDistance.HasValue)
                spawn.m_spawnDistance = SpawnDistance.Value;

            if (SpawnRadiusMin.HasValue)
                spawn.m_spawnRadiusMin = SpawnRadiusMin.Value;

            if (SpawnRadiusMax.HasValue)
                spawn.m_spawnRadiusMax = SpawnRadiusMax.Value;

            // Uses the set flag rather than a null check, so an explicitly assigned null clears
            // the spawn's key.
            if (_requiredGlobalKeySet)
            {
                spawn.m_requiredGlobalKey = _requiredGlobalKey;
            }

            // The persistent event goes through SpawnSystemCompatibility instead of a direct field
            // write.
            if (_requiredPersistentEventSet)
            {
                SpawnSystemCompatibility.SetRequiredPersistentEvent(
                    spawn,
                    _requiredPersistentEvent);
            }

            // Example: the spawn has ["Clear"] and RequiredEnvironments is ["Rain", " rain "]. A
            // new list is created and AddStrings adds "Rain", then skips "rain" as a
            // case-insensitive duplicate, so the result is ["Rain"].
            if (ClearRequiredEnvironments || RequiredEnvironments != null)
            {
                spawn.m_requiredEnvironments = new List<string>();
            }

            if (RequiredEnvironments != null)
            {
                AddStrings(spawn.m_requiredEnvironments, RequiredEnvironments);
            }

            if (GroupSizeMin.HasValue)
                spawn.m_groupSizeMin = GroupSizeMin.Value;

            if (GroupSizeMax.HasValue)
                spawn.m_groupSizeMax = GroupSizeMax.Value;

            if (GroupRadius.HasValue)
                spawn.m_groupRadius = GroupRadius.Value;

            if (SpawnAtNight.HasValue)
                spawn.m_spawnAtNight = SpawnAtNight.Value;

            if (SpawnAtDay.HasValue)
                spawn.m_spawnAtDay = SpawnAtDay.Value;

            if (MinAltitude.HasValue)
                spawn.m_minAltitude = MinAltitude.Value;

            if (MaxAltitude.HasValue)
                spawn.m_maxAltitude = MaxAltitude.Value;

            if (MinTilt.HasValue)
                spawn.m_minTilt = MinTilt.Value;

            if (MaxTilt.HasValue)
                spawn.m_maxTilt = MaxTilt.Value;

            if (InForest.HasValue)
                spawn.m_inForest = InForest.Value;

            if (OutsideForest.HasValue)
                spawn.m_outsideForest = OutsideForest.Value;

            if (InLava.HasValue)
                spawn.m_inLava = InLava.Value;

            if (OutsideLava.HasValue)
                spawn.m_outsideLava = OutsideLava.Value;

            if (CanSpawnCloseToPlayer.HasValue)
                spawn.m_canSpawnCloseToPlayer = CanSpawnCloseToPlayer.Value;

            if (InsidePlayerBase.HasValue)
                spawn.m_insidePlayerBase = InsidePlayerBase.Value;

            if (MinOceanDepth.HasValue)
                spawn.m_minOceanDepth = MinOceanDepth.Value;

            if (MaxOceanDepth.HasValue)
                spawn.m_maxOceanDepth = MaxOceanDepth.Value;

            if (HuntPlayer.HasValue)
                spawn.m_huntPlayer = HuntPlayer.Value;

            if (GroundOffset.HasValue)
                spawn.m_groundOffset = GroundOffset.Value;

            if (GroundOffsetRandom.HasValue)
                spawn.m_groundOffsetRandom = GroundOffsetRandom.Value;

            if (MinDistanceFromCenter.HasValue)
                spawn.m_minDistanceFromCenter = MinDistanceFromCenter.Value;

            if (MaxDistanceFromCenter.HasValue)
                spawn.m_maxDistanceFromCenter = MaxDistanceFromCenter.Value;

            if (MaxLevel.HasValue)
                spawn.m_maxLevel = MaxLevel.Value;

            if (MinLevel.HasValue)
                spawn.m_minLevel = MinLevel.Value;

            if (LevelUpMinCenterDistance.HasValue)
                spawn.m_levelUpMinCenterDistance = LevelUpMinCenterDistance.Value;

            if (OverrideLevelupChance.HasValue)
                spawn.m_overrideLevelupChance = OverrideLevelupChance.Value;

            if (Foldout.HasValue)
                spawn.m_foldout = Foldout.Value;

            if (Configure != null)
            {
                Configure(spawn);
            }
        }

        /// <summary>
        /// Info messages need all three switches: LoggingEnabled, verbose diagnostics and
        /// InfoLoggingEnabled.
        /// </summary>
        public static void Log(string message)
        {
            if (!LoggingEnabled || !Launch.IsVerboseDiagnosticsEnabled || !InfoLoggingEnabled)
                return;

            Debug.Log(GetLogPrefix() + message);
        }

        public static void LogWarning(string message)
        {
            if (!LoggingEnabled || !WarningLoggingEnabled)
                return;

            Debug.LogWarning(GetLogPrefix() + message);
        }

        /// <summary>
        /// Reports the switch to the prefab-name fallback, but only when LogPrefabFallback is on.
        /// </summary>
        public void LogEditNameMissing()
        {
            if (!LogPrefabFallback)
                return;

            Log(
                "Edit did not match SpawnData.m_name '" +
                SafeValue(MatchSpawnName) +
                "'. Trying fallback by m_prefab.name '" +
                SafeValue(MatchPrefabName) +
                "'.");
        }

        public void LogEditFallbackFound(SpawnSystem.SpawnData spawn)
        {
            Log(
                "Edit fallback matched prefab '" +
                SafeValue(MatchPrefabName) +
                "'. Selected SpawnData.m_name='" +
                GetSpawnNameForLog(spawn) +
                "'.");
        }

        /// <summary>
        /// Warns when neither lookup key found a spawn; WarnIfEditTargetMissing can silence it for
        /// this one entry.
        /// </summary>
        public void LogEditTargetMissing()
        {
            if (!WarnIfEditTargetMissing)
                return;

            LogWarning(
                "Edit target was not found by m_name '" +
                SafeValue(MatchSpawnName) +
                "' or m_prefab.name '" +
                SafeValue(MatchPrefabName) +
                "'.");
        }

        public void LogTemplateNameMissing()
        {
            if (!LogPrefabFallback)
                return;

            Log(
                "Add template did not match SpawnData.m_name '" +
                SafeValue(TemplateSpawnName) +
                "'. Trying fallback by m_prefab.name '" +
                SafeValue(TemplatePrefabName) +
                "'. Target prefab='" +
                SafeValue(TargetPrefabName) +
                "'.");
        }

        public void LogTemplateFallbackFound(SpawnSystem.SpawnData spawn)
        {
            Log(
                "Add template fallback matched prefab '" +
                SafeValue(TemplatePrefabName) +
                "'. Selected SpawnData.m_name='" +
                GetSpawnNameForLog(spawn) +
                "'. Target prefab='" +
                SafeValue(TargetPrefabName) +
                "'.");
        }

        public void LogTemplateMissing()
        {
            if (!WarnIfTemplateMissing)
                return;

            LogWarning(
                "Add template was not found by m_name '" +
                SafeValue(TemplateSpawnName) +
                "' or m_prefab.name '" +
                SafeValue(TemplatePrefabName) +
                "'. Target prefab='" +
                SafeValue(TargetPrefabName) +
                "'.");
        }

        public void LogTargetPrefabMissing()
        {
            if (!WarnIfTargetPrefabMissing)
                return;

            LogWarning("Add target prefab was not found: '" + SafeValue(TargetPrefabName) + "'.");
        }

        /// <summary>
        /// Both sides are trimmed and compared ordinally, ignoring case. A blank side yields false
        /// even when both are blank. Example: " Troll " and "troll" are equal.
        /// </summary>
        public static bool NamesEqual(string left, string right)
        {
            string normalizedLeft = NormalizeName(left);
            string normalizedRight = NormalizeName(right);

            if (normalizedLeft == null || normalizedRight == null)
            {
                return false;
            }

            return string.Equals(
                normalizedLeft,
                normalizedRight,
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Like NamesEqual but also drops a trailing "(Clone)". Example: "Troll(Clone)" equals
        /// "troll".
        /// </summary>
        public static bool PrefabNamesEqual(string left, string right)
        {
            string normalizedLeft = NormalizePrefabName(left);
            string normalizedRight = NormalizePrefabName(right);

            if (normalizedLeft == null || normalizedRight == null)
            {
                return false;
            }

            return string.Equals(
                normalizedLeft,
                normalizedRight,
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns null for blank input, so callers test for null instead of both empty and
        /// whitespace.
        /// </summary>
        public static string NormalizeName(string value)
        {
            if (IsNullOrWhiteSpace(value))
            {
                return null;
            }

            return value.Trim();
        }

        public static string NormalizePrefabName(string value)
        {
            string normalized = NormalizeName(value);

            if (normalized == null)
            {
                return null;
            }

            // The suffix test ignores case, and the remaining text is trimmed at the end. Example:
            // "Wolf (Clone)" loses its last 7 characters to become "Wolf ", then TrimEnd gives
            // "Wolf".
            if (normalized.EndsWith(CloneSuffix, StringComparison.OrdinalIgnoreCase))
            {
                normalized = normalized.Substring(
                    0,
                    normalized.Length - CloneSuffix.Length)
                    .TrimEnd();
            }

            return normalized;
        }

        /// <summary>
        /// Returns null when there is no spawn or no prefab; the prefab test uses Unity's
        /// overloaded null check.
        /// </summary>
        public static string GetPrefabName(SpawnSystem.SpawnData spawn)
        {
            if (spawn == null || spawn.m_prefab == null)
            {
                return null;
            }

            return spawn.m_prefab.name;
        }

        private static string GetSpawnNameForLog(SpawnSystem.SpawnData spawn)
        {
            if (spawn == null)
            {
                return "<null SpawnData>";
            }

            return SafeValue(spawn.m_name);
        }

        /// <summary>
        /// Launch.projectName is read inside try, so an exception there falls back to the plain
        /// "[SpawnEntry] " prefix and never stops the log call.
        /// </summary>
        private static string GetLogPrefix()
        {
            string projectName = null;
            try
            {
                projectName = Launch.projectName;
            }
            catch
            {
                projectName = null;
            }

            if (string.IsNullOrEmpty(projectName))
            {
                return "[SpawnEntry] ";
            }

            return "[" + projectName + "][SpawnEntry] ";
        }

        private static bool IsNullOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Trims shown values and replaces blank ones with &lt;empty&gt;, so log text never
        /// contains null.
        /// </summary>
        private static string SafeValue(string value)
        {
            return IsNullOrWhiteSpace(value) ? "<empty>" : value.Trim();
        }

        /// <summary>
        /// Each value is trimmed and blank ones are skipped. A value already in target by
        /// NamesEqual is skipped too, including one added earlier in the same call.
        /// </summary>
        private static void AddStrings(List<string> target, string[] values)
        {
            if (target == null || values == null)
                return;

            for (int i = 0; i < values.Length; i++)
            {
                string value = NormalizeName(values[i]);

                if (value == null)
                    continue;

                if (!ContainsString(target, value))
                {
                    target.Add(value);
                }
            }
        }

        /// <summary>
        /// Linear scan using NamesEqual, so matches are trimmed and case-insensitive.
        /// </summary>
        private static bool ContainsString(List<string> values, string searchedValue)
        {
            if (values == null || searchedValue == null)
                return false;

            for (int i = 0; i < values.Count; i++)
            {
                if (NamesEqual(values[i], searchedValue))
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// EditExisting entries are applied in the first pass and AddFromTemplate entries, including
    /// AddScratch ones, in the second.
    /// </summary>
    public enum SpawnEntryMode
    {
        EditExisting,
        AddFromTemplate
    }
}
