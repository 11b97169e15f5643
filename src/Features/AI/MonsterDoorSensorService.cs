/*
 * Maps door prefab names to sensor rules and attaches a configured MonsterDoorSensor to matching
 * prefabs and to doors already placed in the loaded scene. RegisterDefaultRules rebuilds the two
 * static collections through AddRule, which also precompiles each rule's set of monster names. The
 * apply methods then read RuleByDoorPrefabName and call Configure on each sensor they enable.
 * ReconcileRuntimeConfiguration sets the order: rules first, then prefabs, then live doors,
 * because both apply steps do nothing while the map is empty. GetSharedAllowedMonsters reuses the
 * compiled sets kept in UniqueRules.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace SolriTia.Features.AI
{
    /// <summary>
    /// Applies the door sensor to door prefabs and to doors already in the world.
    /// This file only decides which doors receive the sensor.
    /// </summary>
    internal static class MonsterDoorSensorService
    {
        /// <summary>
        /// Keys are door prefab names compared without regard to case; when two rules list the same
        /// door, the rule added last owns it.
        /// </summary>
        private static readonly Dictionary<string, MonsterDoorSensorRule> RuleByDoorPrefabName =
            new Dictionary<string, MonsterDoorSensorRule>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds each accepted rule once, in registration order, so GetSharedAllowedMonsters can
        /// scan a few rules instead of the many door keys that point to the same rule.
        /// </summary>
        private static readonly List<MonsterDoorSensorRule> UniqueRules = new List<MonsterDoorSensorRule>();

        /// <summary>
        /// Number of prefabs that received a configured sensor in the last ApplyToZNetScene pass
        /// that got past its early return.
        /// </summary>
        internal static int InstalledPrefabSensors { get; private set; }

        /// <summary>
        /// Returns the already-cached set of allowed monster names of a registered
        /// rule with the same names, avoiding a second HashSet per door.
        /// </summary>
        internal static HashSet<string> GetSharedAllowedMonsters(string[] names)
        {
            // Null or empty input never matches, not even a rule whose own name list is empty.
            if (names == null || names.Length == 0) return null;

            // Matching is positional: the same names in another order, or with one extra entry,
            // return null. For example, passing the heavy door list exactly as registered returns
            // that rule's compiled set, but swapping "Troll" and "GoblinBrute" returns null.
            for (int i = 0; i < UniqueRules.Count; ++i)
            {
                MonsterDoorSensorRule rule = UniqueRules[i];
                string[] ruleNames = rule.AllowedMonsterPrefabNames;
                if (ruleNames == null || ruleNames.Length != names.Length) continue;

                bool equal = true;
                for (int j = 0; j < names.Length; ++j)
                {
                    // Case is ignored per element, which is the same comparison the compiled sets
                    // use.
                    if (!string.Equals(names[j], ruleNames[j], StringComparison.OrdinalIgnoreCase))
                    {
                        equal = false;
                        break;
                    }
                }

                // The caller gets the rule's own set instance, so adding to it changes what that
                // rule allows.
                if (equal) return rule.CompiledAllowedMonsterNames;
            }

            return null;
        }

        public static void RegisterDefaultRules()
        {
            // Clearing first lets every reconcile call this again without stacking duplicate rules
            // in UniqueRules; sets compiled earlier stay with the old rule objects.
            RuleByDoorPrefabName.Clear();
            UniqueRules.Clear();

            // Normal wooden doors/gates. Small/mid enemies can sense and open.
            MonsterDoorSensorRule woodDoors = new MonsterDoorSensorRule();
            woodDoors.DoorPrefabNames = new string[]
            {
                "raw_wood_door_bal",
                "wood_door",
                "darkwood_gate",
                "wood_gate",
                "ashwood_door",
                "hardwood_door_bal",
                "wood_gate_cage_bal",
                "wood_plot_gate_bal"
            };
            // A creature may appear in several rules (Fenring is also in the heavy list); the
            // door's name picks the rule, not the creature.
            woodDoors.AllowedMonsterPrefabNames = new string[]
            {
                "Goblin",
                "GoblinShaman",
                "Draugr",
                "Draugr_Elite",
                "Skeleton_Poison",
                "Skeleton",
                "Surtling",
                "Ghost",
                "Skeleton_NoArcher",
                "Draugr_Ranged",
                "Greydwarf",
                "Greydwarf_Shaman",
                "Greydwarf_Elite",
                "Dverger",
                "DvergerMage",
                "DvergerMageFire",
                "DvergerMageIce",
                "DvergerMageSupport",
                "Dverger_event",
                "DvergerMage_event",
                "DvergerMageFire_event",
                "DvergerMageIce_event",
                "DvergerMageSupport_event",
                "Fenring",
                "Fenring_Cultist",
                "Fenring_Brute_bal",
                "LostSoul_bal",
                "Frostbjorn_bal",
                "GhostYagluth_bal",
                "Greydwarf_Crusher_bal",
                "Greydwarf_Frozen_bal",
                "Greydwarf_Moss_bal",
                "Greydwarf_Scorched_bal",
                "Charred_Mage",
                "Charred_Melee",
                "Charred_Melee_Dyrnwyn",
                "Charred_Melee_Fader",
                "Charred_Twitcher",
                "Charred_Archer"
            };
            woodDoors.DetectRadius = 2.8f;
            woodDoors.CheckInterval = 0.35f;
            woodDoors.AllowOpening = true;
            woodDoors.RespectPrivateArea = true;
            woodDoors.MakeAttackTargetIfBlockedByWard = true;
            woodDoors.IgnoreKeyedDoors = true;
            woodDoors.RequireMonsterTarget = true;
            woodDoors.RequireMovingOrFacingDoor = true;
            woodDoors.MinFacingDot = 0.35f;
            // AddRule compiles the allowed names at the moment it runs, so every field must be set
            // before this call; names assigned afterwards would not reach
            // CompiledAllowedMonsterNames.
            AddRule(woodDoors);

            // Heavier doors/gates.
            MonsterDoorSensorRule heavyDoors = new MonsterDoorSensorRule();
            heavyDoors.DoorPrefabNames = new string[]
            {
                "iron_gate",
                "wood_iron_gate_large_bal",
                "wood_gate_large_bal",
                "plate_gate_bal",
                "flametal_gate",
                "dverger_gate_bal",
                "corewood_gate_large_bal",
                "copper_dropgate_large_bal",
                "bronze_gate_left_bal",
                "bronze_gate_right_bal"
            };
            heavyDoors.AllowedMonsterPrefabNames = new string[]
            {
                "Troll",
                "GoblinBrute",
                "Fenring",
                "Fenring_Cultist",
                "Fenring_Brute_bal",
                "Greydwarf_Crusher_bal",
                "Frostbjorn_bal"
            };
            // The heavy rule has a larger radius, a longer interval and a lower MinFacingDot (0.25
            // against 0.35) than the wooden rule.
            heavyDoors.DetectRadius = 3.2f;
            heavyDoors.CheckInterval = 0.4f;
            heavyDoors.AllowOpening = true;
            heavyDoors.RespectPrivateArea = true;
            heavyDoors.MakeAttackTargetIfBlockedByWard = true;
            heavyDoors.IgnoreKeyedDoors = true;
            heavyDoors.RequireMonsterTarget = true;
            heavyDoors.RequireMovingOrFacingDoor = true;
            heavyDoors.MinFacingDot = 0.25f;
            AddRule(heavyDoors);
        }

        private static void AddRule(MonsterDoorSensorRule rule)
        {
            // A rule without door names is dropped entirely, so it is never mapped and
            // GetSharedAllowedMonsters never finds it.
            if (rule == null || rule.DoorPrefabNames == null) return;
            HashSet<string> allowed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string[] ruleAllowed = rule.AllowedMonsterPrefabNames;
            // Null and empty monster names are skipped; a rule with no list at all still gets an
            // empty, non-null set.
            if (ruleAllowed != null)
            {
                for (int j = 0; j < ruleAllowed.Length; ++j)
                    if (!string.IsNullOrEmpty(ruleAllowed[j])) allowed.Add(ruleAllowed[j]);
            }
            rule.CompiledAllowedMonsterNames = allowed;
            UniqueRules.Add(rule);
            // Null or empty door names are skipped; a repeated name overwrites the earlier
            // mapping.
            for (int i = 0; i < rule.DoorPrefabNames.Length; ++i)
            {
                string name = rule.DoorPrefabNames[i];
                if (!string.IsNullOrEmpty(name))
                    RuleByDoorPrefabName[name] = rule;
            }
        }

        /// <summary>
        /// Enabling again reconfigures existing sensors instead of adding new ones, because both
        /// apply steps reuse a sensor that is already present.
        /// </summary>
        internal static void ReconcileRuntimeConfiguration(bool enabled)
        {
            if (enabled)
            {
                RegisterDefaultRules();
                ApplyToZNetScene(ZNetScene.instance);
                ApplyToExistingDoors();
            }
            else
            {
                // Disabling only switches off sensors that FindObjectsByType returns, which by
                // default are active objects in loaded scenes; the rule map and the components on
                // prefabs are left as they are.
                MonsterDoorSensor[] sensors = UnityEngine.Object.FindObjectsByType<MonsterDoorSensor>(
                    FindObjectsSortMode.None);
                for (int i = 0; i < sensors.Length; ++i)
                    if (sensors[i] != null) sensors[i].enabled = false;
            }
        }

        private static void ApplyToExistingDoors()
        {
            Door[] doors = UnityEngine.Object.FindObjectsByType<Door>(FindObjectsSortMode.None);
            if (doors == null || doors.Length == 0) return;
            for (int i = 0; i < doors.Length; ++i)
            {
                Door door = doors[i];
                if (door == null) continue;
                // The nearest ZNetView ancestor marks the object that the prefab name belongs to;
                // a door with no ZNetView above it is treated as its own owner.
                ZNetView netView = door.GetComponentInParent<ZNetView>();
                GameObject owner = netView != null ? netView.gameObject : door.gameObject;
                string ownerName = Utils.GetPrefabName(owner);
                MonsterDoorSensorRule rule;
                // The owner's prefab name is tried first, then the door object's own name, so a
                // rule keyed on either a root prefab or a nested door part still matches; doors
                // that match neither are skipped.
                if (string.IsNullOrEmpty(ownerName)
                    || !RuleByDoorPrefabName.TryGetValue(ownerName, out rule))
                {
                    string doorName = Utils.GetPrefabName(door.gameObject);
                    if (string.IsNullOrEmpty(doorName)
                        || !RuleByDoorPrefabName.TryGetValue(doorName, out rule)) continue;
                }

                // Sensors are looked up on both objects so that only one sensor runs per door.
                MonsterDoorSensor ownerSensor = owner.GetComponent<MonsterDoorSensor>();
                MonsterDoorSensor childSensor = owner != door.gameObject
                    ? door.GetComponent<MonsterDoorSensor>() : null;
                // A sensor already on the owner wins, and a separate one on the door object is
                // disabled. With none on the owner, a sensor on the door object is reused where it
                // is. A new sensor is added to the owner only when neither exists.
                if (ownerSensor == null)
                    ownerSensor = childSensor != null ? childSensor : owner.AddComponent<MonsterDoorSensor>();
                else if (childSensor != null && childSensor != ownerSensor)
                    childSensor.enabled = false;
                // Enabling and configuring on every pass brings back sensors that were disabled
                // earlier and gives them the freshly built rule.
                ownerSensor.enabled = true;
                ownerSensor.Configure(rule);
            }
        }

        /// <summary>
        /// Entry point for callers that do not hold the scene; it passes the current
        /// ZNetScene.instance.
        /// </summary>
        public static void ApplyToZNetScene()
        {
            ApplyToZNetScene(ZNetScene.instance);
        }

        internal static void ApplyToZNetScene(ZNetScene scene)
        {
            // With no scene or no rules the method returns before zeroing InstalledPrefabSensors,
            // so the previous count stays.
            if (scene == null || RuleByDoorPrefabName.Count == 0) return;
            InstalledPrefabSensors = 0;

            foreach (KeyValuePair<string, MonsterDoorSensorRule> pair in RuleByDoorPrefabName)
            {
                // Prefabs are looked up by their exact door key through RuntimePrefabRegistry;
                // keys with no prefab are skipped.
                GameObject prefab = RuntimePrefabRegistry.FindExact(pair.Key);
                if (prefab == null) continue;
                // A prefab with no Door anywhere below its root gets no sensor; when it has one,
                // the sensor still goes on the root.
                if (prefab.GetComponentInChildren<Door>() == null) continue;

                MonsterDoorSensor sensor = prefab.GetComponent<MonsterDoorSensor>();
                if (sensor == null)
                    sensor = prefab.AddComponent<MonsterDoorSensor>();
                sensor.enabled = true;
                sensor.Configure(pair.Value);
                ++InstalledPrefabSensors;
            }
        }
    }
}
