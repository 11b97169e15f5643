/*
 * Decides once, on the ZDO owner, whether a spawned creature becomes a procedural miniboss, then
 * keeps that state applied on each client that loads it. A check repeating every three seconds
 * rolls promotion while the ZDO schema flag is still zero and records the outcome in ZDO integers.
 * Polling stops once a non-promoted result is stored. For a miniboss each pass re-applies boss
 * status, the stored level, removal of taming and feeding components, flee settings, a scale
 * factor on visual nodes and a mutation runtime. Per-transform scale snapshots let repeated passes
 * skip nodes that already carry the current factor.
 */
using SolriTia.Config;
using SolriTia.Features.Taming;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace SolriTia
{
    internal sealed class ProceduralMinibossRuntime:MonoBehaviour
    {
        private Character _character;
        private ZNetView _view;
        /// <summary>
        /// Limits the owner to one roll per component, apart from the ZDO schema check.
        /// </summary>
        private bool _rollAttempted;
        // Cached per-transform visual scale.
        private struct VisualScaleSnapshot
        {
            /// <summary>
            /// Scale the node is taken to have without the miniboss factor.
            /// </summary>
            internal Vector3 NativeScale;
            /// <summary>
            /// Scale last written, used to detect whether the node was changed since.
            /// </summary>
            internal Vector3 AppliedScale;
            internal float AppliedFactor;
        }
        /// <summary>
        /// One entry per scaled node, overwritten whenever that node is rescaled.
        /// </summary>
        private readonly Dictionary<Transform,VisualScaleSnapshot> _visualScales = new Dictionary<Transform,VisualScaleSnapshot>();
        /// <summary>
        /// Set after the CorpseCollector check has run once, so the repair is tried at most once
        /// per component.
        /// </summary>
        private bool _corpseCollectorVisualChecked;
        private void Awake(){
            _character=GetComponent<Character>();
            _view=GetComponent<ZNetView>();
        }
        private void OnEnable(){
            // Staggers instances: for an instance ID of -12345, 12345 × 0.0031 = 38.2695 wraps to
            // 0.2695, so the first check runs after about 1.07 seconds.
            float initialDelay=0.8f+Mathf.Repeat(Mathf.Abs(GetInstanceID())*0.0031f,1f);
            InvokeRepeating("CheckOwnerState",initialDelay,3f);
        }
        private void OnDisable(){CancelInvoke("CheckOwnerState");}
        private void OnDestroy(){CancelInvoke("CheckOwnerState");}
        private void CheckOwnerState(){
            if(_character==null||_view==null||!_view.IsValid())return;
            var zdo=_view.GetZDO();
            if(zdo==null)return;
            // While the feature is disabled, non-minibosses are skipped, but creatures already
            // promoted keep being maintained.
            if(!ProceduralMinibossService.IsMiniboss(_character)&&!ProceduralMinibossService.Enabled)return;
            // Schema 0 means no result is stored yet; only the owner rolls, and other clients keep
            // polling until the owner's result arrives.
            if(_view.IsOwner()&&zdo.GetInt("BMM_MiniSchema",0)==0&&!_rollAttempted){
                _rollAttempted=true;
                if(!ProceduralMinibossService.IsEligible(_character)){
                    zdo.Set("BMM_MiniType",0);zdo.Set("BMM_MiniSchema",1);
                    CancelInvoke("CheckOwnerState");return;
                }
                int minLevel = MonsterMayhemConfig.MinibossMinLevel==null ? 2 : MonsterMayhemConfig.MinibossMinLevel.Value;
                int level = _character.GetLevel();
                // A configured minimum of 1 is still raised to 2, so level 1 creatures never
                // promote; past that gate, a uniform draw must fall below GetPromotionChance01 for
                // this level.
                bool promote = level >= Mathf.Max(2,minLevel) && UnityEngine.Random.value < ProceduralMinibossService.GetPromotionChance01(level);
                if (promote && ProceduralMinibossService.HasNearbyMiniboss(_character)) promote=false;
                if(promote){
                    // The commit can still refuse, and its result decides whether type 0 is
                    // written below.
                    promote=ProceduralMinibossService.TryCommitOwnerPromotion(_character,zdo);
                }
                if(!promote)zdo.Set("BMM_MiniType",0);
                // Mark roll complete.
                zdo.Set("BMM_MiniSchema",1);
            }
            if(!ProceduralMinibossService.IsMiniboss(_character)){
                // Polling stops once a non-miniboss result is stored; while schema is still 0 on a
                // non-owner it continues, so a later promotion is picked up.
                if(zdo.GetInt("BMM_MiniSchema",0)>0)CancelInvoke("CheckOwnerState");
                return;
            }
            // Everything below runs on each pass for a miniboss, on owners and non-owners alike,
            // so each step must be safe to repeat.
            _character.m_boss=true;
            if(_view.IsOwner()){
                // A missing stored level defaults to 5 and is clamped to 1..MaximumPromotedLevel
                // before being forced onto the character.
                int storedLevel=Mathf.Clamp(zdo.GetInt("BMM_MiniLevel",5),1,ProceduralMinibossService.MaximumPromotedLevel);
                if(_character.GetLevel()!=storedLevel)_character.SetLevel(storedLevel);
                ProceduralMinibossService.EnsureSecondMutation(zdo,_character);
            }
            DisableTamingAndFear();
            // -1 means not yet measured; the owner records once whether the spawn point is at
            // dungeon height (1) or not (0), and scaling waits for that value.
            if(zdo.GetInt("BMM_MiniDungeonScale",-1)<0&&_view.IsOwner())zdo.Set("BMM_MiniDungeonScale",ProceduralMinibossService.IsDungeonHeight(transform.position)?1:0);
            ApplyVisualScale(zdo);
            RepairCorpseCollectorVisualIfLost();
            MinorMutationRuntime runtime=GetComponent<MinorMutationRuntime>();
            if(runtime==null)runtime=gameObject.AddComponent<MinorMutationRuntime>();
            runtime.EnsureForcedMinibossMutation();
        }
        private void DisableTamingAndFear(){
            Tameable tame=GetComponent<Tameable>();
            // Each component is disabled before Destroy because Unity destroys it only at the end
            // of the frame; pending feed requests are cancelled first.
            if(tame!=null){tame.enabled=false;tame.m_commandable=false;AnimalFeedRuntime.CancelPendingRequest(tame);UnityEngine.Object.Destroy(tame);}
            Procreation procreation=GetComponent<Procreation>();if(procreation!=null){procreation.enabled=false;UnityEngine.Object.Destroy(procreation);}
            TamedStanceController stance=GetComponent<TamedStanceController>();if(stance!=null){stance.enabled=false;UnityEngine.Object.Destroy(stance);}
            TamedStanceRpc stanceRpc=GetComponent<TamedStanceRpc>();if(stanceRpc!=null){stanceRpc.enabled=false;UnityEngine.Object.Destroy(stanceRpc);}
            AnimalFeedingBehaviour feed=GetComponent<AnimalFeedingBehaviour>();if(feed!=null){feed.enabled=false;UnityEngine.Object.Destroy(feed);}
            AnimalAiGroundFeedingBehaviour groundFeeding=GetComponent<AnimalAiGroundFeedingBehaviour>();if(groundFeeding!=null){groundFeeding.enabled=false;UnityEngine.Object.Destroy(groundFeeding);}
            JuvenileGrowthPauseRpc growth=GetComponent<JuvenileGrowthPauseRpc>();if(growth!=null){growth.enabled=false;UnityEngine.Object.Destroy(growth);}
            MonsterAI ai=GetComponent<MonsterAI>();
            if(ai!=null&&_view.IsOwner()){
                // Minibosses are independent hostile bosses: do not inherit normal
                // low-health fleeing or fire-avoidance taming/fear behavior.
                ai.m_fleeIfLowHealth=0f;ai.m_fleeIfHurtWhenTargetCantBeReached=false;ai.m_fleeIfNotAlerted=false;
                ai.m_afraidOfFire=false;ai.m_avoidFire=false;
            }
        }
        internal void ApplyPromotedStateNow(){
            // Runs the same pass immediately instead of waiting for the next repeating call.
            CheckOwnerState();
        }
        /// <summary>
        /// Applies the miniboss visual scale to a LevelEffects node after it has been set up.
        /// </summary>
        internal void OnLevelEffectsApplied(Transform levelEffectTransform){
            if(_character==null||_view==null||!_view.IsValid()||!ProceduralMinibossService.IsMiniboss(_character))return;
            ZDO zdo=_view.GetZDO();
            if(zdo==null||zdo.GetInt("BMM_MiniDungeonScale",-1)<0)return;
            ApplyScaleToNode(zdo,levelEffectTransform);
        }
        private void ApplyVisualScale(ZDO zdo){
            if(zdo==null||zdo.GetInt("BMM_MiniDungeonScale",-1)<0)return;
            Transform visual=transform.Find("Visual");
            if(visual==null)return;
            // Includes inactive children, so hidden level effect nodes are scaled as well.
            LevelEffects[] effects=visual.GetComponentsInChildren<LevelEffects>(true);
            bool visitedLevelEffect=false;
            for(int i=0;i<effects.Length;i++){
                LevelEffects effect=effects[i];
                if(effect==null)continue;
                visitedLevelEffect=true;
                ApplyScaleToNode(zdo,effect.transform);
            }
            // No clone exists yet, or this prefab exposes the renderer directly.
            if(!visitedLevelEffect)ApplyScaleToNode(zdo,visual);
        }
        private static bool Approximately(Vector3 a,Vector3 b){
            return Mathf.Abs(a.x-b.x)<0.0001f&&Mathf.Abs(a.y-b.y)<0.0001f&&Mathf.Abs(a.z-b.z)<0.0001f;
        }
        private Transform FindTemplateNode(Transform instanceNode){
            if(_character==null||instanceNode==null)return null;
            string prefabId=MinorMutationService.GetPrefabId(_character);
            var template=RuntimePrefabRegistry.FindExact(prefabId);
            // No template is used when none is registered or when the lookup resolves to this very
            // object.
            if(template==null||template==_character.gameObject)return null;
            var relative=new List<string>();
            Transform node=instanceNode;
            // Builds the path up to but not including this root: a node at Visual/Body collects
            // Body then Visual, reversed into "Visual/Body".
            while(node!=null&&node!=transform){relative.Add(node.name);node=node.parent;}
            if(node!=transform||relative.Count==0)return null;
            relative.Reverse();
            return template.transform.Find(string.Join("/",relative.ToArray()));
        }
        private void ApplyScaleToNode(ZDO zdo,Transform node){
            if(node==null||zdo==null)return;
            bool inDungeonHeight=zdo.GetInt("BMM_MiniDungeonScale",-1)==1;
            // Bodies spawned at dungeon height keep their native scale.
            if(inDungeonHeight)return;
            // If the configured factor changes, the captured native scale is reused.
            float factor=ProceduralMinibossService.ExtraVisualFactor;
            VisualScaleSnapshot snapshot;
            // A snapshot counts only if the node still carries the scale written last time; if
            // something reset it, the current scale becomes the new native scale.
            bool snapshotStillApplied=_visualScales.TryGetValue(node,out snapshot)&&Approximately(node.localScale,snapshot.AppliedScale);
            // An unchanged factor on an untouched node is skipped, which keeps repeated passes
            // from compounding the factor.
            if(snapshotStillApplied&&Mathf.Abs(snapshot.AppliedFactor-factor)<0.0001f)return;
            Vector3 nativeScale=snapshotStillApplied?snapshot.NativeScale:node.localScale;
            Transform template=FindTemplateNode(node);
            if(template!=null){
                Vector3 templateScale=template.localScale;
                // Per axis the larger magnitude of instance and template is kept with the
                // instance's sign: native (0.8, 0.8, -0.8) and template (1, 1, 1) give (1, 1, -1),
                // and a factor of 1.5 writes (1.5, 1.5, -1.5).
                nativeScale.x=Mathf.Sign(nativeScale.x)*Mathf.Max(Mathf.Abs(nativeScale.x),Mathf.Abs(templateScale.x));
                nativeScale.y=Mathf.Sign(nativeScale.y)*Mathf.Max(Mathf.Abs(nativeScale.y),Mathf.Abs(templateScale.y));
                nativeScale.z=Mathf.Sign(nativeScale.z)*Mathf.Max(Mathf.Abs(nativeScale.z),Mathf.Abs(templateScale.z));
            }
            Vector3 configuredScale=nativeScale*factor;
            node.localScale=configuredScale;
            _visualScales[node]=new VisualScaleSnapshot{NativeScale=nativeScale,AppliedScale=configuredScale,AppliedFactor=factor};
        }
        private void RepairCorpseCollectorVisualIfLost()
        {
            // This defensive repair is intentionally scoped to the observed missing-mesh
            // regression. It preserves CorpseCollector's native hierarchy instead of
            // globally forcing every active renderer on a promoted body on.
            if(_corpseCollectorVisualChecked||_character==null)return;
            // The flag below is set only for this prefab, so other creatures re-test the id on
            // each pass.
            if(!string.Equals(MinorMutationService.GetPrefabId(_character),"CorpseCollector_bal",StringComparison.OrdinalIgnoreCase))return;
            _corpseCollectorVisualChecked=true;
            Transform visual=transform.Find("Visual");
            if(visual==null)return;
            Renderer[] currentRenderers=visual.GetComponentsInChildren<Renderer>(true);
            // If any mesh or skinned mesh renderer is already enabled and active in the hierarchy,
            // nothing is repaired.
            for(int i=0;i<currentRenderers.Length;i++)if(IsBodyRenderer(currentRenderers[i])&&currentRenderers[i].enabled&&currentRenderers[i].gameObject.activeInHierarchy)return;
            Transform template=FindTemplateNode(visual);
            if(template==null)return;
            if(!visual.gameObject.activeSelf&&template.gameObject.activeSelf)visual.gameObject.SetActive(true);
            Renderer[] templateRenderers=template.GetComponentsInChildren<Renderer>(true);
            int repaired=0;
            for(int i=0;i<templateRenderers.Length;i++){
                // Only enabled template body renderers whose whole path to the template root is
                // active are mirrored.
                Renderer source=templateRenderers[i];if(!IsBodyRenderer(source)||!source.enabled)continue;
                var relative=new List<string>();
                Transform node=source.transform;
                bool sourceActivePath=true;
                while(node!=null&&node!=template){if(!node.gameObject.activeSelf)sourceActivePath=false;relative.Add(node.name);node=node.parent;}
                if(node!=template||!sourceActivePath)continue;
                relative.Reverse();
                Transform counterpart=visual.Find(string.Join("/",relative.ToArray()));
                if(counterpart==null)continue;
                // The counterpart must carry a renderer of the template renderer's exact type.
                Renderer destination=counterpart.GetComponent(source.GetType()) as Renderer;
                if(destination==null)continue;
                // Activates each inactive ancestor up to, but not including, Visual, which was
                // handled above.
                for(Transform ancestor=counterpart;ancestor!=null&&ancestor!=visual;ancestor=ancestor.parent)if(!ancestor.gameObject.activeSelf)ancestor.gameObject.SetActive(true);
                if(!destination.enabled)destination.enabled=true;
                repaired++;
            }
            if(Launch.IsVerboseDiagnosticsEnabled)Launch.LogVerbose("CorpseCollector miniboss missing visible body renderers after level change: restored="+repaired+". Confirm AssetBundle Visual hierarchy and authored mesh materials in Unity if still invisible.");
        }
        private static bool IsBodyRenderer(Renderer renderer){return renderer is SkinnedMeshRenderer||renderer is MeshRenderer;}
    }
}
