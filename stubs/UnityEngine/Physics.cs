// Unity engine stand-in: plain physics. Sphere and box colliders (world bounds from position and
// centre, axis-aligned), triggers, OnTriggerEnter / OnCollisionEnter when two colliders start to
// overlap, raycasts against a layer mask, and rigidbodies with velocity, drag, AddForce and gravity
// over the ground at y = 0. A rigidbody's solid box is pushed out of solid boxes without one (walls);
// no friction, and bodies do not push each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;
        /// <summary>
        /// Unknown names are appended to the list and get the new index, so every name gets a
        /// layer; Unity instead returns -1 for a layer name that is not defined.
        /// </summary>
        public static int NameToLayer(string name)
        {
            int i = names.IndexOf(name);
            if (i >= 0) return i;
            names.Add(name);
            return names.Count - 1;
        }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public abstract class Collider : Component
    {
        [SerializeField] internal bool enabledValue = true;
        public bool isTrigger;
        public Vector3 center;
        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; if (!value) Physics.Forget(this); }
        }
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }
        internal Vector3 WorldCenter { get { return transform.position + transform.rotation * center; } }
        internal abstract Vector3 Extents { get; }
        internal abstract bool RayHit(Vector3 origin, Vector3 dir, out float distance);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Extents { get { return Vector3.one * radius; } }
        internal override bool RayHit(Vector3 o, Vector3 d, out float distance)
        {
            Vector3 m = o - WorldCenter;
            float b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - radius * radius;
            distance = 0;
            // A ray that starts inside the sphere hits it here at distance 0; Unity's raycasts do
            // not detect colliders that contain the ray's origin.
            if (c <= 0) return true;
            float disc = b * b - c;
            if (b > 0 || disc < 0) return false;
            distance = -b - (float)Math.Sqrt(disc);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Extents { get { return size / 2; } }
        internal override bool RayHit(Vector3 o, Vector3 d, out float distance)
        {
            Vector3 min = WorldCenter - Extents, max = WorldCenter + Extents;
            float near = 0, far = float.MaxValue;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                near = Math.Max(near, t1); far = Math.Min(far, t2);
                if (near > far) return false;
            }
            // As with the sphere, an origin inside the box gives a hit at distance 0, which Unity
            // does not report.
            distance = near;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag, angularDrag, mass = 1;
        public bool useGravity = true;

        /// <summary>A force over one physics step.</summary>
        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }


        internal override void EngineUpdate()
        {
            // Unity moves rigidbodies in fixed physics steps; here each body moves once per engine
            // update by the constant 1/60 s deltaTime.
            float dt = Time.deltaTime;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= Math.Max(0, 1 - drag * dt);
            Vector3 p = transform.position + velocity * dt;
            if (useGravity && p.y < 0 && transform.position.y >= -0.001f) { p.y = 0; velocity.y = 0; }
            transform.position = p;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Forget(Collider c) { touching.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c); }

        static IEnumerable<Collider> Live()
        {
            return Engine.sceneObjects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabledValue && !c.destroyed);
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca = a.WorldCenter, cb = b.WorldCenter;
            if (a is SphereCollider sa && b is SphereCollider sb) return (ca - cb).magnitude <= sa.radius + sb.radius;
            if (a is SphereCollider s1 && b is BoxCollider b1) return SphereBox(ca, s1.radius, b1);
            if (b is SphereCollider s2 && a is BoxCollider b2) return SphereBox(cb, s2.radius, b2);
            Vector3 ea = a.Extents, eb = b.Extents;
            return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y && Math.Abs(ca.z - cb.z) <= ea.z + eb.z;
        }

        static bool SphereBox(Vector3 c, float r, BoxCollider box)
        {
            Vector3 min = box.WorldCenter - box.Extents, max = box.WorldCenter + box.Extents;
            Vector3 q = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
            return (q - c).magnitude <= r;
        }

        /// <summary>Once a frame: sends the enter messages for the pairs that started to overlap.</summary>
        internal static void Step()
        {
            var all = Live().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    now.Add((a, b));
                }
            var entered = now.Where(p => !touching.Contains(p)).ToList();
            touching.Clear();
            touching.UnionWith(now);
            // Only enter messages are sent; unlike Unity, no OnTriggerStay, OnTriggerExit,
            // OnCollisionStay or OnCollisionExit is ever sent.
            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
                else { Send(a, "OnCollisionEnter", new Collision { collider = b }); Send(b, "OnCollisionEnter", new Collision { collider = a }); }
            }
            // A rigidbody's solid box is moved out of each solid box that has no rigidbody, the shortest way.
            var solid = Live().OfType<BoxCollider>().Where(c => !c.isTrigger).ToLookup(c => c.attachedRigidbody);
            foreach (var body in solid.Where(g => g.Key != null))
                foreach (var a in body)
                    foreach (var b in solid[null])
                        if (Overlap(a, b)) body.Key.transform.position += PushOut(a, b);
        }

        static Vector3 PushOut(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.WorldCenter - b.WorldCenter, push = Vector3.zero;
            float least = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float depth = a.Extents[i] + b.Extents[i] - Math.Abs(d[i]);
                if (depth >= least) continue;
                least = depth;
                push = Vector3.zero;
                push[i] = d[i] < 0 ? -depth : depth;
            }
            return push;
        }

        static void Send(Collider target, string message, object arg)
        {
            if (target.destroyed || !target.enabledValue || !target.gameObject.activeInHierarchy) return;
            foreach (var m in target.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (m.enabledValue && !m.destroyed) Engine.Call(m, message, arg);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default(RaycastHit);
            direction = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.RayHit(origin, direction, out float d) && d <= maxDistance && d < best)
                {
                    best = d;
                    hit = new RaycastHit { collider = c };
                }
            }
            return hit.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            // Unity's overload without a mask uses the default raycast layers, which leave out
            // Ignore Raycast; this stub passes ~0, so every layer can be hit.
            return Raycast(origin, direction, out hit, maxDistance, ~0);
        }
    }
}
