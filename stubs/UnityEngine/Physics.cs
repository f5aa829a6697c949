// Stand-in for the Unity engine (not rebuilt): a plain camera mapping, box colliders, rays and
// rigidbodies whose forces change their velocity (no gravity, no collisions).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float pixelsPerUnit = 100;

        public static Camera mainCamera => Engine.All<Camera>().FirstOrDefault();

        // The screen looks along +z; a pixel is a hundredth of a unit.
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(transform.position + new Vector3((p.x - Screen.width / 2f) / pixelsPerUnit, (p.y - Screen.height / 2f) / pixelsPerUnit, 0), transform.forward);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3(d.x * pixelsPerUnit + Screen.width / 2f, d.y * pixelsPerUnit + Screen.height / 2f, d.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public class Collider : Component { }

    // A box at its object, its size the object's scale.
    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;

        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
        {
            var away = transform.position - position;
            // upwardsModifier is ignored here, whereas Unity uses it to lift the push.
            if (away.magnitude > 0) AddForce(away * (force * Math.Max(0, 1 - away.magnitude / radius) / away.magnitude));
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = default;
            foreach (var c in Engine.All<Collider>())
            {
                float d = Distance(ray, c);
                if (d <= distance && (!hit.collider || d < hit.distance)) hit = new RaycastHit { collider = c, distance = d };
            }
            return hit.collider;
        }

        static float Distance(Ray ray, Collider c)
        {
            Vector3 centre = c.transform.position, size = c.transform.localScale;
            // A ray that starts inside a box hits it at distance 0 here; Unity's Raycast does not
            // report colliders that contain the origin.
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], low = centre[i] - size[i] / 2, high = centre[i] + size[i] / 2;
                if (d == 0)
                {
                    if (o < low || o > high) return float.PositiveInfinity;
                    continue;
                }
                near = Math.Max(near, Math.Min((low - o) / d, (high - o) / d));
                far = Math.Min(far, Math.Max((low - o) / d, (high - o) / d));
            }
            return near <= far ? near : float.PositiveInfinity;
        }

        /// <summary>
        /// This compares the sphere only with each collider's centre, whereas Unity tests the
        /// collider's volume.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.All<Collider>().Where(c => (c.transform.position - position).magnitude <= radius).ToArray();
    }
}
