// Stand-in for the Unity engine: box colliders, rays, the top-down camera.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>
        /// The nearest enabled box collider of an active object within maxDistance; a box that holds the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.PositiveInfinity;
            // Only box colliders are tested, unlike Unity, whose raycasts hit every collider type.
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled && (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                // Rotation and scale of the transform are ignored here, unlike Unity, where a
                // BoxCollider turns and scales with it.
                Vector3 min = box.transform.position + box.center - box.size / 2;
                Vector3 max = min + box.size;
                if (Inside(origin, min, max)) continue;
                float t = Enter(origin, dir, min, max);
                if (t >= 0 && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = box, distance = t, point = origin + dir * t };
                }
            }
            return !float.IsPositiveInfinity(best);
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max)
        {
            return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        }

        /// <summary>Distance along the ray to where it enters the box, or -1.</summary>
        static float Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (ds[i] == 0)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    /// <summary>A top-down view: screen x, y are world x, z.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Screen x, y become world x, z with a straight-down ray, unlike Unity, which projects
            // pixel coordinates through the camera.
            return new Ray(new Vector3(position.x, transform.position.y, position.y), Vector3.down);
        }
    }
}
