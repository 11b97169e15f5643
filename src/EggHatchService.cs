/*
 * Sets up EggGrow on a fixed set of egg prefabs so that each hatches into the creature prefab its
 * config names, and reports whether that setup holds. SetupEggHatching looks up each egg and its
 * grown prefab in the ZNetScene and skips, with a warning, any pair where either is missing.
 * AddEggGrow then adds or updates the EggGrow component and borrows the hatch effect from the
 * ChickenEgg prefab. AppendRuntimeContractRows checks the same table again after setup and writes
 * one tab-separated row per egg while counting mismatches.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SolriTia{
    public static class EggHatchService{
        /// <summary>
        /// Keyed by egg prefab name. For example, VoltureEgg hatches a tame VoltureNestling_bal
        /// with a grow time of 6000, and only near a fire.
        /// </summary>
        private static readonly Dictionary<string,EggGrowConfig> EggGrowConfigs = new Dictionary<string,EggGrowConfig>{
            { "VoltureEgg", new EggGrowConfig { GrowTo="VoltureNestling_bal", Tame=true, RequireFire=true, RequireRoof=false, GrowupTime=6000 } },
            { "DragonEgg", new EggGrowConfig { GrowTo="Hatchling", Tame=false, RequireFire=true, RequireRoof=false, GrowupTime=9000 } },
            { "CrowEgg_bal", new EggGrowConfig { GrowTo="CrowNestling_bal", Tame=true, RequireFire=true, RequireRoof=false, GrowupTime=4000 } },
            { "SerpentEgg_bal", new EggGrowConfig { GrowTo="Serpentling_bal", Tame=false, RequireFire=false, RequireRoof=false, GrowupTime=7000 } },
            { "LeechEgg_bal", new EggGrowConfig { GrowTo="LeechLarva_bal", Tame=false, RequireFire=false, RequireRoof=false, GrowupTime=5000 } },
            { "Larva_bal", new EggGrowConfig { GrowTo="SeekerBrood", Tame=false, RequireFire=true, RequireRoof=false, GrowupTime=6000 } }
        };

        /// <summary>
        /// Returns the number of eggs that fail the check. An egg passes only if the egg, its grown
        /// prefab and its EggGrow all exist and the grown prefab and the three flags match the
        /// config. Grow time is printed in the row but not compared.
        /// </summary>
        internal static int AppendRuntimeContractRows(ZNetScene scene,List<string> rows){
            if(scene==null || rows==null) return 0;
            int errorCount=0;
            foreach(KeyValuePair<string,EggGrowConfig> kvp in EggGrowConfigs){
                string eggName=kvp.Key;
                EggGrowConfig cfg=kvp.Value;
                var egg=TamableService.FindPrefabInZnet(eggName,scene);
                var grown=TamableService.FindPrefabInZnet(cfg.GrowTo,scene);
                var eggGrow=egg!=null ? egg.GetComponent<EggGrow>() : null;
                bool ok=egg!=null && grown!=null && eggGrow!=null && eggGrow.m_grownPrefab==grown && eggGrow.m_tamed==cfg.Tame && eggGrow.m_requireNearbyFire==cfg.RequireFire && eggGrow.m_requireUnderRoof==cfg.RequireRoof;
                if(!ok) errorCount++;
                // Columns: tag, egg name, grown name, a dash, egg found, grown found, a literal
                // True, EggGrow present, grow time, then OK or ERROR.
                rows.Add("EggHatch\t"+eggName+"\t"+(cfg.GrowTo ?? string.Empty)+"\t-\t"+(egg!=null)+"\t"+(grown!=null)+"\t"+true+"\t"+(eggGrow!=null)+"\t"+(eggGrow!=null ? eggGrow.m_growTime.ToString() : string.Empty)+"\t"+(ok ? "OK" : "ERROR"));
            }
            return errorCount;
        }

        public static void SetupEggHatching(ZNetScene zNetScene){
            if(zNetScene==null || zNetScene.m_prefabs==null) return;
            var chickenEgg=TamableService.FindPrefabInZnet("ChickenEgg",zNetScene);
            // The chicken template is optional; without it eggs still hatch, but they keep
            // whatever hatch effect they already had.
            var chickenTemplate=chickenEgg!=null ? chickenEgg.GetComponent<EggGrow>() : null;
            if(chickenTemplate==null)
                Debug.LogWarning(Launch.projectName+": ChickenEgg EggGrow template not found.");

            foreach(var kvp in EggGrowConfigs){
                string eggName=kvp.Key;
                EggGrowConfig config=kvp.Value;
                var eggPrefab=TamableService.FindPrefabInZnet(eggName,zNetScene);
                if(eggPrefab==null){
                    Debug.LogWarning(Launch.projectName+": egg prefab not found in ZNetScene: "+eggName);
                    continue;
                }

                // Checked before touching the egg, so an egg whose grown prefab is missing gets no
                // EggGrow component at all.
                var grownPrefab=TamableService.FindPrefabInZnet(config.GrowTo,zNetScene);
                if(grownPrefab==null){
                    Debug.LogWarning(Launch.projectName+": egg grown prefab not found in ZNetScene: "+config.GrowTo+" for "+eggPrefab.name);
                    continue;
                }

                AddEggGrow(eggPrefab,chickenTemplate,config,zNetScene);
            }
        }

        private static void LogPossiblePrefabMatches(ZNetScene zNetScene,string missingName){
            if(zNetScene==null || zNetScene.m_prefabs==null || string.IsNullOrEmpty(missingName)) return;
            // Removes "(Clone)", "_bal" and underscores and lowercases the result, so
            // "Leech_Egg_bal(Clone)" becomes "leechegg".
            string normalized=missingName.Replace("(Clone)","").Replace("_bal","").Replace("_","").ToLowerInvariant();
            foreach(GameObject prefab in zNetScene.m_prefabs){
                if(prefab==null) continue;
                string candidate=prefab.name.Replace("(Clone)","").Replace("_bal","").Replace("_","").ToLowerInvariant();
                // A prefab is logged if either normalized name contains the other, or if its name
                // contains leech, larv or egg, whatever name is missing.
                if(!candidate.Contains(normalized) && !normalized.Contains(candidate) && !candidate.Contains("leech") && !candidate.Contains("larv") && !candidate.Contains("egg")) continue;
                Debug.LogWarning(Launch.projectName+": possible egg/grown match for "+missingName+": "+prefab.name);
            }
        }

        private static void AddEggGrow(GameObject egg,EggGrow chickenTemplate,EggGrowConfig config,ZNetScene zNetScene){
            if(egg==null || config==null || zNetScene==null) return;
            var grownPrefab=TamableService.FindPrefabInZnet(config.GrowTo,zNetScene);
            if(grownPrefab==null){
                Debug.LogWarning(Launch.projectName+": egg grown prefab not found: "+config.GrowTo+" for "+egg.name);
                return;
            }

            EggGrow eggGrow=egg.GetComponent<EggGrow>();
            // An existing EggGrow is reused, so running again overwrites the values instead of
            // adding a second component.
            if(eggGrow==null) eggGrow=egg.AddComponent<EggGrow>();

            eggGrow.m_growTime=config.GrowupTime;
            eggGrow.m_tamed=config.Tame;
            eggGrow.m_requireNearbyFire=config.RequireFire;
            eggGrow.m_requireUnderRoof=config.RequireRoof;
            eggGrow.m_grownPrefab=grownPrefab;
            if(chickenTemplate!=null)
                eggGrow.m_hatchEffect=chickenTemplate.m_hatchEffect;
            Transform notGrowing=egg.transform.Find("Not Growing");
            // Set to null when there is no child named "Not Growing", which clears any reference
            // left from before.
            eggGrow.m_notGrowingObject=notGrowing!=null ? notGrowing.gameObject : null;
        }

        /// <summary>
        /// Hatch settings for one egg: the grown prefab name, whether it hatches tame, the fire and
        /// roof requirements, and the grow time.
        /// </summary>
        private sealed class EggGrowConfig {
            public string GrowTo { get; set; }
            public bool Tame { get; set; }
            public bool RequireFire { get; set; }
            public bool RequireRoof { get; set; }
            public int GrowupTime { get; set; }
        }
    }
}
