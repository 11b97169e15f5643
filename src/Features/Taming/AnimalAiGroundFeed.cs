/*
 * Lets a hungry tamed animal walk to edible item drops lying on the ground and eat them, but only
 * on the peer that owns it. AnimalAiGroundDiet keeps its own copy of a list of accepted drops and
 * matches items against them by shared name. AnimalAiGroundFeedingBehaviour does its work in
 * LateUpdate. It drops its target whenever a gate fails, and it gives way to container feeding and
 * to pending feed requests. Otherwise it picks the nearest edible drop through FindFood, walks to
 * it and hands it to AnimalFeedRuntime to consume. A drop chased for longer than the timeout is
 * skipped by later searches for a while.
 */
using System;
using System.Collections.Generic;
using SolriTia.Compatibility;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal sealed class AnimalAiGroundDiet : MonoBehaviour
    {
        [SerializeField]
        private List<ItemDrop> foods = new List<ItemDrop>();

        /// <summary>
        /// Lazily built set of the food names that CanEat matches against; null means it must be
        /// rebuilt from foods.
        /// </summary>
        private HashSet<string> names;

        internal void SetFoods(List<ItemDrop> available)
        {
            // Copies the list so later changes to the caller's list don't alter the diet, and
            // drops the name cache so the next CanEat rebuilds it; a null argument leaves an empty
            // diet.
            foods = available != null ? new List<ItemDrop>(available) : new List<ItemDrop>();
            names = null;
        }

        internal bool HasFood => foods != null && foods.Count > 0;

        internal bool CanEat(ItemDrop.ItemData item)
        {
            if (item?.m_shared == null || string.IsNullOrEmpty(item.m_shared.m_name) || foods == null)
                return false;

            // Built on first use after construction or SetFoods; entries that are null or lack
            // shared data are skipped, and the ordinal comparer makes matching case-sensitive.
            if (names == null)
            {
                names = new HashSet<string>(StringComparer.Ordinal);
                for (int i = 0; i < foods.Count; i++)
                {
                    var food = foods[i];
                    if (food != null && food.m_itemData?.m_shared != null)
                        names.Add(food.m_itemData.m_shared.m_name);
                }
            }

            return names.Contains(item.m_shared.m_name);
        }
    }

    internal class AnimalAiGroundFeedingBehaviour : MonoBehaviour
    {
        private const float SearchRange = 10f;
        private const float FeedRange = 1.8f;
        private const float TargetTimeout = 10f;
        /// <summary>
        /// One buffer shared by every instance for the non-allocating sphere query; FindFood clears
        /// the entries it used afterwards.
        /// </summary>
        private static readonly Collider[] FoodHits = new Collider[64];

        private Tameable _tameable;
        private BaseAI _ai;
        private ZNetView _nview;
        private AnimalFeedingBehaviour _containerFeeding;
        private ItemDrop _target;
        private float _nextSearch;
        private float _targetSince;
        /// <summary>
        /// A drop whose approach timed out; FindFood ignores it until _blockedUntil passes.
        /// </summary>
        private ItemDrop _blockedTarget;
        private float _blockedUntil;
        private bool _hasSupportedDiet;
        private TamedStanceProfile _stanceProfile;
        /// <summary>
        /// Starts at zero, so an animal without a supported diet rechecks on its first active
        /// update and then every 15 seconds.
        /// </summary>
        private float _nextDietCheck;

        internal bool IsFeeding => _target != null || (_tameable != null && AnimalFeedRuntime.HasPendingRequest(_tameable));

        protected virtual void Awake()
        {
            _tameable = GetComponent<Tameable>();
            _ai = GetComponent<BaseAI>();
            _nview = GetComponent<ZNetView>();
            _containerFeeding = GetComponent<AnimalFeedingBehaviour>();
            _hasSupportedDiet = AnimalFeedPolicy.HasSupportedDiet(_tameable);
            _stanceProfile = TamedStanceRegistry.Resolve(_tameable);
            // Staggers the first search by up to 4.95 seconds per instance, e.g. an instance ID of
            // -1234 gives |-34| × 0.05 = 1.7 seconds, so animals spawned together don't all search
            // on one frame.
            _nextSearch = Time.time + Mathf.Abs(GetInstanceID() % 100) * 0.05f;
            if (_tameable != null)
                AnimalGroundFoodRpc.RegisterAnimal(_tameable);
        }

        protected virtual void OnDisable()
        {
            _target = null;
            if (_tameable != null)
                AnimalFeedRuntime.CancelPendingRequest(_tameable);
        }

        private float _nextIdleCheck;
        private const float IdleCheckInterval = 0.2f;

        protected virtual void LateUpdate()
        {
            float now = Time.time;
            // Without a target the rest of the update runs at most every 0.2 seconds; with one it
            // runs every frame.
            if (_target == null)
            {
                if (now < _nextIdleCheck)
                    return;
                _nextIdleCheck = now + IdleCheckInterval;
            }

            AnimalFeedRuntime.ExpirePendingRequest(_tameable);
            if (!_hasSupportedDiet && Time.time >= _nextDietCheck)
            {
                _nextDietCheck = Time.time + 15f;
                _hasSupportedDiet = AnimalFeedPolicy.HasSupportedDiet(_tameable);
            }
            // Only the network owner drives the animal, and any failed gate also drops the current
            // target so it is chosen again later.
            if (_tameable == null || _ai == null || _nview == null || !_nview.IsValid() || !_nview.IsOwner() ||
                !_hasSupportedDiet ||
                (MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value) ||
                !_tameable.IsHungry() ||
                PathOfValheimanCompatibility.OwnsCompanion(_nview) ||
                TamedStanceStateService.HasMovementPriority(_tameable, _stanceProfile))
            {
                _target = null;
                return;
            }

            if (_ai.IsAlerted() || AnimalFeedRuntime.HasPendingRequest(_tameable))
            {
                _target = null;
                return;
            }

            if (_containerFeeding == null)
                _containerFeeding = GetComponent<AnimalFeedingBehaviour>();
            // Container feeding takes precedence: while that component is busy this one holds no
            // target.
            if (_containerFeeding != null && _containerFeeding.IsFeeding)
            {
                _target = null;
                return;
            }

            // A target is dropped if its item data is gone, the animal can no longer eat it, or it
            // has been chased for over 10 seconds; only the timeout case blocks that drop for the
            // next 15 seconds.
            if (_target != null &&
                (_target.m_itemData == null || !AnimalFeedPolicy.CanEat(_tameable, _target.m_itemData) ||
                 now - _targetSince > TargetTimeout))
            {
                if (_target != null && now - _targetSince > TargetTimeout)
                {
                    _blockedTarget = _target;
                    _blockedUntil = now + 15f;
                }
                _target = null;
            }

            if (_target == null)
            {
                if (now < _nextSearch)
                    return;
                // Searches at most every 5 seconds, even when the previous search found nothing.
                _nextSearch = now + 5f;
                _target = FindFood(now);
                _targetSince = now;
            }

            if (_target == null)
                return;

            // Eating happens once MoveTo reports arrival within 1.7 units or the animal is already
            // within 1.8 units (squared 3.24); the target is cleared either way and the next
            // search waits 2 seconds.
            if (AnimalFeedRuntime.MoveTo(_ai, _target.transform.position, FeedRange - 0.1f, false) ||
                (transform.position - _target.transform.position).sqrMagnitude <= FeedRange * FeedRange)
            {
                AnimalFeedRuntime.TryConsumeGroundItem(_tameable, _ai, _target);
                _target = null;
                _nextSearch = now + 2f;
            }
        }

        private ItemDrop FindFood(float now)
        {
            // Queries colliders on every layer except layer 2, triggers included, within 10 units.
            int count = Physics.OverlapSphereNonAlloc(
                transform.position, SearchRange, FoodHits, ~(1 << 2),
                QueryTriggerInteraction.Collide);
            Collider[] hits = FoodHits;
            int hitCount = count;
            try
            {
                // A full buffer may have missed closer items, so the search repeats with an
                // allocated result that holds every collider in range.
                if (count >= FoodHits.Length)
                {
                    hits = Physics.OverlapSphere(
                        transform.position, SearchRange, ~(1 << 2),
                        QueryTriggerInteraction.Collide);
                    hitCount = hits.Length;
                }

                ItemDrop best = null;
                float bestSqr = float.MaxValue;

                // Keeps the closest edible drop by squared distance; the blocked drop is skipped
                // only while its block is still running.
                for (int i = 0; i < hitCount; i++)
                {
                    var collider = hits[i];
                    var item = collider != null ? collider.GetComponentInParent<ItemDrop>() : null;
                    if (item == null || item.m_itemData == null ||
                        (ReferenceEquals(item, _blockedTarget) && now < _blockedUntil) ||
                        !AnimalFeedPolicy.CanEat(_tameable, item.m_itemData))
                        continue;

                    float sqr = (item.transform.position - transform.position).sqrMagnitude;
                    if (sqr < bestSqr)
                    {
                        bestSqr = sqr;
                        best = item;
                    }
                }

                // Forgets an expired block so the drop reference is not held any longer.
                if (now >= _blockedUntil)
                    _blockedTarget = null;

                return best;
            }
            finally
            {
                // Clears only the entries the non-allocating query wrote, even when the allocated
                // array was used instead, so the shared buffer holds no collider references
                // between searches.
                Array.Clear(FoodHits, 0, count);
            }
        }
    }

    internal sealed class SealGroundFeedingBehaviour : AnimalAiGroundFeedingBehaviour
    {
    }

    internal sealed class DeerGroundFeedingBehaviour : AnimalAiGroundFeedingBehaviour
    {
    }

    internal sealed class HareGroundFeedingBehaviour : AnimalAiGroundFeedingBehaviour
    {
    }

    internal sealed class GroundFeedItemGuard : MonoBehaviour
    {
        internal bool Exhausted;
        internal string LastAnimal;
        internal float LastFedAt;
    }
}
