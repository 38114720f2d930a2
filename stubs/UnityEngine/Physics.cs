// Stand-in for UnityEngine (3D physics: Physics, Rigidbody, Collider/Box/Sphere/Mesh, RaycastHit):
// rigidbodies integrated each fixed step, colliders as world-space boxes, trigger enter/exit messages,
// ray and sphere casts against the boxes. No collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;

        Vector3 m_Acceleration;

        // A force (ForceMode.Force): acceleration force / mass during the next fixed step.
        public void AddForce(Vector3 force) => m_Acceleration += force / (mass > 0f ? mass : 1f);

        internal void Integrate(float dt)
        {
            Vector3 a = m_Acceleration;
            m_Acceleration = new Vector3(0f, 0f, 0f);
            if (useGravity) a += Physics.gravity;
            velocity += a * dt;
            transform.position += velocity * dt;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    var rb = t.m_GameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>World-space axis-aligned box.</summary>
        internal abstract void GetBounds(out Vector3 min, out Vector3 max);

        internal bool Usable => enabled && !m_Destroyed && m_GameObject.IsLive && m_GameObject.activeInHierarchy;

        /// <summary>Box of the local box center ± half, through the transform.</summary>
        internal void LocalBoxBounds(Vector3 center, Vector3 half, out Vector3 min, out Vector3 max)
        {
            // In this stub the box is the axis-aligned hull of the eight transformed corners, so a
            // rotated box covers more space than Unity's oriented collider.
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3(center.x + ((i & 1) != 0 ? half.x : -half.x),
                                         center.y + ((i & 2) != 0 ? half.y : -half.y),
                                         center.z + ((i & 4) != 0 ? half.z : -half.z));
                Vector3 p = transform.TransformPoint(corner);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override void GetBounds(out Vector3 min, out Vector3 max) => LocalBoxBounds(center, size / 2f, out min, out max);
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        /// <summary>
        /// In this stub the sphere is the cube around it, so its corners overlap and get hit,
        /// unlike Unity's true sphere.
        /// </summary>
        internal override void GetBounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position;
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            min = c - new Vector3(r, r, r);
            max = c + new Vector3(r, r, r);
        }
    }

    /// <summary>No meshes here: a unit box through the transform.</summary>
    public class MeshCollider : Collider
    {
        internal override void GetBounds(out Vector3 min, out Vector3 max) =>
            LocalBoxBounds(new Vector3(0f, 0f, 0f), new Vector3(0.5f, 0.5f, 0.5f), out min, out max);
    }

    public struct RaycastHit
    {
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>
        /// This stub has no setter, where Unity lets Physics.gravity be assigned.
        /// </summary>
        public static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);

        static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => s_Touching.Clear();

        static List<T> Live<T>() where T : Component
        {
            var list = new List<T>();
            foreach (var go in EngineLoop.s_Objects.ToArray())
            {
                if (!go.IsLive || !go.activeInHierarchy) continue;
                foreach (var c in go.m_Components)
                    if (c is T t && !c.m_Destroyed) list.Add(t);
            }
            return list;
        }

        /// <summary>One fixed step: integrate rigidbodies, then send trigger enter/exit.</summary>
        internal static void Step(float dt)
        {
            foreach (var rb in Live<Rigidbody>())
                if (!rb.m_Destroyed) rb.Integrate(dt);

            var colliders = Live<Collider>().FindAll(c => c.enabled);
            int n = colliders.Count;
            var mins = new Vector3[n];
            var maxs = new Vector3[n];
            var bodies = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                colliders[i].GetBounds(out mins[i], out maxs[i]);
                bodies[i] = colliders[i].attachedRigidbody;
            }
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // A pair of solid colliders is skipped, so in this stub no OnCollision
                    // messages are ever sent, unlike Unity.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!Overlap(mins[i], maxs[i], mins[j], maxs[j])) continue;
                    var key = Key(a, b);
                    now.Add(key);
                    if (!s_Touching.Contains(key)) entered.Add(key);
                }
            var exited = new List<(Collider, Collider)>();
            foreach (var key in s_Touching)
                if (!now.Contains(key) && key.Item1.Usable && key.Item2.Usable) exited.Add(key);
            s_Touching = now;

            // In this stub only enter and exit are sent, where Unity also sends OnTriggerStay each
            // fixed step while a pair keeps touching.
            foreach (var (a, b) in entered) { Notify(a, b, "OnTriggerEnter"); Notify(b, a, "OnTriggerEnter"); }
            foreach (var (a, b) in exited) { Notify(a, b, "OnTriggerExit"); Notify(b, a, "OnTriggerExit"); }
        }

        static (Collider, Collider) Key(Collider a, Collider b) =>
            a.m_InstanceID < b.m_InstanceID ? (a, b) : (b, a);

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax) =>
            amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;

        // Sent to the behaviours of the collider's object and of its Rigidbody's object (disabled ones too, as Unity does).
        static void Notify(Collider self, Collider other, string message)
        {
            if (!self.Usable) return;
            var targets = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb != null && !ReferenceEquals(rb.gameObject, self.gameObject)) targets.Add(rb.gameObject);
            foreach (var go in targets)
                foreach (var c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed && go.IsLive && go.activeInHierarchy)
                        EngineLoop.Send(mb, message, other);
        }

        // ---- queries (triggers are hit too, like Unity's default) ----

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity) =>
            Raycast(origin, direction, out _, maxDistance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            var hits = Cast(origin, direction, 0f, maxDistance);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) =>
            Cast(ray.origin, ray.direction, 0f, float.PositiveInfinity).ToArray();

        /// <summary>
        /// In this stub the sweep is a ray against each box grown by the radius on every axis, so
        /// box corners hit earlier than Unity's true sphere sweep would.
        /// </summary>
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            var hits = Cast(ray.origin, ray.direction, radius, maxDistance);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        /// <summary>Hits sorted by distance; a collider that already contains the start is not hit (as in Unity).</summary>
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            float len = direction.magnitude;
            if (len < 1e-9f) return hits;
            Vector3 d = direction / len;
            var r = new Vector3(radius, radius, radius);
            foreach (var c in Live<Collider>())
            {
                if (!c.enabled || ((1 << c.gameObject.layer) & DefaultRaycastLayers) == 0) continue;
                c.GetBounds(out var min, out var max);
                if (!RayBox(origin, d, min - r, max + r, out float t) || t > maxDistance) continue;
                hits.Add(new RaycastHit { distance = t, collider = c });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tEnter)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            tEnter = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                if (Math.Abs(da) < 1e-9f)
                {
                    if (oa < lo || oa > hi) return false;
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
            }
            if (tmin > tmax || tmin < 0f) return false;
            tEnter = tmin;
            return true;
        }
    }
}
