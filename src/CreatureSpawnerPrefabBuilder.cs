/*
 * Builds CreatureSpawner prefabs and adds them to a ZNetScene's prefab list, one for each creature
 * that should have a spawner. RegisterAll sends the explicit definitions from
 * CreatureSpawnerRegistry through Register first. It then makes a default definition for each name
 * in MonsterList.monsters that has no spawner yet. Register either adopts a prefab already in the
 * scene, re-pointing its creature if that differs, or builds a new one. A new prefab starts as an
 * inactive GameObject, takes its settings from a template spawner or scratch defaults, and then
 * takes the definition's values on top. Two static sets record the spawner names and stable hashes
 * already handled; RegisterAll clears them whenever it sees a different ZNetScene instance, so
 * repeated calls on the same scene add nothing twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace SolriTia{
    public static class CreatureSpawnerPrefabBuilder{
        /// <summary>
        /// Used when a definition names no template, or when the named template is missing or has
        /// no CreatureSpawner.
        /// </summary>
        private const string DefaultTemplateName="Spawner_Goblin";
        /// <summary>
        /// Spawner names this builder has registered or adopted for the current scene; Register
        /// refuses any name found here.
        /// </summary>
        private static readonly HashSet<string> RegisteredSpawnerNames=new HashSet<string>(StringComparer.Ordinal);
        /// <summary>
        /// Stable hashes of the names in the set above, kept alongside so that a different name
        /// with the same hash is also refused.
        /// </summary>
        private static readonly HashSet<int> RegisteredSpawnerHashes=new HashSet<int>();
        /// <summary>
        /// int.MinValue means no scene has been seen yet, so the first RegisterAll call always
        /// resets both sets.
        /// </summary>
        private static int RegisteredSceneInstanceId=int.MinValue;

        public static void RegisterAll(ZNetScene zNetScene){
            if(zNetScene==null || zNetScene.m_prefabs==null){
                Debug.LogWarning("[SolriTia] CreatureSpawner RegisterAll skipped: ZNetScene or prefab list is null.");
                return;
            }

            // A new ZNetScene instance starts with a fresh prefab list, so the records from the
            // previous scene no longer apply and are dropped.
            int sceneId=zNetScene.GetInstanceID();
            if(RegisteredSceneInstanceId!=sceneId){
                RegisteredSpawnerNames.Clear();
                RegisteredSpawnerHashes.Clear();
                RegisteredSceneInstanceId=sceneId;
            }

            // Explicit definitions go first so their chosen templates and level settings win; the
            // generic pass below then skips those names because they are already in the sets.
            for(int i=0;i<CreatureSpawnerRegistry.Spawners.Count;i++)
                Register(zNetScene,CreatureSpawnerRegistry.Spawners[i]);

            for(int i=0;i<MonsterList.monsters.Length;i++){
                string creatureName=MonsterList.monsters[i];
                if(string.IsNullOrEmpty(creatureName)) continue;
                // For example the creature "Troll" gives "Spawner_Troll".
                string spawnerName="Spawner_"+creatureName;
                int spawnerHash=spawnerName.GetStableHashCode();
                // A name is skipped if the scene already holds a prefab with that name or stable
                // hash, or if this builder already handled it.
                if(FindPrefabByNameOrHash(zNetScene,spawnerName,spawnerHash)!=null || RegisteredSpawnerNames.Contains(spawnerName) || RegisteredSpawnerHashes.Contains(spawnerHash))
                    continue;
                // Generated definitions set only the patrol flag and name no template, so the
                // default template or the first spawner in the scene supplies every other value.
                Register(zNetScene,new CreatureSpawnerDefinition(creatureName){SetPatrolSpawnPoint=true});
            }
        }

        /// <summary>
        /// Returns the registered prefab, either adopted or newly built, or null when the input is
        /// missing, the name was already handled for this scene, the creature prefab cannot be
        /// found, or the build fails.
        /// </summary>
        public static GameObject Register(ZNetScene zNetScene,CreatureSpawnerDefinition definition){
            if(zNetScene==null || zNetScene.m_prefabs==null || definition==null) return null;
            if(string.IsNullOrEmpty(definition.CreaturePrefabName)){
                Debug.LogWarning("[SolriTia] CreatureSpawner build skipped: CreaturePrefabName is empty.");
                return null;
            }

            string spawnerName=definition.GetSpawnerPrefabName();
            if(string.IsNullOrEmpty(spawnerName)){
                Debug.LogWarning("[SolriTia] CreatureSpawner build skipped: target spawner name is empty for creature "+definition.CreaturePrefabName);
                return null;
            }
            int spawnerHash=spawnerName.GetStableHashCode();

            // Checking both name and hash keeps a second definition from adding another prefab
            // that would collide with one already added.
            if(RegisteredSpawnerNames.Contains(spawnerName) || RegisteredSpawnerHashes.Contains(spawnerHash)){
                Debug.LogWarning("[SolriTia] CreatureSpawner already registered by this builder, skipping: "+spawnerName);
                return null;
            }

            GameObject existingPrefab=FindPrefabByNameOrHash(zNetScene,spawnerName,spawnerHash);
            // The creature is looked up by exact name only, unlike the spawner lookup above, which
            // also matches by hash.
            GameObject creaturePrefab=FindPrefab(zNetScene,definition.CreaturePrefabName);
            // An existing prefab is never rebuilt. Only its creature target is replaced, and only
            // when both it and the creature are found. It is marked as handled even when the
            // creature is missing.
            if(existingPrefab!=null){
                var existingSpawner=existingPrefab.GetComponent<CreatureSpawner>();
                if(existingSpawner!=null && creaturePrefab!=null && existingSpawner.m_creaturePrefab!=creaturePrefab){
                    string oldName=existingSpawner.m_creaturePrefab!=null ? existingSpawner.m_creaturePrefab.name : "<null>";
                    existingSpawner.m_creaturePrefab=creaturePrefab;
                    Debug.LogWarning("[SolriTia] Repaired static CreatureSpawner target: "+spawnerName+" "+oldName+" -> "+definition.CreaturePrefabName);
                }
                RegisteredSpawnerNames.Add(spawnerName);
                RegisteredSpawnerHashes.Add(spawnerHash);
                return existingPrefab;
            }

            // Only the build path needs the creature; without it a new spawner would have nothing
            // to spawn.
            if(creaturePrefab==null){
                Debug.LogWarning("[SolriTia] CreatureSpawner build skipped. Creature prefab not found: "+definition.CreaturePrefabName);
                return null;
            }

            GameObject template=FindTemplateSpawner(zNetScene,definition);
            // FindTemplateSpawner only returns prefabs that carry a CreatureSpawner, so this flag
            // is true exactly when no template settings will be copied.
            bool createdFromScratch=(template==null);
            GameObject spawnerPrefab=CreateSpawnerPrefab(template,spawnerName);
            if(spawnerPrefab==null){
                Debug.LogWarning("[SolriTia] CreatureSpawner build failed: "+spawnerName);
                return null;
            }

            // The prefab is still inactive here. It is activated only after the definition is
            // applied, and it joins the prefab list and the sets only once it is fully configured.
            ApplyDefinition(spawnerPrefab,creaturePrefab,definition,createdFromScratch);
            spawnerPrefab.SetActive(true);
            zNetScene.m_prefabs.Add(spawnerPrefab);
            RegisteredSpawnerNames.Add(spawnerName);
            RegisteredSpawnerHashes.Add(spawnerHash);
            if(Launch.IsVerboseDiagnosticsEnabled)
                Launch.LogVerbose("Registered generated creature spawner: "+spawnerName+" -> "+definition.CreaturePrefabName);
            return spawnerPrefab;
        }

        /// <summary>
        /// Tries three sources in order: the definition's own template, then the default template,
        /// then the first prefab in the scene that has a CreatureSpawner. For example, a missing
        /// "Spawner_Troll" logs a warning and falls back to "Spawner_Goblin". Null comes back only
        /// when no prefab in the scene has a CreatureSpawner.
        /// </summary>
        private static GameObject FindTemplateSpawner(ZNetScene zNetScene,CreatureSpawnerDefinition definition){
            GameObject template=null;

            if(definition!=null && !string.IsNullOrEmpty(definition.TemplateSpawnerName)){
                template=FindPrefab(zNetScene,definition.TemplateSpawnerName);
                if(template==null)
                    Debug.LogWarning("[SolriTia] CreatureSpawner template not found: "+definition.TemplateSpawnerName+". Falling back to default template.");
                else if(template.GetComponent<CreatureSpawner>()==null){
                    Debug.LogWarning("[SolriTia] CreatureSpawner template has no CreatureSpawner component: "+definition.TemplateSpawnerName+". Falling back to default template.");
                    template=null;
                }
            }

            if(template==null && !string.IsNullOrEmpty(DefaultTemplateName)){
                template=FindPrefab(zNetScene,DefaultTemplateName);
                if(template!=null && template.GetComponent<CreatureSpawner>()==null)
                    template=null;
            }

            // This last fallback depends on the order of the prefab list, so which spawner's
            // settings get copied can differ between scenes.
            if(template==null)
                template=FindAnyCreatureSpawnerPrefab(zNetScene);

            return template;
        }

        /// <summary>
        /// Always makes a fresh GameObject instead of cloning the template. Only the template's
        /// transform and CreatureSpawner fields carry over, and its other components and children
        /// do not.
        /// </summary>
        private static GameObject CreateSpawnerPrefab(GameObject template,string newName){
            GameObject go=new GameObject(newName);
            // Deactivated before any component is added, so Unity does not run the components'
            // Awake until the prefab has been configured and activated in Register.
            go.SetActive(false);
            if(Launch.PrefabContainer!=null)
                go.transform.SetParent(Launch.PrefabContainer.transform,false);

            if(template!=null){
                go.transform.position=template.transform.position;
                go.transform.rotation=template.transform.rotation;
                go.transform.localScale=template.transform.localScale;
            }

            // Marked persistent and not distant, with the default object type, and without syncing
            // the initial scale.
            ZNetView zNetView=go.AddComponent<ZNetView>();
            zNetView.m_persistent=true;
            zNetView.m_distant=false;
            zNetView.m_type=ZDO.ObjectType.Default;
            zNetView.m_syncInitialScale=false;

            CreatureSpawner spawner=go.AddComponent<CreatureSpawner>();
            if(template!=null){
                var templateSpawner=template.GetComponent<CreatureSpawner>();
                if(templateSpawner!=null)
                    CopyCreatureSpawner(templateSpawner,spawner);
            }

            return go;
        }

        /// <summary>
        /// Copies each spawner setting one field at a time, including the creature prefab, which
        /// ApplyDefinition replaces afterwards.
        /// </summary>
        private static void CopyCreatureSpawner(CreatureSpawner source,CreatureSpawner target){
            if(source==null || target==null) return;
            target.m_creaturePrefab=source.m_creaturePrefab;
            target.m_maxLevel=source.m_maxLevel;
            target.m_minLevel=source.m_minLevel;
            target.m_levelupChance=source.m_levelupChance;
            target.m_respawnTimeMinuts=source.m_respawnTimeMinuts;
            target.m_triggerDistance=source.m_triggerDistance;
            target.m_triggerNoise=source.m_triggerNoise;
            target.m_spawnAtNight=source.m_spawnAtNight;
            target.m_spawnAtDay=source.m_spawnAtDay;
            target.m_requireSpawnArea=source.m_requireSpawnArea;
            target.m_spawnInPlayerBase=source.m_spawnInPlayerBase;
            target.m_wakeUpAnimation=source.m_wakeUpAnimation;
            target.m_spawnInterval=source.m_spawnInterval;
            target.m_requiredGlobalKey=source.m_requiredGlobalKey;
            target.m_blockingGlobalKey=source.m_blockingGlobalKey;
            target.m_setPatrolSpawnPoint=source.m_setPatrolSpawnPoint;
            target.m_spawnGroupID=source.m_spawnGroupID;
            target.m_maxGroupSpawned=source.m_maxGroupSpawned;
            target.m_spawnGroupRadius=source.m_spawnGroupRadius;
            target.m_spawnerWeight=source.m_spawnerWeight;
        }

        /// <summary>
        /// Settings are applied in layers: template values or scratch defaults first, then the
        /// creature, then only the definition's fields that are set, and last the Configure
        /// callback, so each later layer overrides the earlier ones.
        /// </summary>
        private static void ApplyDefinition(GameObject spawnerPrefab,GameObject creaturePrefab,CreatureSpawnerDefinition definition,bool createdFromScratch){
            if(spawnerPrefab==null || creaturePrefab==null || definition==null) return;

            ZNetView zNetView=spawnerPrefab.GetComponent<ZNetView>();
            // A missing component is added while the object is inactive, and the previous active
            // state is restored afterwards.
            if(zNetView==null){
                bool wasActive=spawnerPrefab.activeSelf;
                if(wasActive) spawnerPrefab.SetActive(false);
                zNetView=spawnerPrefab.AddComponent<ZNetView>();
                if(wasActive) spawnerPrefab.SetActive(true);
            }
            zNetView.m_persistent=true;
            zNetView.m_distant=false;
            zNetView.m_type=ZDO.ObjectType.Default;
            zNetView.m_syncInitialScale=false;

            CreatureSpawner spawner=spawnerPrefab.GetComponent<CreatureSpawner>();
            if(spawner==null){
                bool wasActive=spawnerPrefab.activeSelf;
                if(wasActive) spawnerPrefab.SetActive(false);
                spawner=spawnerPrefab.AddComponent<CreatureSpawner>();
                if(wasActive) spawnerPrefab.SetActive(true);
            }

            // Only prefabs built without a template get the scratch values; template-based prefabs
            // keep what CopyCreatureSpawner copied.
            if(createdFromScratch)
                ApplyScratchDefaults(spawner);

            spawner.m_creaturePrefab=creaturePrefab;

            if(definition.MaxLevel.HasValue) spawner.m_maxLevel=definition.MaxLevel.Value;
            if(definition.MinLevel.HasValue) spawner.m_minLevel=definition.MinLevel.Value;
            if(definition.LevelupChance.HasValue) spawner.m_levelupChance=definition.LevelupChance.Value;
            if(definition.RespawnTimeMinutes.HasValue) spawner.m_respawnTimeMinuts=definition.RespawnTimeMinutes.Value;
            if(definition.TriggerDistance.HasValue) spawner.m_triggerDistance=definition.TriggerDistance.Value;
            if(definition.TriggerNoise.HasValue) spawner.m_triggerNoise=definition.TriggerNoise.Value;
            if(definition.SpawnAtNight.HasValue) spawner.m_spawnAtNight=definition.SpawnAtNight.Value;
            if(definition.SpawnAtDay.HasValue) spawner.m_spawnAtDay=definition.SpawnAtDay.Value;
            if(definition.RequireSpawnArea.HasValue) spawner.m_requireSpawnArea=definition.RequireSpawnArea.Value;
            if(definition.SpawnInPlayerBase.HasValue) spawner.m_spawnInPlayerBase=definition.SpawnInPlayerBase.Value;
            if(definition.WakeUpAnimation.HasValue) spawner.m_wakeUpAnimation=definition.WakeUpAnimation.Value;
            if(definition.SpawnInterval.HasValue) spawner.m_spawnInterval=definition.SpawnInterval.Value;
            // For the key strings, null means keep the current value, while an empty string clears
            // it.
            if(definition.RequiredGlobalKey!=null) spawner.m_requiredGlobalKey=definition.RequiredGlobalKey;
            if(definition.BlockingGlobalKey!=null) spawner.m_blockingGlobalKey=definition.BlockingGlobalKey;
            if(definition.SetPatrolSpawnPoint.HasValue) spawner.m_setPatrolSpawnPoint=definition.SetPatrolSpawnPoint.Value;
            if(definition.SpawnGroupID.HasValue) spawner.m_spawnGroupID=definition.SpawnGroupID.Value;
            if(definition.MaxGroupSpawned.HasValue) spawner.m_maxGroupSpawned=definition.MaxGroupSpawned.Value;
            if(definition.SpawnGroupRadius.HasValue) spawner.m_spawnGroupRadius=definition.SpawnGroupRadius.Value;
            if(definition.SpawnerWeight.HasValue) spawner.m_spawnerWeight=definition.SpawnerWeight.Value;

            // Runs last, so it sees and can change every value set above.
            if(definition.Configure!=null)
                definition.Configure(spawnerPrefab,spawner);
        }

        /// <summary>
        /// Used only when no template spawner exists. These values give a level 1 creature, a 20
        /// minute respawn time and a 60 unit trigger distance, spawning by day and night.
        /// </summary>
        private static void ApplyScratchDefaults(CreatureSpawner spawner){
            if(spawner==null) return;
            spawner.m_maxLevel=1;
            spawner.m_minLevel=1;
            spawner.m_levelupChance=10f;
            spawner.m_respawnTimeMinuts=20f;
            spawner.m_triggerDistance=60f;
            spawner.m_triggerNoise=0f;
            spawner.m_spawnAtNight=true;
            spawner.m_spawnAtDay=true;
            spawner.m_requireSpawnArea=false;
            spawner.m_spawnInPlayerBase=false;
            spawner.m_wakeUpAnimation=false;
            spawner.m_spawnInterval=5;
            spawner.m_requiredGlobalKey="";
            spawner.m_blockingGlobalKey="";
            spawner.m_setPatrolSpawnPoint=true;
            spawner.m_spawnGroupID=0;
            spawner.m_maxGroupSpawned=1;
            spawner.m_spawnGroupRadius=0f;
            spawner.m_spawnerWeight=1f;
        }

        /// <summary>
        /// Linear scan that returns the first prefab whose name matches exactly, with case counted;
        /// null or empty names give null.
        /// </summary>
        private static GameObject FindPrefab(ZNetScene zNetScene,string prefabName){
            if(zNetScene==null || zNetScene.m_prefabs==null || string.IsNullOrEmpty(prefabName)) return null;
            for(int i=0;i<zNetScene.m_prefabs.Count;i++){
                GameObject go=zNetScene.m_prefabs[i];
                if(go!=null && go.name==prefabName) return go;
            }
            return null;
        }

        /// <summary>
        /// Like FindPrefab, but also matches any prefab whose name has the same stable hash,
        /// skipping prefabs with null or empty names.
        /// </summary>
        private static GameObject FindPrefabByNameOrHash(ZNetScene zNetScene,string prefabName,int stableHash){
            if(zNetScene==null || zNetScene.m_prefabs==null || string.IsNullOrEmpty(prefabName)) return null;
            for(int i=0;i<zNetScene.m_prefabs.Count;i++){
                GameObject go=zNetScene.m_prefabs[i];
                if(go==null || string.IsNullOrEmpty(go.name)) continue;
                if(go.name==prefabName || go.name.GetStableHashCode()==stableHash)
                    return go;
            }
            return null;
        }

        /// <summary>
        /// Returns the first match in list order, or null if no prefab has a CreatureSpawner.
        /// </summary>
        private static GameObject FindAnyCreatureSpawnerPrefab(ZNetScene zNetScene){
            if(zNetScene==null || zNetScene.m_prefabs==null) return null;
            for(int i=0;i<zNetScene.m_prefabs.Count;i++){
                GameObject go=zNetScene.m_prefabs[i];
                if(go!=null && go.GetComponent<CreatureSpawner>()!=null)
                    return go;
            }
            return null;
        }
    }
}
