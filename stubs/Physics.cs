// Stand-in for Unity's physics and camera (Collider, Rigidbody, Physics, Camera): not Unity.
// Colliders are axis-aligned boxes; triggers report Enter, Stay and Exit each fixed step; bodies keep
// the forces they are given, but no rigid-body motion is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal bool Overlaps(Collider o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x
                && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + o.size.z;
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 force;
        /// <summary>
        /// The mode is ignored and forces only add up in a field; Unity's AddForce changes the
        /// body's velocity by mode in the physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { this.force = this.force + force; }
    }

    public class Collision { }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The nearest collider box that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (var c in Live())
            {
                // near starts at 0, so a ray whose origin is inside a box hits it at distance 0; a
                // Unity raycast does not detect a collider its origin is inside.
                float near = 0, far = float.MaxValue;
                var p = c.transform.position;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { p.x - c.size.x / 2, p.y - c.size.y / 2, p.z - c.size.z / 2 }, hi = { p.x + c.size.x / 2, p.y + c.size.y / 2, p.z + c.size.z / 2 };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) near = far + 1; continue; }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }

        private static List<Collider> Live()
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
        }

        /// <summary>Trigger messages for each pair of overlapping boxes of which one is a trigger.</summary>
        internal static void Step()
        {
            var colliders = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // One trigger is enough here; Unity also needs a Rigidbody on one of the two.
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    Tell(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                }
            foreach (var pair in touching)
                if (!now.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed) Tell(pair.Item1, pair.Item2, "OnTriggerExit");
            touching = now;
        }

        private static void Tell(Collider a, Collider b, string message)
        {
            foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!b.destroyed) Engine.Send(mb, message, b);
            foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!a.destroyed) Engine.Send(mb, message, a);
        }
    }

    /// <summary>An orthographic view: 192 screen pixels a world unit, centred on the camera.</summary>
    public class Camera : Behaviour
    {
        private const float PixelsPerUnit = 192;

        public static Camera main
        {
            get
            {
                var go = Engine.SceneObjects().FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2, (p.y - c.y) * PixelsPerUnit + Screen.height / 2, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            var c = transform.position;
            return new Ray(new Vector3(c.x + (s.x - Screen.width / 2) / PixelsPerUnit, c.y + (s.y - Screen.height / 2) / PixelsPerUnit, c.z), Vector3.forward);
        }
    }
}
