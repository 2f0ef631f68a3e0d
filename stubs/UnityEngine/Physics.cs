// Stand-in for the Unity physics the scripts use, kept plain: colliders are boxes (world-aligned
// bounds of their box), the ground is the plane y = 0. CharacterController.Move stops on the ground
// and sends OnControllerColliderHit for solid colliders it overlaps; each frame, trigger overlaps
// send OnTriggerEnter/OnTriggerExit to both sides (one side must move: a CharacterController or a
// Rigidbody, as in Unity); Raycast (which misses a collider it starts in, as in Unity) and
// CheckSphere test the boxes and the ground.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        internal bool Live { get { return enabled && !destroyed && owner.activeInHierarchy; } }

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); max = -min;
            Vector3 c = LocalCenter, h = LocalSize / 2f;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                for (int k = 0; k < 3; k++) { min[k] = Math.Min(min[k], p[k]); max[k] = Math.Max(max[k], p[k]); }
            }
        }

        /// <summary>Boxes that only touch do not overlap.</summary>
        internal bool Overlaps(Collider other)
        {
            Vector3 a0, a1, b0, b1;
            Bounds(out a0, out a1); other.Bounds(out b0, out b1);
            for (int k = 0; k < 3; k++) if (a1[k] <= b0[k] || b1[k] <= a0[k]) return false;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2f, radius = 0.5f;
        public bool isGrounded { get; private set; }
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }

        /// <summary>
        /// Unity's Move returns CollisionFlags and is blocked by solid colliders. This one returns
        /// nothing and is held back only by the ground.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            float bottom = transform.TransformPoint(center).y - height / 2f;
            isGrounded = bottom <= 0.0001f && motion.y <= 0;
            if (bottom < 0) transform.position += new Vector3(0, -bottom, 0);
            foreach (Collider other in Physics.Live().ToArray())
                if (!other.isTrigger && other.owner != owner && other.Overlaps(this) && !other.transform.IsChildOf(transform))
                    gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = other }, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// The mode is ignored and the force is added straight to velocity, as
        /// ForceMode.VelocityChange does. Unity divides by mass for Force and Impulse and scales
        /// Force and Acceleration by the fixed time step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        static bool hooked;

        internal static IEnumerable<Collider> Live()
        {
            if (!hooked) { hooked = true; EngineLoop.Physics += Triggers; }
            foreach (GameObject go in GameObject.live)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider && ((Collider)c).enabled) yield return (Collider)c;
        }

        static bool Moves(Collider c) { return c.owner.GetComponentInParent<CharacterController>() != null || c.owner.GetComponentInParent<Rigidbody>() != null; }

        static void Triggers()
        {
            Collider[] all = Live().ToArray();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (Collider a in all.Where(Moves))
                foreach (Collider b in all)
                    if (a != b && (a.isTrigger || b.isTrigger) && a.owner != b.owner && a.Overlaps(b))
                        now.Add(new KeyValuePair<Collider, Collider>(a, b));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray())
                Send(pair, "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
                if (pair.Key != null && pair.Value != null) Send(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(KeyValuePair<Collider, Collider> pair, string message)
        {
            if (pair.Key.Live && pair.Value.Live) pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
            if (pair.Key.Live && pair.Value.Live) pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            if (d.y < 0 && origin.y >= 0) hit.distance = origin.y / -d.y;
            foreach (Collider c in Live())
            {
                // Triggers are always skipped here, while Unity's raycasts hit triggers by default
                // because Physics.queriesHitTriggers starts true.
                if (c.isTrigger || (layerMask & (1 << c.owner.layer)) == 0) continue;
                Vector3 min, max;
                c.Bounds(out min, out max);
                if (Inside(origin, min, max)) continue;  // as in Unity: a ray does not hit a collider it starts in
                float near = 0, far = float.MaxValue;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    if (Math.Abs(d[k]) < 1e-6f) { miss = origin[k] < min[k] || origin[k] > max[k]; continue; }
                    float t1 = (min[k] - origin[k]) / d[k], t2 = (max[k] - origin[k]) / d[k];
                    near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < hit.distance) { hit.distance = near; hit.collider = c; }
            }
            if (hit.distance > maxDistance) return false;
            // When the ground plane is the nearest hit, hit.collider stays null, whereas in Unity
            // a successful hit always has a collider.
            hit.point = origin + d * hit.distance;
            return true;
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max)
        {
            for (int k = 0; k < 3; k++) if (p[k] < min[k] || p[k] > max[k]) return false;
            return true;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask = ~0)
        {
            if (position.y - radius <= 0) return true;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.owner.layer)) == 0) continue;
                Vector3 min, max;
                c.Bounds(out min, out max);
                float sq = 0;
                for (int k = 0; k < 3; k++)
                {
                    float v = Math.Max(min[k], Math.Min(position[k], max[k])) - position[k];
                    sq += v * v;
                }
                if (sq <= radius * radius) return true;
            }
            return false;
        }
    }
}
