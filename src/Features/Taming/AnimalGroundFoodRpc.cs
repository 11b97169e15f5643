/*
 * Settles ground feeding between two peers: the peer that owns an animal asks the peer that owns a
 * dropped food item to remove one unit, and it feeds the animal only if that owner reports
 * success. Request records a Pending entry under a rising id and under the animal's instance id,
 * then sends "id|animalUid" to the item owner. OnRequest checks hunger, diet and distance again,
 * removes one item, and replies with "id|flag|animalUid|itemUid". OnResponse matches the reply to
 * the stored entry before it calls ApplyFed. Each RPC handler must first be registered on its
 * view, which RegisterItem and RegisterAnimal do once per view.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class AnimalGroundFoodRpc
    {
        private const string RequestRpc = "BMM_GroundFoodReq_v1";
        private const string ResponseRpc = "BMM_GroundFoodResp_v1";
        /// <summary>
        /// Seconds a request stays open. A reply that arrives at or after Expires counts as a
        /// refusal, and Expire or CleanupExpired drops the entry.
        /// </summary>
        private const float RequestTimeout = 5f;
        /// <summary>
        /// Metres. Both peers compare squared distances against 2.2 * 2.2 = 4.84, so an item 2.3 m
        /// away (5.29) is refused.
        /// </summary>
        private const float FeedDistance = 2.2f;
        /// <summary>
        /// Shared non-allocating buffer for FindAnimal that holds 64 colliders. It is cleared after
        /// each search so it keeps no references.
        /// </summary>
        private static readonly Collider[] Nearby = new Collider[64];
        /// <summary>
        /// Open requests by id. ByAnimal maps a Unity instance id to the id of that animal's
        /// current request, so each animal has at most one link there.
        /// </summary>
        private static readonly Dictionary<long, Pending> Requests = new Dictionary<long, Pending>();
        private static readonly Dictionary<int, long> ByAnimal = new Dictionary<int, long>();
        private static long _nextId;
        /// <summary>
        /// Time.time before which CleanupExpired returns at once, so the full scan runs at most
        /// every 5 seconds.
        /// </summary>
        private static float _nextCleanup;

        /// <summary>
        /// Weak-keyed marks for views that already carry the request handler. An entry does not
        /// keep its view alive and goes away with it.
        /// </summary>
        private static ConditionalWeakTable<ZNetView, RegistrationMark> RegisteredItems =
            new ConditionalWeakTable<ZNetView, RegistrationMark>();

        private static ConditionalWeakTable<ZNetView, RegistrationMark> RegisteredAnimals =
            new ConditionalWeakTable<ZNetView, RegistrationMark>();

        /// <summary>
        /// Assigning new tables drops every mark, so views seen afterwards get their handlers
        /// registered again. Pending requests and the id counter also start over.
        /// </summary>
        internal static void Reset()
        {
            Requests.Clear();
            ByAnimal.Clear();
            _nextId = 0;
            _nextCleanup = 0f;
            RegisteredItems = new ConditionalWeakTable<ZNetView, RegistrationMark>();
            RegisteredAnimals = new ConditionalWeakTable<ZNetView, RegistrationMark>();
        }

        internal static void RegisterItem(ItemDrop item)
        {
            // A view that is already marked returns here, so the handler is added only once per
            // view.
            if (item == null || item.m_nview == null || !item.m_nview.IsValid()
                || RegisteredItems.TryGetValue(item.m_nview, out _)) return;
            item.m_nview.Register<string>(RequestRpc, (sender, payload) => OnRequest(item, sender, payload));
            RegisteredItems.Add(item.m_nview, new RegistrationMark());
        }

        internal static void RegisterAnimal(Tameable tameable)
        {
            if (tameable == null) return;
            ZNetView view = tameable.GetComponent<ZNetView>();
            if (view == null || !view.IsValid() || RegisteredAnimals.TryGetValue(view, out _)) return;
            view.Register<string>(ResponseRpc, (sender, payload) => OnResponse(tameable, sender, payload));
            RegisteredAnimals.Add(view, new RegistrationMark());
        }

        internal static bool HasPending(Tameable animal)
        {
            if (animal == null) return false;
            // Expiring first means a timed-out or orphaned request no longer blocks a new one.
            Expire(animal);
            return HasPendingAfterExpiry(animal);
        }

        // Callers that just expired the candidate can skip a duplicate lifecycle pass.
        internal static bool HasPendingAfterExpiry(Tameable animal)
        {
            return animal != null && ByAnimal.Count != 0 && ByAnimal.ContainsKey(animal.GetInstanceID());
        }

        internal static void Expire(Tameable animal)
        {
            if (animal == null) return;
            if (!ByAnimal.TryGetValue(animal.GetInstanceID(), out long id)) return;
            // The entry goes when the request is missing or timed out, or when its animal is
            // destroyed. Unity's null check is true for destroyed objects.
            if (!Requests.TryGetValue(id, out Pending pending) || pending == null
                || Time.time >= pending.Expires || pending.Animal == null) Remove(id, pending);
        }

        internal static void Cancel(Tameable animal)
        {
            if (animal == null) return;
            if (!ByAnimal.TryGetValue(animal.GetInstanceID(), out long id)) return;
            // Removal runs whether or not the request still exists, because Remove also handles
            // the ByAnimal link.
            Requests.TryGetValue(id, out Pending pending);
            Remove(id, pending);
        }

        internal static bool Request(Tameable animal, BaseAI ai, ItemDrop item)
        {
            // The item must be owned by another peer, since the decision is made on the item
            // owner's side in OnRequest. This peer must own the animal, and the animal must be
            // hungry.
            if (animal == null || ai == null || item == null || item.m_nview == null ||
                !item.m_nview.IsValid() || item.m_nview.IsOwner()) return false;
            ZNetView view = animal.GetComponent<ZNetView>();
            if (view == null || !view.IsValid() || !view.IsOwner() || !animal.IsHungry()) return false;
            // The response handler has to be on the animal's view before the reply can arrive.
            RegisterAnimal(animal);

            ZDO animalZdo = view.GetZDO();
            ZDO itemZdo = item.m_nview.GetZDO();
            // The request is sent to this owner id, so an item whose owner reads 0 is refused.
            if (animalZdo == null || itemZdo == null || itemZdo.GetOwner() == 0) return false;
            float feedDistanceSqr = FeedDistance * FeedDistance;
            if ((animal.transform.position - item.transform.position).sqrMagnitude > feedDistanceSqr) return false;
            CleanupExpired();
            // A request already open for this animal counts as success, so repeated calls while
            // waiting send nothing new.
            if (HasPending(animal)) return true;

            long id = ++_nextId;
            // If incrementing past long.MaxValue wraps to a negative value, numbering restarts at
            // 1. Parse on the other side rejects ids of 0 or below.
            if (id <= 0)
            {
                _nextId = 1;
                id = 1;
            }
            Pending pending = new Pending
            {
                Animal = animal,
                Ai = ai,
                AnimalUid = animalZdo.m_uid.ToString(),
                ItemUid = itemZdo.m_uid.ToString(),
                ItemOwner = itemZdo.GetOwner(),
                Expires = Time.time + RequestTimeout
            };
            Requests[id] = pending;
            ByAnimal[animal.GetInstanceID()] = id;
            // With id 7 the payload is "7|" followed by the animal's ZDO uid text. Only the
            // recorded item owner receives it.
            item.m_nview.InvokeRPC(pending.ItemOwner, RequestRpc, id + "|" + pending.AnimalUid);
            return true;
        }

        // Runs only on the authoritative food-object client.
        private static void OnRequest(ItemDrop item, long sender, string payload)
        {
            // A missing config entry counts as enabled.
            bool tamingEnabled = MonsterMayhemConfig.EnableTaming == null ||
                MonsterMayhemConfig.EnableTaming.Value;
            if (!tamingEnabled || item == null || item.m_nview == null || !item.m_nview.IsValid() ||
                !item.m_nview.IsOwner()) return;

            if (!Parse(payload, out long id, out string animalUid)) return;
            Tameable animal = FindAnimal(item.transform.position, animalUid);
            if (animal == null) return;
            ZNetView animalView = animal.GetComponent<ZNetView>();
            ZDO animalZdo = animalView != null && animalView.IsValid() ? animalView.GetZDO() : null;
            // Only the peer that owns the animal's ZDO may ask for it, so a request naming another
            // peer's animal is dropped without a reply.
            if (animalZdo == null || animalZdo.GetOwner() != sender) return;
            string itemUid = GetUid(item.m_nview);
            bool consumed = false;

            // Re-check eligibility inside the critical item-owner section.
            float feedDistanceSqr = FeedDistance * FeedDistance;
            // Hunger and diet may have changed while the request travelled, and the animal may
            // have moved, so the item owner decides afresh.
            if (animal.IsHungry() && item.m_itemData != null && item.m_itemData.m_stack > 0
                && AnimalFeedPolicy.CanEat(animal, item.m_itemData)
                && (animal.transform.position - item.transform.position).sqrMagnitude <= feedDistanceSqr)
            {
                // The guard component on the item keeps state across requests. Exhausted blocks
                // every later feed once the last unit is being taken, and LastAnimal with
                // LastFedAt block the same animal for 1 second after it fed.
                GroundFeedItemGuard guard = item.GetComponent<GroundFeedItemGuard>();
                if (guard == null) guard = item.gameObject.AddComponent<GroundFeedItemGuard>();
                bool repeatedAnimalFallback = !guard.Exhausted && guard.LastAnimal == animalUid
                    && Time.time - guard.LastFedAt < 1f;
                if (!guard.Exhausted && !repeatedAnimalFallback)
                {
                    // Exhausted is set before RemoveOne when the stack holds one unit, so a second
                    // request handled before the item disappears finds it exhausted. A failed or
                    // throwing removal clears it again.
                    bool final = item.m_itemData.m_stack == 1;
                    guard.Exhausted = final;
                    guard.LastAnimal = animalUid;
                    guard.LastFedAt = Time.time;
                    try
                    {
                        consumed = item.RemoveOne();
                        if (!consumed) guard.Exhausted = false;
                    }
                    catch (Exception ex)
                    {
                        guard.Exhausted = false;
                        TamingLog.DebugOnce("ground-feed-remove", "Taming",
                            "Ground food removal failed: " + ex.Message);
                    }
                }
            }

            // The reply goes out whether or not anything was consumed, with "0" for a refusal, so
            // the requester clears its entry without waiting for the timeout.
            animalView.InvokeRPC(sender, ResponseRpc,
                id + "|" + (consumed ? "1" : "0") + "|" + animalUid + "|" + itemUid);
        }

        // Runs only on the authoritative animal client that originated the request.
        private static void OnResponse(Tameable animal, long sender, string payload)
        {
            string[] parts = (payload ?? string.Empty).Split('|');
            // Every field must match the stored request: the same animal object, a reply from the
            // recorded item owner, and matching animal and item uids. Any other reply is ignored,
            // and the entry stays until it expires.
            if (parts.Length != 4 || !long.TryParse(parts[0], out long id) ||
                !Requests.TryGetValue(id, out Pending pending) || pending == null ||
                !ReferenceEquals(pending.Animal, animal) || pending.ItemOwner != sender ||
                pending.AnimalUid != parts[2] || pending.ItemUid != parts[3]) return;

            bool accepted = Time.time < pending.Expires && parts[1] == "1";
            // The entry is removed before the eligibility checks, so a refused or late reply still
            // frees the animal for a new request.
            Remove(id, pending);
            bool stillEligible = animal != null && animal.IsHungry();
            if (MonsterMayhemConfig.EnableTaming != null &&
                !MonsterMayhemConfig.EnableTaming.Value)
            {
                stillEligible = false;
            }
            if (!accepted || !stillEligible) return;

            ZNetView view = animal.GetComponent<ZNetView>();
            // Ownership may have moved to another peer while waiting, so this peer feeds the
            // animal only if it still owns this exact animal.
            if (view == null || !view.IsValid() || !view.IsOwner() || GetUid(view) != pending.AnimalUid) return;
            AnimalFeedRuntime.ApplyFed(animal, pending.Ai);
        }

        private static Tameable FindAnimal(Vector3 pos, string uid)
        {
            // The 2.95 m radius is wider than FeedDistance, so an animal found here can still fail
            // the 2.2 m check in OnRequest.
            int count = Physics.OverlapSphereNonAlloc(pos, 2.95f, Nearby, -5, QueryTriggerInteraction.Collide);
            Collider[] hits = Nearby;
            int hitCount = count;
            try
            {
                // A full buffer may have left the animal out, so the search repeats with an
                // allocated result that holds every collider in range.
                if (count >= Nearby.Length)
                {
                    hits = Physics.OverlapSphere(pos, 2.95f, -5, QueryTriggerInteraction.Collide);
                    hitCount = hits.Length;
                }
                for (int i = 0; i < hitCount; i++)
                {
                    Collider collider = hits[i];
                    // Colliders may sit on child objects, so the Tameable is looked up through the
                    // parents. The first one whose ZDO uid matches is returned.
                    Tameable candidate = collider != null ? collider.GetComponentInParent<Tameable>() : null;
                    if (candidate == null || GetUid(candidate.GetComponent<ZNetView>()) != uid) continue;
                    return candidate;
                }
                return null;
            }
            finally
            {
                // Only the first count slots were filled by the non-allocating call. Clearing them
                // drops the collider references held by the static buffer.
                Array.Clear(Nearby, 0, count);
            }
        }

        private static string GetUid(ZNetView view)
        {
            ZDO zdo = view != null && view.IsValid() ? view.GetZDO() : null;
            // An empty result never matches a parsed uid, since Parse only yields uids of at least
            // one character.
            return zdo != null ? zdo.m_uid.ToString() : string.Empty;
        }

        private static bool Parse(string payload, out long id, out string uid)
        {
            id = 0;
            uid = string.Empty;
            // "12|abc" gives id 12 and uid "abc". "|abc", "12|", "0|abc" and payloads over 192
            // characters fail. The uid may hold 1 to 128 characters and no further '|'.
            if (string.IsNullOrEmpty(payload) || payload.Length > 192) return false;
            int split = payload.IndexOf('|');
            if (split <= 0 || split >= payload.Length - 1 || !long.TryParse(payload.Substring(0, split), out id) || id <= 0)
                return false;
            uid = payload.Substring(split + 1);
            return uid.Length > 0 && uid.Length <= 128 && uid.IndexOf('|') < 0;
        }

        private static void CleanupExpired()
        {
            if (Time.time < _nextCleanup) return;
            _nextCleanup = Time.time + 5f;
            List<long> expired = null;
            // Keys are collected first because removing from a Dictionary while enumerating it
            // throws.
            foreach (KeyValuePair<long, Pending> pair in Requests)
            {
                if (pair.Value == null || pair.Value.Animal == null || Time.time >= pair.Value.Expires)
                {
                    if (expired == null) expired = new List<long>();
                    expired.Add(pair.Key);
                }
            }
            if (expired == null) return;
            for (int i = 0; i < expired.Count; i++)
            {
                Requests.TryGetValue(expired[i], out Pending pending);
                Remove(expired[i], pending);
            }
        }

        private static void Remove(long id, Pending pending)
        {
            Requests.Remove(id);
            if (pending == null || pending.Animal == null) return;
            int key = pending.Animal.GetInstanceID();
            // The ByAnimal link is dropped only if it still points to this id, so a newer request
            // for the same animal is left alone.
            if (ByAnimal.TryGetValue(key, out long current) && current == id) ByAnimal.Remove(key);
        }

        private sealed class RegistrationMark
        {
        }

        private sealed class Pending
        {
            internal Tameable Animal;
            internal BaseAI Ai;
            internal string AnimalUid;
            internal string ItemUid;
            /// <summary>
            /// Peer id the request was sent to. OnResponse accepts replies only from this sender.
            /// </summary>
            internal long ItemOwner;
            internal float Expires;
        }
    }
}
