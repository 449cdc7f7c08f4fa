// Stands in for the Unity engine: colliders, Rigidbody (a holder of its values: nothing is simulated),
// LayerMask, and Physics ray queries over the box, sphere and capsule colliders of live objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_Mask;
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
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        /// <summary>
        /// Unity gives the transform of the attached Rigidbody when there is one; this stub always
        /// gives the collider's own transform.
        /// </summary>
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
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
        public Vector3 size { get; set; } = Vector3.one;
        internal override (Vector3, Vector3) LocalBox() => (Vector3.zero, size * 0.5f);
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override (Vector3, Vector3) LocalBox() => (Vector3.zero, Vector3.one * radius);
        float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        /// <summary>
        /// The sphere is centred on the transform's position, with its radius scaled by the largest
        /// absolute axis of lossyScale; Unity's SphereCollider also has a center offset, which this
        /// stub lacks.
        /// </summary>
        internal override bool Hit(Ray ray, out float distance, out Vector3 normal) => HitSphere(transform.position, WorldRadius, ray, out distance, out normal);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        const int Axis = 1; // every capsule here stands along its Y
        internal override (Vector3, Vector3) LocalBox() { var e = Vector3.one * radius; e[Axis] = Math.Max(radius, height / 2); return (center, e); }

        // The capsule as the segment p0-p1 swept by a sphere of radius r: the nearest of the two end spheres and the side.
        internal override bool Hit(Ray ray, out float distance, out Vector3 normal)
        {
            var s = transform.lossyScale;
            float axisScale = Math.Abs(s[Axis]), other = 0;
            for (int i = 0; i < 3; i++) if (i != Axis) other = Math.Max(other, Math.Abs(s[i]));
            float r = radius * other, half = Math.Max(0, height * axisScale / 2 - r);
            var axis = transform.TransformDirection(Vector3.up).normalized;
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
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        // A force changes the velocity of a body of mass 1 as one fixed step would; positions are not integrated.
        public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime; }
        /// <summary>
        /// Unity also turns a force applied away from the centre of mass into torque; here the
        /// position is ignored and only the velocity changes, through AddForce.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        // Triggers are hit too, as by Unity's default.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0 && c.Raycast(ray, out var h, maxDistance)) hits.Add(h);
            // Unity returns RaycastAll hits in no set order; this stub sorts them nearest first,
            // which Raycast below relies on to pick the closest hit.
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var all = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = all.Length > 0 ? all[0] : default;
            return all.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
    }
}
