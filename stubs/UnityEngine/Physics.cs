// Stands in for the Unity engine: colliders, Rigidbody (a holder of its values: nothing is simulated),
// LayerMask, and Physics ray queries over the box, sphere and capsule colliders of live objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public struct LayerMask
    {
        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };

        // Built-in layers, then names met for the first time get the next free user layer.
        static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public static int NameToLayer(string name)
        {
            int i = s_names.IndexOf(name);
            if (i >= 0 || string.IsNullOrEmpty(name)) return i;
            if (s_names.Count >= 32) return -1;
            s_names.Add(name);
            return s_names.Count - 1;
        }
        public static string LayerToName(int layer) => layer >= 0 && layer < s_names.Count ? s_names[layer] : "";
        public static int GetMask(params string[] names) { int m = 0; foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        // The world-space axis-aligned box around the collider.
        public Bounds bounds
        {
            get
            {
                var (c, e) = LocalBox();
                var b = new Bounds(transform.TransformPoint(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(c + Vector3.Scale(e, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
                return b;
            }
        }
        internal virtual (Vector3 center, Vector3 extents) LocalBox() => (Vector3.zero, Vector3.one * 0.5f);
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!Hit(ray, out float d, out Vector3 n) || d > maxDistance) return false;
            hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = this };
            return true;
        }

        // Entry distance along the ray (rays starting inside do not hit, as in Unity); the local box by default.
        internal virtual bool Hit(Ray ray, out float distance, out Vector3 normal)
        {
            var (c, e) = LocalBox();
            return HitBox(transform, c, e, ray, out distance, out normal);
        }

        internal static bool HitBox(Transform t, Vector3 center, Vector3 extents, Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0; normal = Vector3.zero;
            // The ray in the box's local space; with an unnormalized direction the ray parameter stays the world distance.
            var o = t.InverseTransformPoint(ray.origin) - center;
            var d = t.InverseTransformVector(ray.direction);
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (Math.Abs(o[i]) > extents[i]) return false; continue; }
                float t1 = (-extents[i] - o[i]) / d[i], t2 = (extents[i] - o[i]) / d[i];
                float s = -1;
                if (t1 > t2) { (t1, t2) = (t2, t1); s = 1; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                tmax = Math.Min(tmax, t2);
            }
            if (tmax < tmin || tmin < 0 || axis < 0) return false;
            var ln = Vector3.zero; ln[axis] = sign;
            distance = tmin;
            normal = t.TransformDirection(ln).normalized;
            return true;
        }

        internal static bool HitSphere(Vector3 c, float r, Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0; normal = Vector3.zero;
            var oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r;
            if (cc < 0) return false; // starts inside
            float disc = b * b - cc;
            if (disc < 0) return false;
            float t = -b - Mathf.Sqrt(disc);
            if (t < 0) return false;
            distance = t;
            normal = (ray.GetPoint(t) - c).normalized;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override (Vector3, Vector3) LocalBox() => (center, size * 0.5f);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override (Vector3, Vector3) LocalBox() => (center, Vector3.one * radius);
        float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override bool Hit(Ray ray, out float distance, out Vector3 normal) => HitSphere(transform.TransformPoint(center), WorldRadius, ray, out distance, out normal);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public int direction { get; set; } = 1; // 0 = X, 1 = Y, 2 = Z
        internal override (Vector3, Vector3) LocalBox() { var e = Vector3.one * radius; e[direction] = Math.Max(radius, height / 2); return (center, e); }

        // The capsule as the segment p0-p1 swept by a sphere of radius r: the nearest of the two end spheres and the side.
        internal override bool Hit(Ray ray, out float distance, out Vector3 normal)
        {
            var s = transform.lossyScale;
            float axisScale = Math.Abs(s[direction]), other = 0;
            for (int i = 0; i < 3; i++) if (i != direction) other = Math.Max(other, Math.Abs(s[i]));
            float r = radius * other, half = Math.Max(0, height * axisScale / 2 - r);
            var ax = Vector3.zero; ax[direction] = 1;
            var axis = transform.TransformDirection(ax).normalized;
            var c = transform.TransformPoint(center);
            Vector3 p0 = c - axis * half, p1 = c + axis * half;
            distance = float.PositiveInfinity; normal = Vector3.zero;
            // inside: no hit
            var rel = ray.origin - p0;
            float proj = Mathf.Clamp(Vector3.Dot(rel, axis), 0, 2 * half);
            if ((p0 + axis * proj - ray.origin).sqrMagnitude < r * r) return false;
            if (HitSphere(p0, r, ray, out float d0, out Vector3 n0)) { distance = d0; normal = n0; }
            if (HitSphere(p1, r, ray, out float d1, out Vector3 n1) && d1 < distance) { distance = d1; normal = n1; }
            // side: solve |(o + t d - p0) x axis|^2 = r^2
            var dp = ray.direction - axis * Vector3.Dot(ray.direction, axis);
            var op = rel - axis * Vector3.Dot(rel, axis);
            float a = dp.sqrMagnitude, b = 2 * Vector3.Dot(dp, op), cc = op.sqrMagnitude - r * r;
            if (a > 1e-12f)
            {
                float disc = b * b - 4 * a * cc;
                if (disc >= 0)
                {
                    float t = (-b - Mathf.Sqrt(disc)) / (2 * a);
                    float along = Vector3.Dot(ray.GetPoint(t) - p0, axis);
                    if (t >= 0 && along >= 0 && along <= 2 * half && t < distance)
                    {
                        distance = t;
                        var hp = ray.GetPoint(t);
                        normal = (hp - (p0 + axis * along)).normalized;
                    }
                }
            }
            return !float.IsPositiveInfinity(distance);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1;
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        // Forces change the velocity as one fixed step would; positions are not integrated.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public static bool queriesHitTriggers { get; set; } = true;
        static IEnumerable<Collider> Candidates(int mask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && ((1 << c.gameObject.layer) & mask) != 0 && (triggers || !c.isTrigger)) yield return c;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Candidates(layerMask, q))
                if (c.Raycast(ray, out var h, maxDistance)) hits.Add(h);
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var all = RaycastAll(ray, maxDistance, layerMask, q);
            hitInfo = all.Length > 0 ? all[0] : default;
            return all.Length > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(ray, out _, maxDistance, layerMask, q);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, q);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask, q);
    }
}
