/*
 * Spawns a cloned nest next to a gd_king or GoblinKing boss when that boss uses the one
 * default-item attack tied to its scream or taunt item. RegisterScenePrefab must run against the
 * ZNetScene first. It clones the vanilla greydwarf nest and bone pile into two non-persistent
 * prefabs that carry BossEncounterNestLifetime. OnAttackTrigger then checks the attack, the
 * ownership of the boss's ZDO, a per-boss cooldown and a cap on living nests, and places the nest
 * on ground it finds with a raycast. BossEncounterNestLifetime keeps live nests in a static map
 * keyed by nest ZDO id, and the owner destroys each nest after its lifetime ends or once its boss
 * is gone.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia
{
    /// <summary>
    /// Spawns support encounters from verified vanilla boss skill triggers.
    /// The ZDO owner of the boss decides the request.
    /// </summary>
    internal static class BossEncounterEventService
    {
        internal const string ElderNestPrefab = "BMM_Elder_ScreamNest";
        internal const string YagluthNestPrefab = "BMM_Yagluth_TauntBonePile";
        /// <summary>
        /// ZDO key on a spawned nest holding the boss ZDO uid as a string; peers that did not spawn
        /// the nest read it back in BossEncounterNestLifetime.Update.
        /// </summary>
        internal const string NestBossIdentityKey = "BMM_SummonOwnerBossZdo";
        internal const string NestBossPrefabKey = "BMM_SummonOwnerBossPrefab";
        /// <summary>
        /// True only when both clone prefabs were registered, or were already present with the
        /// lifetime component, during the last RegisterScenePrefab.
        /// </summary>
        internal static bool IsReady { get; private set; }

        /// <summary>
        /// Keys of warnings already logged, so each distinct key logs once until Reset.
        /// </summary>
        private static readonly HashSet<string> Warned = new HashSet<string>(StringComparer.Ordinal);
        private const int MaxActivePerBoss = 2;
        private const float SpawnRadius = 12f;
        /// <summary>
        /// Resolved once by reflection and null when the field does not exist; OnAttackTrigger then
        /// logs one warning and does nothing.
        /// </summary>
        private static readonly FieldInfo AttackOwnerField = typeof(Attack).GetField(
            "m_character", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        private static readonly FieldInfo AttackAnimationField = typeof(Attack).GetField(
            "m_attackAnimation", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        /// <summary>
        /// Last accepted trigger time per boss, keyed by boss ZDO uid string, for the 4-second
        /// cooldown.
        /// </summary>
        private static readonly Dictionary<string, float> LastTriggerTime = new Dictionary<string, float>(StringComparer.Ordinal);

        internal static void Reset()
        {
            Warned.Clear();
            LastTriggerTime.Clear();
            IsReady = false;
        }

        private static void WarnOnce(string key, string message)
        {
            if (Warned.Add(key)) Launch.LogWarning(message);
        }

        internal static void RegisterScenePrefab(ZNetScene scene)
        {
            // Cleared first so that any early return leaves the service not ready.
            IsReady = false;
            if (scene == null || scene.m_prefabs == null || scene.m_namedPrefabs == null || Launch.PrefabContainer == null) return;
            // Both clones are attempted as separate statements, so a failure of the first still
            // lets the second register and warn.
            bool elder = RegisterClone(scene, "Spawner_GreydwarfNest", ElderNestPrefab);
            bool yagluth = RegisterClone(scene, "BonePileSpawner", YagluthNestPrefab);
            IsReady = elder && yagluth;
        }

        private static bool RegisterClone(ZNetScene scene, string sourceId, string newId)
        {
            GameObject existing = PrefabTools.FindPrefab(scene, newId);
            // An existing prefab of that name counts as success only if it carries the lifetime
            // component, so an unrelated prefab with the same name yields false.
            if (existing != null) return existing.GetComponent<BossEncounterNestLifetime>() != null;
            GameObject source = PrefabTools.FindPrefab(scene, sourceId);
            // The source needs a ZNetView on its root and no other ZNetView anywhere in its
            // hierarchy, inactive children included.
            if (source == null || source.GetComponent<ZNetView>() == null || source.GetComponentsInChildren<ZNetView>(true).Length != 1)
            {
                WarnOnce("source:" + sourceId, "BMM_BOSS_TAUNT_SPAWNER_UNAVAILABLE: vanilla prefab '" + sourceId + "' or root ZNetView not verified.");
                return false;
            }
            int hash = BrivovelHashCompat.StableHash(newId);
            // The hash is free whenever no named prefab matched above, so a taken hash belongs to
            // some other prefab and is left untouched.
            if (scene.m_namedPrefabs.ContainsKey(hash)) { WarnOnce("collision:" + newId, "BMM_BOSS_TAUNT_SPAWNER_COLLISION: " + newId); return false; }

            GameObject clone = UnityEngine.Object.Instantiate(source, Launch.PrefabContainer.transform);
            clone.name = newId; clone.SetActive(true);
            var nv = clone.GetComponent<ZNetView>();
            if (nv == null) { UnityEngine.Object.Destroy(clone); return false; }
            // Marked non-persistent so spawned nests are not kept as saved world objects.
            nv.m_persistent = false;
            clone.AddComponent<BossEncounterNestLifetime>();
            // Registered in both scene tables and the runtime registry so ZNetScene.GetPrefab in
            // OnAttackTrigger can resolve the nest name.
            scene.m_prefabs.Add(clone); scene.m_namedPrefabs.Add(hash, clone); RuntimePrefabRegistry.Register(clone);
            return true;
        }

        /// <summary>
        /// Passes only when exactly one default item's attack uses the same animation as the
        /// triggering attack and that item's normalized name is itemId; two items sharing the
        /// animation give matchingItems 2 and fail.
        /// </summary>
        private static bool VerifyAttack(Character boss, Attack attack, string itemId)
        {
            var humanoid = boss as Humanoid;
            if (humanoid == null || humanoid.m_defaultItems == null || attack == null) return false;

            string itemAnimation = null;
            string attackAnimation = ReadAttackString(attack, "m_attackAnimation");
            if (string.IsNullOrEmpty(attackAnimation)) return false;

            int matchingItems = 0;
            for (int i = 0; i < humanoid.m_defaultItems.Length; i++)
            {
                GameObject item = humanoid.m_defaultItems[i];
                ItemDrop drop = item != null ? item.GetComponent<ItemDrop>() : null;
                Attack itemAttack = drop != null && drop.m_itemData != null
                    && drop.m_itemData.m_shared != null ? drop.m_itemData.m_shared.m_attack : null;
                string candidate = ReadAttackString(itemAttack, "m_attackAnimation");
                if (!string.Equals(candidate, attackAnimation, StringComparison.Ordinal)) continue;
                matchingItems++;
                if (string.Equals(SpawnEntry.NormalizePrefabName(item.name), itemId, StringComparison.Ordinal))
                    itemAnimation = candidate;
            }
            return matchingItems == 1 && itemAnimation != null;
        }

        /// <summary>
        /// Only m_attackAnimation is supported; any other field name, a missing field or a
        /// non-string field returns null.
        /// </summary>
        private static string ReadAttackString(Attack attack, string fieldName)
        {
            if (attack == null) return null;
            return string.Equals(fieldName, "m_attackAnimation", StringComparison.Ordinal)
                && AttackAnimationField != null && AttackAnimationField.FieldType == typeof(string)
                ? AttackAnimationField.GetValue(attack) as string
                : null;
        }

        internal static void OnAttackTrigger(Attack attack)
        {
            if (attack == null || ZNetScene.instance == null) return;
            if (AttackOwnerField == null) { WarnOnce("attackOwner", "BMM_BOSS_TAUNT_SKILL_DISABLED: Attack.m_character not exposed by current Valheim API."); return; }
            var boss = AttackOwnerField.GetValue(attack) as Character;
            // Dead or non-boss owners are ignored before any prefab name is compared.
            if (boss == null || boss.IsDead() || !boss.IsBoss()) return;
            string bossPrefabId = SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(boss.gameObject));
            bool elder = string.Equals(bossPrefabId, "gd_king", StringComparison.Ordinal);
            bool yagluth = string.Equals(bossPrefabId, "GoblinKing", StringComparison.Ordinal);
            if (!elder && !yagluth) return;

            string expectedItem = elder ? "gd_king_scream" : "GoblinKing_Taunt";
            string nest = elder ? ElderNestPrefab : YagluthNestPrefab;
            if (!VerifyAttack(boss, attack, expectedItem)) return;

            var nv = boss.GetComponent<ZNetView>();
            var zdo = nv != null && nv.IsValid() && nv.IsOwner() ? nv.GetZDO() : null;
            // Returning here before the cooldown keeps cooldown and nest counts on the owning peer
            // only.
            if (zdo == null) return; // only the boss owner can authoritatively request/count
            string bossIdentity = zdo.m_uid.ToString();
            // Example: a trigger accepted at t=10 blocks one at t=12.5 (2.5 < 4) and allows one at
            // t=14; the time is stored before the cap check, so a capped trigger still restarts
            // the cooldown.
            if (LastTriggerTime.TryGetValue(bossIdentity, out float last) && Time.time - last < 4f) return;
            LastTriggerTime[bossIdentity] = Time.time;
            // CountLiving sees only nests registered in this process whose network view is still
            // valid.
            if (BossEncounterNestLifetime.CountLiving(bossIdentity) >= MaxActivePerBoss) return;

            GameObject prefab = ZNetScene.instance.GetPrefab(nest);
            if (prefab == null) return;
            // The target point is 12 units ahead along the boss's forward direction.
            Vector3 target = boss.transform.position + boss.transform.forward * SpawnRadius;
            // The ray starts 10 units above the target and reaches 20 below it; a hit normal with
            // y under 0.65 (slopes steeper than about 49 degrees) cancels the spawn.
            if (!Physics.Raycast(target + Vector3.up * 10f, Vector3.down, out RaycastHit hit, 30f) || hit.normal.y < 0.65f) return;
            GameObject spawned = UnityEngine.Object.Instantiate(prefab, hit.point, Quaternion.identity);
            var spawnedNv = spawned != null ? spawned.GetComponent<ZNetView>() : null;
            var spawnedZdo = spawnedNv != null && spawnedNv.IsValid() && spawnedNv.IsOwner()
                ? spawnedNv.GetZDO() : null;
            if (spawnedZdo == null)
            {
                if (spawned != null) UnityEngine.Object.Destroy(spawned);
                WarnOnce("spawn:" + nest, "BMM_BOSS_TAUNT_SPAWNER_FAILED: owner ZDO not available for " + nest);
                return;
            }
            // Written to the ZDO so other peers' lifetime components can rebuild identity and boss
            // link from it.
            spawnedZdo.Set(NestBossIdentityKey, bossIdentity);
            spawnedZdo.Set(NestBossPrefabKey, bossPrefabId);
            var lifetime = spawned.GetComponent<BossEncounterNestLifetime>();
            // Registering the local copy now lets CountLiving include it before its first Update
            // check.
            if (lifetime != null) lifetime.Initialize(spawnedZdo.m_uid.ToString(), bossIdentity, bossPrefabId);
            Launch.LogDiagnostic("BMM_BOSS_TAUNT_SPAWNER: boss=" + bossPrefabId + " skill=" + expectedItem + " nest=" + spawnedZdo.m_uid);
        }
    }

    internal sealed class BossEncounterNestLifetime : MonoBehaviour
    {
        private const float LifetimeSeconds = 180f;
        private ZNetView _view; private float _start; private float _nextCheck;
        private string _identity, _bossIdentity, _bossPrefab;
        private static readonly Dictionary<string, BossEncounterNestLifetime> Instances = new Dictionary<string, BossEncounterNestLifetime>(StringComparer.Ordinal);

        /// <summary>
        /// The first check runs 3 seconds after creation and later ones every 5 seconds; for
        /// example, a nest made at t=0 is checked at 3, 8, …, 178, and is destroyed at the 183
        /// check.
        /// </summary>
        private void Awake() { _view = GetComponent<ZNetView>(); _start = Time.time; _nextCheck = Time.time + 3f; }
        internal void Initialize(string identity, string bossIdentity, string bossPrefab)
        {
            _identity = identity; _bossIdentity = bossIdentity; _bossPrefab = bossPrefab;
            if (!string.IsNullOrEmpty(identity)) Instances[identity] = this;
        }
        private void Update()
        {
            if (_view == null || !_view.IsValid() || Time.time < _nextCheck) return;
            _nextCheck = Time.time + 5f;
            var zdo = _view.GetZDO(); if (zdo == null) return;
            // Instances that were not spawned locally take their identity from the ZDO; if the
            // boss keys are empty, HasLivingBoss returns false and the owner destroys the nest on
            // this check.
            if (string.IsNullOrEmpty(_identity)) Initialize(zdo.m_uid.ToString(), zdo.GetString(BossEncounterEventService.NestBossIdentityKey,string.Empty),zdo.GetString(BossEncounterEventService.NestBossPrefabKey,string.Empty));
            // Only the owner destroys; other peers only keep their registration up to date.
            if (!_view.IsOwner()) return;
            if (Time.time - _start >= LifetimeSeconds || !HasLivingBoss(_bossIdentity,_bossPrefab)) _view.Destroy();
        }
        /// <summary>
        /// A boss counts as living only if it is alive, is a boss, has the stored normalized prefab
        /// name and its ZDO uid string equals the stored identity.
        /// </summary>
        private static bool HasLivingBoss(string identity,string prefabId)
        {
            if (string.IsNullOrEmpty(identity) || string.IsNullOrEmpty(prefabId)) return false;
            var characters = Character.GetAllCharacters(); for (int i=0;i<characters.Count;i++){
                var character = characters[i]; if(character==null||character.IsDead()||!character.IsBoss()||
                    !string.Equals(SpawnEntry.NormalizePrefabName(Utils.GetPrefabName(character.gameObject)),prefabId,StringComparison.Ordinal)) continue;
                var nv=character.GetComponent<ZNetView>(); var zdo=nv!=null&&nv.IsValid()?nv.GetZDO():null; if(zdo!=null&&string.Equals(zdo.m_uid.ToString(),identity,StringComparison.Ordinal)) return true;
            } return false;
        }
        internal static int CountLiving(string bossIdentity)
        {
            int count=0; foreach(var nest in Instances.Values) if(nest!=null&&nest._view!=null&&nest._view.IsValid()&&string.Equals(nest._bossIdentity,bossIdentity,StringComparison.Ordinal)) count++; return count;
        }
        /// <summary>
        /// Removes the entry only if it still maps to this instance, so a newer registration under
        /// the same id survives.
        /// </summary>
        private void OnDestroy() { if(!string.IsNullOrEmpty(_identity)&&Instances.TryGetValue(_identity,out var n)&&ReferenceEquals(n,this)) Instances.Remove(_identity); }
        internal static void ClearScene() { Instances.Clear(); }
    }
}
