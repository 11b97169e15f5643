/*
 * Keeps a grid index of storage containers that players have switched on for animal feeding, and
 * drives tamed animals to eat from them. The on/off flag lives in each container's ZDO, so it
 * belongs to the networked object. The static index only caches which enabled containers sit in
 * which 16-unit cell of the XZ plane. Registering or enabling a container also attaches an
 * AnimalFeedingContainerTracker, which refreshes the container's cell every 2 seconds and
 * unregisters it when destroyed. AnimalFeedingBehaviour periodically asks the index for the
 * nearest container in range that holds edible food, walks there and lets AnimalFeedRuntime take
 * the food.
 */
using System.Collections.Generic;
using SolriTia.Compatibility;
using SolriTia.Config;
using UnityEngine;

namespace SolriTia.Features.Taming
{
    internal static class AnimalContainerIndex
    {
        private const float CellSize = 16f;
        private const string FeedingKey = "BMM_AnimalFeeding";

        /// <summary>
        /// Maps each cell to the containers in it, while Cells is the reverse map; the two change
        /// together so each indexed container sits in exactly one bucket.
        /// </summary>
        private static readonly Dictionary<Vector2Int, HashSet<Container>> Buckets =
            new Dictionary<Vector2Int, HashSet<Container>>();
        private static readonly Dictionary<Container, Vector2Int> Cells =
            new Dictionary<Container, Vector2Int>();

        /// <summary>
        /// Empties both maps without touching trackers or ZDO flags.
        /// </summary>
        internal static void Reset()
        {
            Buckets.Clear();
            Cells.Clear();
        }

        /// <summary>
        /// Does nothing when taming is turned off, when container feeding is off or unset, or when
        /// the container's ZDO flag is not set.
        /// </summary>
        internal static void Register(Container container)
        {
            if ((MonsterMayhemConfig.EnableTaming != null && !MonsterMayhemConfig.EnableTaming.Value) ||
                container == null || MonsterMayhemConfig.EnableContainerFeeding == null ||
                !MonsterMayhemConfig.EnableContainerFeeding.Value)
                return;

            if (!IsEnabled(container))
                return;

            AddToIndex(container);
            EnsureTracker(container);
        }

        internal static void Unregister(Container container)
        {
            RemoveFromIndex(container);
        }

        /// <summary>
        /// Containers owned by the horse or companion compatibility layers never count as enabled,
        /// nor do those without a valid network view; otherwise the ZDO flag decides, and it
        /// defaults to false.
        /// </summary>
        internal static bool IsEnabled(Container container)
        {
            if (container == null || OdinHorseCompatibility.OwnsContainer(container) ||
                PathOfValheimanCompatibility.OwnsContainer(container) ||
                container.m_nview == null || !container.m_nview.IsValid())
                return false;

            var zdo = container.m_nview.GetZDO();
            return zdo != null && zdo.GetBool(FeedingKey, false);
        }

        internal static bool Toggle(Container container)
        {
            if (container == null || OdinHorseCompatibility.OwnsContainer(container) ||
                PathOfValheimanCompatibility.OwnsContainer(container) ||
                container.m_nview == null || !container.m_nview.IsValid())
                return false;

            // Only the ZDO owner may write the flag; other peers get the current state back
            // unchanged.
            if (!container.m_nview.IsOwner())
                return IsEnabled(container);

            bool enabled = !IsEnabled(container);
            container.m_nview.GetZDO().Set(FeedingKey, enabled);

            // Keeps the index and tracker in step with the new flag: enabling adds both, disabling
            // removes the entry and destroys the tracker.
            if (enabled)
            {
                AddToIndex(container);
                EnsureTracker(container);
            }
            else
            {
                RemoveFromIndex(container);
                var tracker = container.GetComponent<AnimalFeedingContainerTracker>();
                if (tracker != null)
                    Object.Destroy(tracker);
            }

            return enabled;
        }

        /// <summary>
        /// Applies a runtime change of the feature switch. Off clears the index and destroys every
        /// tracker in the scene. On runs Register over every loaded container, which still skips
        /// those without the ZDO flag or with a config switch off.
        /// </summary>
        internal static void ReconcileRuntime(bool enabled)
        {
            if (!enabled)
            {
                Buckets.Clear();
                Cells.Clear();

                var trackers = Object.FindObjectsByType<AnimalFeedingContainerTracker>(
                    FindObjectsSortMode.None);
                for (int i = 0; i < trackers.Length; i++)
                    if (trackers[i] != null)
                        Object.Destroy(trackers[i]);
                return;
            }

            var containers = Object.FindObjectsByType<Container>(FindObjectsSortMode.None);
            for (int i = 0; i < containers.Length; i++)
                Register(containers[i]);
        }

        /// <summary>
        /// Called by the tracker; a container that is now null or disabled leaves the index, and an
        /// enabled one is re-added only when it is not yet indexed or has moved into another cell.
        /// </summary>
        internal static void Refresh(Container container)
        {
            if (container == null || !IsEnabled(container))
            {
                RemoveFromIndex(container);
                return;
            }

            Vector2Int cell = Cell(container.transform.position);
            if (!Cells.TryGetValue(container, out Vector2Int oldCell) || oldCell != cell)
                AddToIndex(container);
        }

        internal static Container FindNearestWithFood(
            Tameable tameable,
            Vector3 position,
            float range,
            Container ignored = null)
        {
            if (tameable == null || MonsterMayhemConfig.EnableContainerFeeding == null ||
                !MonsterMayhemConfig.EnableContainerFeeding.Value)
                return null;

            // Starting from range squared with a strict comparison means only containers closer
            // than range can win.
            float bestSqr = range * range;
            Container best = null;
            // Scans the square of cells that covers the range, e.g. x = 20 with range 12 gives
            // cells floor(8/16) = 0 to floor(32/16) = 2.
            int minX = Mathf.FloorToInt((position.x - range) / CellSize);
            int maxX = Mathf.FloorToInt((position.x + range) / CellSize);
            int minZ = Mathf.FloorToInt((position.z - range) / CellSize);
            int maxZ = Mathf.FloorToInt((position.z + range) / CellSize);

            for (int x = minX; x <= maxX; x++)
            {
                for (int z = minZ; z <= maxZ; z++)
                {
                    if (!Buckets.TryGetValue(new Vector2Int(x, z), out var bucket))
                        continue;

                    List<Container> stale = null;
                    foreach (var container in bucket)
                    {
                        // Destroyed or disabled containers are collected and removed after the
                        // loop, since the set cannot change while it is being enumerated.
                        if (container == null || !IsEnabled(container))
                        {
                            if (stale == null) stale = new List<Container>();
                            stale.Add(container);
                            continue;
                        }
                        if (ReferenceEquals(container, ignored) ||
                            AnimalFeedRuntime.IsContainerInUse(container))
                            continue;

                        float sqr = (container.transform.position - position).sqrMagnitude;
                        // Distance is tested before HasFood so inventories are scanned only for
                        // containers that could beat the current best.
                        if (sqr >= bestSqr || !HasFood(tameable, container))
                            continue;

                        bestSqr = sqr;
                        best = container;
                    }

                    if (stale != null)
                        for (int i = 0; i < stale.Count; i++)
                        {
                            var container = stale[i];
                            bucket.Remove(container);
                            // A destroyed Unity object compares equal to null but is still a
                            // usable key, so only a true null reference is kept away from
                            // Dictionary.Remove, which throws on null.
                            if (!ReferenceEquals(container, null))
                                Cells.Remove(container);
                        }
                }
            }

            return best;
        }

        /// <summary>
        /// Returns true as soon as any inventory item passes the animal's feeding policy; a
        /// container without an inventory has no food.
        /// </summary>
        private static bool HasFood(Tameable tameable, Container container)
        {
            var inventory = container != null ? container.GetInventory() : null;
            if (inventory == null)
                return false;

            var items = inventory.GetAllItems();
            for (int i = 0; i < items.Count; i++)
                if (AnimalFeedPolicy.CanEat(tameable, items[i]))
                    return true;
            return false;
        }

        private static void EnsureTracker(Container container)
        {
            if (container != null && container.GetComponent<AnimalFeedingContainerTracker>() == null)
                container.gameObject.AddComponent<AnimalFeedingContainerTracker>();
        }

        private static void AddToIndex(Container container)
        {
            if (container == null)
                return;

            // Removing first lets this also serve as a move: the container leaves its old bucket
            // before joining the new one.
            RemoveFromIndex(container);
            Vector2Int cell = Cell(container.transform.position);
            if (!Buckets.TryGetValue(cell, out var bucket))
            {
                bucket = new HashSet<Container>();
                Buckets.Add(cell, bucket);
            }

            bucket.Add(container);
            Cells[container] = cell;
        }

        private static void RemoveFromIndex(Container container)
        {
            if (ReferenceEquals(container, null) || !Cells.TryGetValue(container, out Vector2Int cell))
                return;

            if (Buckets.TryGetValue(cell, out var bucket))
            {
                bucket.Remove(container);
                if (bucket.Count == 0)
                    Buckets.Remove(cell);
            }

            Cells.Remove(container);
        }

        /// <summary>
        /// Floors each coordinate, so negative positions map to negative cells, e.g. x = -1 goes to
        /// cell -1 rather than 0.
        /// </summary>
        private static Vector2Int Cell(Vector3 position)
        {
            return new Vector2Int(
                Mathf.FloorToInt(position.x / CellSize),
                Mathf.FloorToInt(position.z / CellSize));
        }
    }

    internal sealed class AnimalFeedingContainerTracker : MonoBehaviour
    {
        private Container _container;

        private void Awake()
        {
            _container = GetComponent<Container>();
        }

        private void OnEnable()
        {
            // Spreads refreshes across containers with a first delay between 0.1 and 1.89 seconds;
            // cancelling first stops a re-enable from scheduling a second repeat.
            float offset = 0.1f + (Mathf.Abs(GetInstanceID()) % 180) * 0.01f;
            CancelInvoke(nameof(RefreshIndex));
            InvokeRepeating(nameof(RefreshIndex), offset, 2f);
        }

        private void OnDisable()
        {
            CancelInvoke(nameof(RefreshIndex));
        }

        private void RefreshIndex()
        {
            if (_container != null)
                AnimalContainerIndex.Refresh(_container);
        }

        private void OnDestroy()
        {
            // ReferenceEquals lets a container that Unity already treats as destroyed still be
            // removed from the index.
            if (!ReferenceEquals(_container, null))
                AnimalContainerIndex.Unregister(_container);
        }
    }

    /// <summary>
    /// Sends a hungry tamed animal, on the peer that owns it, to the nearest enabled container with
    /// food and has it eat there.
    /// </summary>
    internal sealed class AnimalFeedingBehaviour : MonoBehaviour
    {
        private Tameable _tameable;
        private BaseAI _ai;
        private ZNetView _nview;
        private Container _target;
        private float _nextSearch;
        private float _targetSince;
        private Container _blockedTarget;
        private float _blockedUntil;
        private bool _hasSupportedDiet;
        private TamedStanceProfile _stanceProfile;
        private float _nextDietCheck;

        internal bool IsFeeding =>
            _target != null || (_tameable != null && AnimalFeedRuntime.HasPendingRequest(_tameable));

        private void Awake()
        {
            _tameable = GetComponent<Tameable>();
            _ai = GetComponent<BaseAI>();
            _nview = GetComponent<ZNetView>();
            _hasSupportedDiet = AnimalFeedPolicy.HasSupportedDiet(_tameable);
            _stanceProfile = TamedStanceRegistry.Resolve(_tameable);
            // Unlike the ground behaviour, an unsupported diet is first rechecked 15 seconds after
            // Awake.
            _nextDietCheck = Time.time + 15f;
            // Staggers the first search by up to 0.99 seconds per instance.
            _nextSearch = Time.time + (Mathf.Abs(GetInstanceID()) % 100) * 0.01f;
        }

        private void OnDisable()
        {
            ClearTarget();
            if (_tameable != null)
                AnimalFeedRuntime.CancelPendingRequest(_tameable);
        }

        private float _nextIdleCheck;
        private const float IdleCheckInterval = 0.2f;

        private void LateUpdate()
        {
            float now = Time.time;
            // Idle updates run every 0.2 seconds, and updates run every frame while a container is
            // targeted.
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
            // Besides the gates the ground behaviour uses, a ridden animal, the container-feeding
            // switch and a pending feed request all stop container feeding.
            if (!_hasSupportedDiet || _tameable == null || _ai == null || _nview == null ||
                !_nview.IsValid() || !_nview.IsOwner() ||
                (MonsterMayhemConfig.EnableTaming != null &&
                !MonsterMayhemConfig.EnableTaming.Value) ||
                MonsterMayhemConfig.EnableContainerFeeding == null ||
                !MonsterMayhemConfig.EnableContainerFeeding.Value || !_tameable.IsHungry() ||
                PathOfValheimanCompatibility.OwnsCompanion(_nview) ||
                MountInteractionService.IsBeingRidden(_tameable) ||
                TamedStanceStateService.HasMovementPriority(_tameable, _stanceProfile)
                || AnimalFeedRuntime.HasPendingRequest(_tameable))
            {
                ClearTarget();
                return;
            }

            var monsterAi = _ai as MonsterAI;
            // The game AI already has something to eat in view, so this behaviour stands down.
            if (monsterAi != null && monsterAi.m_consumeTarget != null)
            {
                ClearTarget();
                return;
            }

            if (_target == null)
            {
                if (now < _nextSearch)
                    return;

                // Config values are clamped from below: the search interval is at least 0.5
                // seconds (default 3) and the range at least 2 units (default 12).
                float searchInterval = Mathf.Max(0.5f,
                    MonsterMayhemConfig.ContainerSearchInterval != null
                        ? MonsterMayhemConfig.ContainerSearchInterval.Value
                        : 3f);
                _nextSearch = now + searchInterval;

                float range = Mathf.Max(2f,
                    MonsterMayhemConfig.ContainerSearchRange != null
                        ? MonsterMayhemConfig.ContainerSearchRange.Value
                        : 12f);
                // A container that timed out is passed as ignored until its 20-second block ends,
                // after which the block is cleared.
                var ignored = _blockedTarget != null && now < _blockedUntil ? _blockedTarget : null;
                if (now >= _blockedUntil)
                    _blockedTarget = null;

                _target = AnimalContainerIndex.FindNearestWithFood(
                    _tameable, transform.position, range, ignored);
                _targetSince = now;
                if (_target == null)
                    return;

                // A found container replaces any follow target on the MonsterAI.
                if (monsterAi != null && monsterAi.GetFollowTarget() != null)
                    monsterAi.SetFollowTarget(null);
            }

            // Checked on every pass, so a container that is disabled or taken by another animal
            // mid-walk is dropped at once.
            if (_target == null || !AnimalContainerIndex.IsEnabled(_target) ||
                AnimalFeedRuntime.IsContainerInUse(_target))
            {
                ClearTarget();
                return;
            }

            // Interact range is at least 0.75 (default 2.25). MoveTo aims for 80% of it, 1.8 units
            // by default, and being within the full range also counts as arrival.
            float interactRange = Mathf.Max(0.75f,
                MonsterMayhemConfig.ContainerInteractRange != null
                    ? MonsterMayhemConfig.ContainerInteractRange.Value
                    : 2.25f);
            if (AnimalFeedRuntime.MoveTo(_ai, _target.transform.position, interactRange * 0.8f, false) ||
                Vector3.Distance(transform.position, _target.transform.position) <= interactRange)
            {
                bool consumed = AnimalFeedRuntime.TryConsumeFromContainer(
                    _tameable, _ai, _target);
                ClearTarget();
                // A successful meal allows the next search after 1 second; a failed attempt waits
                // 4.
                _nextSearch = now + (consumed ? 1f : 4f);
            }
            else if (now - _targetSince > 10f)
            {
                _blockedTarget = _target;
                _blockedUntil = now + 20f;
                ClearTarget();
                _nextSearch = now + 2f;
            }
        }

        private void ClearTarget()
        {
            _target = null;
        }
    }
}
