// Stand-in for the Unity engine's physics: ray casts against box and sphere colliders, rigid bodies
// that move by their velocity and slow to rest, and the orthographic camera. Contacts are not computed.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        internal virtual float Hit(Ray ray) { return -1; }
        internal virtual bool Contains(Vector3 p) { return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        Vector3 Half()
        {
            var s = transform.lossyScale;
            return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
        }

        internal override bool Contains(Vector3 p)
        {
            var d = p - transform.position - center; var h = Half();
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }

        internal override float Hit(Ray ray)
        {
            var c = transform.position + center; var h = Half();
            if (h.x <= 0 || h.y <= 0) return -1;
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z }, e = { h.x, h.y, h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (Math.Abs(o[i]) > e[i]) return -1; continue; }
                float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        float R() { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        internal override bool Contains(Vector3 p) { return (p - transform.position - center).magnitude <= R(); }

        internal override float Hit(Ray ray)
        {
            var oc = ray.origin - transform.position - center;
            float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - R() * R(), disc = b * b - c;
            if (disc < 0 || R() <= 0) return -1;
            var t = -b - (float)Math.Sqrt(disc);
            return t >= 0 ? t : -1;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    /// <summary>
    /// AddForce ignores its mode, so ForceMode.Force also adds the whole force at once, where Unity
    /// scales it by the step time and mass.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        const float drag = 1.5f;

        // A body of unit mass: an impulse adds to the velocity as it is.
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }

        /// <summary>
        /// useGravity is never read, so bodies do not fall, and angularVelocity slows but never
        /// turns the transform; Unity applies both.
        /// </summary>
        internal void Move(float dt)
        {
            if (isKinematic) return;
            transform.position += velocity * dt;
            velocity *= Math.Max(0, 1 - drag * dt);
            angularVelocity *= Math.Max(0, 1 - drag * dt);
            if (velocity.magnitude < 0.05f) velocity = Vector3.zero;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit); }

        /// <summary>The nearest enabled collider of an active object along the ray; one the ray starts inside is passed over.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            if (ray.direction == Vector3.zero) return false;
            foreach (var c in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList())
            {
                if (!c.enabled || c.Contains(ray.origin)) continue;
                var t = c.Hit(ray);
                if (t >= 0 && t < hit.distance) hit = new RaycastHit { distance = t, collider = c, point = ray.origin + ray.direction * t };
            }
            return hit.collider != null;
        }
    }

    /// <summary>An orthographic camera looking along +z, 100 screen pixels to a world unit.</summary>
    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 100;
        /// <summary>
        /// Any Camera the search finds; Unity takes the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) * PixelsPerUnit + Screen.width / 2f, (w.y - c.y) * PixelsPerUnit + Screen.height / 2f, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
    }
}
