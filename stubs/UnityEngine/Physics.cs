// Stand-in for the Unity engine's physics: colliders are spheres, capsules (treated by their
// radius and height around the centre) and boxes (turned with their object) on live objects;
// queries answer from them by distance, nearest first, and casts pass through colliders they
// start inside, as the engine's do. Rigidbody keeps its velocity; creatures move it themselves
// (Character).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Queries keep only the colliders that pass Collider.Answers (alive, enabled, on a layer in
    /// the mask, and not a trigger that the query ignores), then measure each one with its
    /// ClosestPoint or Cast override and sort the matches by distance.
    /// </summary>
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        private static readonly List<string> Names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
        };

        /// <summary>
        /// In this stub, a name that is not yet a layer is added as a new layer, up to 32 in all;
        /// Unity returns -1 for any undefined layer name.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int i = Names.IndexOf(layerName);
            if (i >= 0) return i;
            if (Names.Count >= 32) return -1;
            Names.Add(layerName);
            return Names.Count - 1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }

            return mask;
        }
    }

    public class Collider : Component
    {
        private bool _enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public bool enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        /// <summary>Radius of the sphere the collider answers queries with.</summary>
        internal virtual float QueryRadius => 0.5f;

        internal virtual float HalfHeight => 0f;

        public Vector3 WorldCenter => transform.position + transform.rotation * center;

        public virtual Bounds bounds
        {
            get
            {
                float r = QueryRadius;
                return new Bounds(WorldCenter, new Vector3(r * 2f, (r + HalfHeight) * 2f, r * 2f));
            }
        }

        public virtual Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 c = WorldCenter;
            float h = HalfHeight;
            var axisPoint = new Vector3(c.x, Mathf.Clamp(p.y, c.y - h, c.y + h), c.z);
            Vector3 d = p - axisPoint;
            float r = QueryRadius;
            return d.magnitude <= r ? p : axisPoint + d.normalized * r;
        }

        internal bool Answers(int mask, QueryTriggerInteraction triggers) =>
            !destroyed && _enabled && gameObject.IsLive && (mask & (1 << gameObject.layer)) != 0 &&
            !(isTrigger && triggers == QueryTriggerInteraction.Ignore);

        /// <summary>Distance along the ray (origin + t·dir) at which a sphere of radius
        /// <paramref name="castRadius"/> first touches this collider; false if it never does.</summary>
        internal virtual bool Cast(Vector3 origin, Vector3 dir, float castRadius, out float t, out Vector3 normal)
        {
            Vector3 c = WorldCenter;
            float h = HalfHeight;
            Vector3 closestOnRay = origin + dir * Math.Max(0f, Vector3.Dot(new Vector3(c.x, origin.y, c.z) - origin, dir));
            c.y = Mathf.Clamp(closestOnRay.y, c.y - h, c.y + h);
            float r = QueryRadius + castRadius;
            Vector3 oc = origin - c;
            float b = Vector3.Dot(oc, dir);
            float disc = b * b - (oc.sqrMagnitude - r * r);
            t = 0f;
            normal = Vector3.up;
            if (disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            normal = (origin + dir * t - c).normalized;
            return t >= 0f;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float QueryRadius => radius * MaxScale(transform.lossyScale);

        internal static float MaxScale(Vector3 s) => Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override float QueryRadius => radius * SphereCollider.MaxScale(transform.lossyScale);
        /// <summary>
        /// The capsule's axis here is always the world vertical through its centre, whatever the
        /// object's rotation; Unity's capsule turns with its object and can lie along x, y or z.
        /// </summary>
        internal override float HalfHeight => Math.Max(0f, height * 0.5f * Math.Abs(transform.lossyScale.y) - QueryRadius);
    }

    /// <summary>A box in its object's frame: queries turn the point or ray into that frame.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        private Vector3 Extents => Vector3.Scale(size, transform.lossyScale) * 0.5f;

        private Quaternion ToLocal => Quaternion.Inverse(transform.rotation);

        /// <summary>The world-axis box around the turned box.</summary>
        public override Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 e = Extents, reach = Vector3.zero;
                foreach (Vector3 axis in new[] { r * new Vector3(e.x, 0f, 0f), r * new Vector3(0f, e.y, 0f), r * new Vector3(0f, 0f, e.z) })
                {
                    for (int i = 0; i < 3; i++) reach[i] += Math.Abs(axis[i]);
                }

                return new Bounds(WorldCenter, reach * 2f);
            }
        }

        internal override float QueryRadius => 0f;

        public override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 e = Extents;
            return WorldCenter + transform.rotation * Vector3.Max(-e, Vector3.Min(e, ToLocal * (p - WorldCenter)));
        }

        /// <summary>
        /// In this stub, the box is grown by the cast radius on every side, so a sphere cast meets
        /// square edges and corners; Unity's sphere cast rounds them.
        /// </summary>
        internal override bool Cast(Vector3 origin, Vector3 dir, float castRadius, out float t, out Vector3 normal)
        {
            Vector3 hi = Extents + Vector3.one * castRadius, lo = -hi;
            Vector3 localOrigin = ToLocal * (origin - WorldCenter), localDir = ToLocal * dir;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            normal = Vector3.up;
            t = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = localOrigin[axis], d = localDir[axis];
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo[axis] || o > hi[axis]) return false;
                    continue;
                }

                float t1 = (lo[axis] - o) / d, t2 = (hi[axis] - o) / d;
                var n = Vector3.zero;
                n[axis] = t1 < t2 ? -1f : 1f;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin)
                {
                    tmin = t1;
                    normal = transform.rotation * n;
                }

                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }

            t = tmin;
            return tmin >= 0f;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;

        private static IEnumerable<Collider> Colliders(int mask, QueryTriggerInteraction queryTriggerInteraction) =>
            Object.Live.OfType<Collider>().Where(c => c.Answers(mask, queryTriggerInteraction)).ToList();

        /// <summary>
        /// This stub orders the results nearest first; Unity returns overlap results in no set
        /// order.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Colliders(layerMask, queryTriggerInteraction)
                .Select(c => (c, d: Vector3.Distance(c.ClosestPoint(position), position)))
                .Where(x => x.d <= radius)
                .OrderBy(x => x.d)
                .Select(x => x.c)
                .ToArray();

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var found = OverlapSphere(position, radius, layerMask, queryTriggerInteraction);
            int n = Math.Min(found.Length, results.Length);
            Array.Copy(found, results, n);
            return n;
        }

        private static List<RaycastHit> CastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude < 1e-10f) return hits;
            foreach (var c in Colliders(layerMask, queryTriggerInteraction))
            {
                if (!c.Cast(origin, dir, radius, out float t, out Vector3 normal) || t > maxDistance) continue;
                hits.Add(new RaycastHit { collider = c, distance = t, normal = normal, point = origin + dir * t - normal * radius });
            }

            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            CastAll(origin, 0f, direction, maxDistance, layerMask, queryTriggerInteraction).Count > 0;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var hits = CastAll(origin, 0f, direction, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.FirstOrDefault();
            return hits.Count > 0;
        }

        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var hits = CastAll(origin, 0f, direction, maxDistance, layerMask, queryTriggerInteraction);
            int n = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = hits[i];
            return n;
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var hits = CastAll(origin, radius, direction, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.FirstOrDefault();
            return hits.Count > 0;
        }
    }
}
