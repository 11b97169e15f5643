/*
 * Lets tameable animals eat from nearby containers and ground items across networked peers. If the
 * local peer owns the container, one matching item is removed and the feeding is applied at once.
 * Otherwise a request RPC carrying a request id and the animal's ZDO uid goes to the container
 * owner. The owner checks the animal's owner, hunger, range and line of sight, removes one item
 * and always replies; the requester then re-checks its own state and applies the feeding. Pending
 * requests live in two dictionaries and expire after PendingTimeout. ReconcileContainerFeeding
 * adds or toggles AnimalFeedingBehaviour on scene tameables to match config.
 */
using System;
using System.Collections.Generic;
using SolriTia.Compatibility;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class AnimalFeedRuntime
    {
        /// <summary>
        /// Both names are registered on each container view by name, so requester and owner must
        /// use the same strings.
        /// </summary>
        private const string FeedRequestRpc = "BMM_AnimalFeedReq";
        private const string FeedResponseRpc = "BMM_AnimalFeedResp";
        /// <summary>
        /// Seconds a remote request stays pending; CleanupExpiredPending also uses it as its
        /// minimum interval.
        /// </summary>
        private const float PendingTimeout = 5f;
        /// <summary>
        /// Shared non-alloc query buffers; each user clears the filled slots afterwards and treats
        /// a full buffer as a possibly incomplete result.
        /// </summary>
        private static readonly RaycastHit[] AccessHits = new RaycastHit[64];
        private static readonly Collider[] AnimalHits = new Collider[64];
        /// <summary>
        /// Keeps what the requester needs when the reply arrives; AnimalUid is compared with the
        /// uid echoed back.
        /// </summary>
        private sealed class PendingFeed { internal Tameable Tameable; internal BaseAI Ai; internal Container Container; internal string AnimalUid; internal float ExpiresAt; }
        private static readonly Dictionary<long, PendingFeed> PendingByRequest = new Dictionary<long, PendingFeed>();
        /// <summary>
        /// Maps a tameable's Unity instance id to its current request id, so an animal has at most
        /// one tracked request.
        /// </summary>
        private static readonly Dictionary<int, long> PendingByTameable = new Dictionary<int, long>();
        private sealed class ContainerRegistrationMark { }
        /// <summary>
        /// Marks views whose RPC handlers are already registered without keeping those views alive,
        /// which prevents registering the same handlers twice.
        /// </summary>
        private static System.Runtime.CompilerServices.ConditionalWeakTable<ZNetView, ContainerRegistrationMark> RegisteredContainers =
            new System.Runtime.CompilerServices.ConditionalWeakTable<ZNetView, ContainerRegistrationMark>();
        private static long _nextRequestId;
        private static float _nextPendingCleanup;

        internal static void Reset()
        {
            PendingByRequest.Clear();
            PendingByTameable.Clear();
            _nextRequestId = 0L;
            _nextPendingCleanup = 0f;
            // The table is replaced with a new one, so every container registers its handlers
            // again after Reset.
            RegisteredContainers = new System.Runtime.CompilerServices.ConditionalWeakTable<ZNetView, ContainerRegistrationMark>();
        }

        internal static void RegisterContainer(Container container)
        {
            // Containers claimed by the compatibility layers, views that are missing or invalid,
            // and views already marked are skipped.
            if (container == null || OdinHorseCompatibility.OwnsContainer(container) || PathOfValheimanCompatibility.OwnsContainer(container) || container.m_nview == null || !container.m_nview.IsValid() || RegisteredContainers.TryGetValue(container.m_nview, out _)) return;
            // Each lambda captures its container, so a handler knows which container the RPC
            // arrived on.
            container.m_nview.Register(FeedRequestRpc, (long sender, string payload) => RpcFeedRequest(container, sender, payload));
            container.m_nview.Register(FeedResponseRpc, (long sender, string payload) => RpcFeedResponse(container, sender, payload));
            RegisteredContainers.Add(container.m_nview, new ContainerRegistrationMark());
        }

        internal static void ReconcileContainerFeeding()
        {
            // Taming counts as enabled when its entry is missing, but container feeding needs its
            // entry present and true.
            bool tamingEnabled = MonsterMayhemConfig.EnableTaming == null || MonsterMayhemConfig.EnableTaming.Value;
            bool enabled = tamingEnabled && MonsterMayhemConfig.EnableContainerFeeding != null && MonsterMayhemConfig.EnableContainerFeeding.Value;
            if (!enabled)
            {
                // Disabling drops all tracked requests; replies that arrive later find no entry
                // and are ignored.
                PendingByRequest.Clear();
                PendingByTameable.Clear();
            }
            AnimalContainerIndex.ReconcileRuntime(enabled);
            // Every Tameable in the scene is scanned on each call.
            Tameable[] tameables = UnityEngine.Object.FindObjectsByType<Tameable>(FindObjectsSortMode.None);
            for (int i = 0; i < tameables.Length; i++)
            {
                Tameable tameable = tameables[i];
                if (tameable == null) continue;
                // Creatures owned by the other mods keep the component, but it is switched off.
                if (OdinHorseCompatibility.OwnsCreature(tameable) || NorseDemigodsCompatibility.OwnsCreature(tameable))
                {
                    AnimalFeedingBehaviour feeding = tameable.GetComponent<AnimalFeedingBehaviour>();
                    if (feeding != null) feeding.enabled = false;
                    continue;
                }
                if (KvasturBuildableService.IsKvastur(tameable))
                {
                    AnimalFeedingBehaviour feeding = tameable.GetComponent<AnimalFeedingBehaviour>();
                    if (feeding != null) feeding.enabled = false;
                    continue;
                }
                AnimalFeedingBehaviour behaviour = tameable.GetComponent<AnimalFeedingBehaviour>();
                // A component is only added while feeding is enabled; when feeding is disabled,
                // existing components are just switched off.
                if (enabled && behaviour == null) behaviour = tameable.gameObject.AddComponent<AnimalFeedingBehaviour>();
                if (behaviour != null) behaviour.enabled = enabled;
            }
        }

        internal static bool MoveTo(BaseAI ai, Vector3 target, float distance, bool run)
        {
            if (ai == null) return false;
            // An exception from MoveTo counts as not having moved.
            try { return ai.MoveTo(Time.deltaTime, target, distance, run); } catch { return false; }
        }

        internal static bool HasPendingRequest(Tameable tameable)
        {
            if (tameable == null) return false;
            ExpirePendingRequest(tameable);
            // Ground-food requests are included, so the animal counts as busy while either kind of
            // request is pending.
            return (PendingByTameable.Count > 0 && PendingByTameable.ContainsKey(tameable.GetInstanceID())) || AnimalGroundFoodRpc.HasPendingAfterExpiry(tameable);
        }

        internal static void ExpirePendingRequest(Tameable tameable)
        {
            if (tameable == null) return;
            AnimalGroundFoodRpc.Expire(tameable);
            long requestId;
            if (!PendingByTameable.TryGetValue(tameable.GetInstanceID(), out requestId)) return;
            PendingFeed pending;
            // The mapping is dropped if the request entry is gone or null, or if its expiry time
            // has passed.
            if (!PendingByRequest.TryGetValue(requestId, out pending) || pending == null || Time.time >= pending.ExpiresAt) RemovePending(requestId, pending);
        }

        internal static void CancelPendingRequest(Tameable tameable)
        {
            if (tameable == null) return;
            AnimalGroundFoodRpc.Cancel(tameable);
            long requestId;
            if (!PendingByTameable.TryGetValue(tameable.GetInstanceID(), out requestId)) return;
            PendingFeed pending; PendingByRequest.TryGetValue(requestId, out pending);
            RemovePending(requestId, pending);
        }

        internal static bool TryConsumeFromContainer(Tameable tameable, BaseAI ai, Container container)
        {
            // Being hungry is required before anything else, so a fed animal never touches the
            // container.
            if (tameable == null || ai == null || container == null || !tameable.IsHungry() || OdinHorseCompatibility.OwnsCreature(tameable) || OdinHorseCompatibility.OwnsContainer(container)) return false;
            ZNetView view = container.m_nview;
            if (view == null || !view.IsValid() || !AnimalContainerIndex.IsEnabled(container) || IsContainerInUse(container)) return false;
            // Falls back to a 2.25 range when the config entry is missing.
            float radius = MonsterMayhemConfig.ContainerInteractRange != null ? MonsterMayhemConfig.ContainerInteractRange.Value : 2.25f;
            if (!HasDirectAccess(tameable.transform, container, radius)) return false;
            // Returns true for a queued request, meaning a feed is underway, not that food was
            // eaten.
            if (!view.IsOwner()) return QueueRemoteFeed(tameable, ai, container);
            return ConsumeOwnedContainer(tameable, ai, container);
        }

        internal static bool TryConsumeGroundItem(Tameable tameable, BaseAI ai, ItemDrop item)
        {
            if (tameable == null || ai == null || item == null || item.m_itemData == null || !AnimalFeedPolicy.CanEat(tameable, item.m_itemData)) return false;
            ZNetView animalView = tameable.GetComponent<ZNetView>();
            if (animalView == null || !animalView.IsValid() || !animalView.IsOwner()) return false;
            // The item must lie within 2.2 units of the animal, measured centre to centre.
            if (Vector3.Distance(tameable.transform.position, item.transform.position) > 2.2f) return false;
            if (item.m_nview == null || !item.m_nview.IsValid()) return false;
            // Only the owner of an item may remove it, so a non-owner asks through the ground-food
            // RPC instead.
            if (!item.m_nview.IsOwner()) return AnimalGroundFoodRpc.Request(tameable, ai, item);
            // If RemoveOne fails or throws, the animal is not fed.
            try { if (!item.RemoveOne()) return false; } catch { return false; }
            ApplyFed(tameable, ai); return true;
        }

        private static bool ConsumeOwnedContainer(Tameable tameable, BaseAI ai, Container container)
        {
            // Ownership and use are checked again, so the inventory is only changed by the
            // container's owner while no one has it open.
            if (container == null || container.m_nview == null || !container.m_nview.IsOwner() || IsContainerInUse(container)) return false;
            Inventory inventory = container.GetInventory(); if (inventory == null) return false;
            List<ItemDrop.ItemData> items = inventory.GetAllItems(); ItemDrop.ItemData food = null;
            // The first edible item in inventory order is the one eaten.
            for (int i = 0; i < items.Count; i++) if (AnimalFeedPolicy.CanEat(tameable, items[i])) { food = items[i]; break; }
            if (food == null) return false;
            inventory.RemoveItem(food, 1); container.Save(); ApplyFed(tameable, ai); return true;
        }

        private static bool QueueRemoteFeed(Tameable tameable, BaseAI ai, Container container)
        {
            CleanupExpiredPending();
            // An existing request counts as success, so the animal waits instead of sending a
            // duplicate.
            if (HasPendingRequest(tameable)) return true;
            string animalUid = GetAnimalUid(tameable);
            if (string.IsNullOrEmpty(animalUid) || container == null || container.m_nview == null) return false;
            // An owner of 0 means the container has no owner to ask, so nothing is sent.
            ZDO zdo = container.m_nview.GetZDO(); long owner = zdo != null ? zdo.GetOwner() : 0; if (owner == 0L) return false;
            // If the counter wraps to zero or below, it restarts at 1, because TryParseRequest
            // rejects ids that are not positive.
            long requestId = ++_nextRequestId; if (requestId <= 0L) { _nextRequestId = 1L; requestId = 1L; }
            PendingFeed pending = new PendingFeed { Tameable = tameable, Ai = ai, Container = container, AnimalUid = animalUid, ExpiresAt = Time.time + PendingTimeout };
            PendingByRequest[requestId] = pending; PendingByTameable[tameable.GetInstanceID()] = requestId;
            // The payload is "id|uid", for example "7|" followed by the animal's uid.
            container.m_nview.InvokeRPC(owner, FeedRequestRpc, requestId + "|" + animalUid); return true;
        }

        private static void RpcFeedRequest(Container container, long sender, string payload)
        {
            if (OdinHorseCompatibility.OwnsContainer(container)) return;
            if ((MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value) || MonsterMayhemConfig.EnableContainerFeeding == null || !MonsterMayhemConfig.EnableContainerFeeding.Value) return;
            // Only the peer that currently owns the container handles the request, since only it
            // edits the inventory.
            if (container == null || container.m_nview == null || !container.m_nview.IsValid() || !container.m_nview.IsOwner()) return;
            long requestId; string uid;
            // A payload that fails to parse gets no reply, and the requester's entry then runs out
            // by timeout.
            if (!TryParseRequest(payload, out requestId, out uid)) return;
            bool fed = false;
            Tameable tameable = FindValidatedAnimal(container, uid);
            // The sender must own the animal's view, so only the peer running that animal can ask
            // for it.
            if (tameable != null && IsNetworkOwner(tameable.GetComponent<ZNetView>(), sender))
            {
                BaseAI ai = tameable.GetComponent<BaseAI>();
                // The range is at least 0.75; a configured 0.3 becomes 0.75.
                float radius = Mathf.Max(0.75f, MonsterMayhemConfig.ContainerInteractRange != null ? MonsterMayhemConfig.ContainerInteractRange.Value : 2.25f);
                if (ai != null && tameable.IsHungry() && AnimalContainerIndex.IsEnabled(container) && !IsContainerInUse(container) && HasDirectAccess(tameable.transform, container, radius))
                {
                    Inventory inventory = container.GetInventory(); List<ItemDrop.ItemData> items = inventory != null ? inventory.GetAllItems() : null; ItemDrop.ItemData food = null;
                    if (items != null) { for (int i = 0; i < items.Count; i++) if (AnimalFeedPolicy.CanEat(tameable, items[i])) { food = items[i]; break; } }
                    if (food != null) { inventory.RemoveItem(food, 1); container.Save(); fed = true; }
                }
            }
            // A reply goes back even when nothing was eaten, as "id|1|uid" or "id|0|uid", so the
            // requester can clear its entry.
            container.m_nview.InvokeRPC(sender, FeedResponseRpc, requestId + "|" + (fed ? "1" : "0") + "|" + uid);
        }

        private static void RpcFeedResponse(Container container, long sender, string payload)
        {
            if (OdinHorseCompatibility.OwnsContainer(container)) return;
            // Exactly three fields are expected: request id, result flag and uid.
            string[] parts = (payload ?? string.Empty).Split('|'); if (parts.Length != 3) return;
            long requestId; if (!long.TryParse(parts[0], out requestId)) return;
            PendingFeed pending; if (!PendingByRequest.TryGetValue(requestId, out pending) || pending == null) return;
            // The reply must come from the container's current owner and on the same container the
            // request went to.
            if (pending.Container != container || !IsNetworkOwner(container != null ? container.m_nview : null, sender)) return;
            if (Time.time >= pending.ExpiresAt) { RemovePending(requestId, pending); return; }
            // A reply whose uid differs from the stored one counts as not fed.
            bool fed = parts[1] == "1"; if (pending.Container != container || pending.AnimalUid != parts[2]) fed = false;
            // The entry is removed before any effect is applied, so one reply is processed at most
            // once.
            RemovePending(requestId, pending);
            // Hunger and config are checked again because they may have changed while the request
            // was in flight; the owner has already removed the item by then.
            if (!fed || pending.Tameable == null || pending.Ai == null || !pending.Tameable.IsHungry() || (MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value) || (MonsterMayhemConfig.EnableContainerFeeding != null && !MonsterMayhemConfig.EnableContainerFeeding.Value)) return;
            ZNetView animalView = pending.Tameable.GetComponent<ZNetView>();
            // The animal's view must still be owned here and keep the same uid, or the feeding is
            // not applied.
            if (animalView == null || !animalView.IsValid() || !animalView.IsOwner() || GetAnimalUid(pending.Tameable) != pending.AnimalUid) return;
            ApplyFed(pending.Tameable, pending.Ai);
        }

        private static Tameable FindValidatedAnimal(Container container, string uid)
        {
            if (container == null || string.IsNullOrEmpty(uid)) return null;
            float radius = Mathf.Max(0.75f, MonsterMayhemConfig.ContainerInteractRange != null ? MonsterMayhemConfig.ContainerInteractRange.Value : 2.25f);
            // The search radius is the range plus 0.75; with the default 2.25 that gives 3.0.
            int count = UnityEngine.Physics.OverlapSphereNonAlloc(container.transform.position, radius + 0.75f, AnimalHits, UnityEngine.Physics.DefaultRaycastLayers, QueryTriggerInteraction.Collide);
            Collider[] hits = AnimalHits;
            int hitCount = count;
            // The finally block clears the slots the query filled, so the shared buffer holds no
            // stale colliders.
            try
            {
                // A full buffer may have left the animal out, so the search repeats with an
                // allocated result that holds every collider in range.
                if (count >= AnimalHits.Length)
                {
                    hits = UnityEngine.Physics.OverlapSphere(container.transform.position, radius + 0.75f, UnityEngine.Physics.DefaultRaycastLayers, QueryTriggerInteraction.Collide);
                    hitCount = hits.Length;
                }
                for (int i = 0; i < hitCount; i++)
                {
                    // Colliders often sit on child objects, so the Tameable is looked up on the
                    // collider's parents.
                    Collider collider = hits[i]; Tameable tameable = collider != null ? collider.GetComponentInParent<Tameable>() : null;
                    if (tameable != null && GetAnimalUid(tameable) == uid) return tameable;
                }
                return null;
            }
            finally { Array.Clear(AnimalHits, 0, count); }
        }

        private static string GetAnimalUid(Tameable tameable)
        {
            if (tameable == null) return string.Empty;
            ZNetView view = tameable.GetComponent<ZNetView>();
            if (view == null || !view.IsValid()) return string.Empty;
            // An empty string is returned when there is no valid view or ZDO, and callers treat
            // that as no animal.
            ZDO zdo = view.GetZDO(); return zdo != null ? zdo.m_uid.ToString() : string.Empty;
        }

        private static bool TryParseRequest(string payload, out long requestId, out string uid)
        {
            requestId = 0L; uid = string.Empty;
            // The payload is limited to 192 characters before any parsing is done.
            if (string.IsNullOrEmpty(payload) || payload.Length > 192) return false;
            int split = payload.IndexOf('|');
            // The bar must not be first or last; for "12|abc" the split is at 2, giving id 12 and
            // uid "abc".
            if (split <= 0 || split >= payload.Length - 1) return false;
            if (!long.TryParse(payload.Substring(0, split), out requestId) || requestId <= 0L) return false;
            uid = payload.Substring(split + 1);
            // The uid must be between 1 and 128 characters and contain no further bar.
            return uid.Length > 0 && uid.Length <= 128 && uid.IndexOf('|') < 0;
        }

        private static bool IsNetworkOwner(ZNetView view, long sender)
        {
            if (view == null || !view.IsValid()) return false;
            // The sender must match the ZDO owner exactly.
            ZDO zdo = view.GetZDO(); return zdo != null && zdo.GetOwner() == sender;
        }

        private static void CleanupExpiredPending()
        {
            // Scans run at most once per PendingTimeout seconds.
            if (Time.time < _nextPendingCleanup) return; _nextPendingCleanup = Time.time + PendingTimeout;
            List<long> stale = null;
            foreach (KeyValuePair<long, PendingFeed> pair in PendingByRequest)
            {
                // An entry is stale when it is null, when its tameable has been destroyed, or when
                // it has expired.
                if (pair.Value != null && pair.Value.Tameable != null && Time.time < pair.Value.ExpiresAt) continue;
                // Keys are collected first and removed after the loop, because a dictionary can't
                // change while it is being enumerated.
                if (stale == null) stale = new List<long>(); stale.Add(pair.Key);
            }
            if (stale == null) return;
            for (int i = 0; i < stale.Count; i++) { PendingFeed pending; PendingByRequest.TryGetValue(stale[i], out pending); RemovePending(stale[i], pending); }
        }

        private static void RemovePending(long requestId, PendingFeed pending)
        {
            PendingByRequest.Remove(requestId);
            if (pending != null && pending.Tameable != null)
            {
                int instanceId = pending.Tameable.GetInstanceID(); long current;
                // The tameable mapping is removed only if it still points at this request, so a
                // newer request for the same animal stays tracked.
                if (PendingByTameable.TryGetValue(instanceId, out current) && current == requestId) PendingByTameable.Remove(instanceId);
            }
        }

        internal static void ApplyFed(Tameable tameable, BaseAI ai)
        {
            // Feeding does nothing unless the tameable is ready.
            if (!TamingInteractionService.HasReadyTameable(tameable)) return;
            // If the feeding timer reset throws, the animation and taming bonus are skipped.
            try { tameable.ResetFeedingTimer(); }
            catch { return; }
            try { if (ai.m_animator != null) ai.m_animator.SetTrigger("consume"); }
            catch (Exception exception) { TamingLog.DebugOnce("taming-consume-animation", "Taming", "Optional consume animation failed: " + exception.Message); }
            Character character = tameable.GetComponent<Character>();
            // Untamed animals also lose taming time; the default is 5 seconds, and negative config
            // values are clamped to 0.
            if (TamingInteractionService.HasReadyCharacter(character) && !character.IsTamed())
            {
                float bonus = Mathf.Max(0f, MonsterMayhemConfig.UntamedFeedTamingBonusSeconds != null ? MonsterMayhemConfig.UntamedFeedTamingBonusSeconds.Value : 5f);
                if (bonus > 0f)
                {
                    try { tameable.DecreaseRemainingTime(bonus); }
                    catch (Exception exception) { TamingLog.DebugOnce("taming-bonus-time", "Taming", "Optional taming-time bonus failed: " + exception.Message); }
                }
            }
        }

        internal static void Stop(BaseAI ai)
        {
            if (ai == null) return; try { ai.StopMoving(); }
            catch (Exception exception) { TamingLog.DebugOnce("taming-stop-moving", "Taming", "Optional StopMoving failed: " + exception.Message); }
        }
        internal static bool IsContainerInUse(Container container)
        {
            if (container == null) return false;
            // An exception from IsInUse counts as not in use.
            try { return container.IsInUse(); }
            catch { return false; }
        }

        internal static bool HasDirectAccess(Transform animal, Container container, float maxDistance)
        {
            if (animal == null || container == null) return false;
            // The line of sight starts 0.55 units above the animal's origin.
            Vector3 eye = animal.position + Vector3.up * 0.55f;
            Collider collider = container.GetComponentInChildren<Collider>();
            // The target is the point on the container's collider nearest the eye, or 0.5 units
            // above its origin when it has no collider.
            Vector3 target = collider != null ? collider.ClosestPoint(eye) : container.transform.position + Vector3.up * 0.5f;
            // The limit is at least 0.5; with 2.25, the squared distance must not exceed 5.0625.
            float limit = Mathf.Max(0.5f, maxDistance);
            if ((target - eye).sqrMagnitude > limit * limit) return false;
            Vector3 delta = target - eye;
            float distance = delta.magnitude;
            // Points within 0.05 count as touching, and no ray is cast.
            if (distance <= 0.05f) return true;
            // The ray runs 0.1 past the target so that it hits the container's own surface.
            int count = UnityEngine.Physics.RaycastNonAlloc(eye, delta / distance, AccessHits, distance + 0.1f, UnityEngine.Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore);
            try
            {
                // A full buffer may be missing nearer hits, so access is denied.
                if (count >= AccessHits.Length) return false;
                float nearest = float.MaxValue; Collider nearestHit = null;
                for (int i = 0; i < count; i++)
                {
                    // The animal's own colliders are ignored.
                    Collider hit = AccessHits[i].collider; if (hit == null || hit.transform.IsChildOf(animal)) continue;
                    if (AccessHits[i].distance < nearest) { nearest = AccessHits[i].distance; nearestHit = hit; }
                }
                // The nearest hit must be in the container's hierarchy, in either direction; with
                // no hits, access holds only when the target was the fallback point.
                return nearestHit != null ? nearestHit.transform.IsChildOf(container.transform) || container.transform.IsChildOf(nearestHit.transform) : collider == null;
            }
            finally { Array.Clear(AccessHits, 0, count); }
        }
    }
}
