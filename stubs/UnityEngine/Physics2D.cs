// Stand-in for Unity's 2D physics: bodies and colliders only hold values (no simulation);
// Physics2D.Raycast tests the enabled BoxCollider2Ds of active objects.
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float mass = 1;
        public Vector2 velocity;
        public bool simulated = true;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
    }

    /// <summary>Handed by the host to OnCollisionEnter2D.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other, Vector2 relativeVelocity)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; }
        public Vector2 relativeVelocity { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        /// <summary>The nearest box on the ray; a zero direction tests the point alone.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D best = default;
            float bestDistance = float.MaxValue;
            Vector2 d = direction.normalized;
            // Only boxes are tested, so a PolygonCollider2D is never hit, unlike Unity's Raycast.
            foreach (BoxCollider2D box in Engine.FindLive(typeof(BoxCollider2D)))
            {
                if (!box.enabled) continue;
                Vector2 min = (Vector2)box.transform.position + box.offset - box.size / 2;
                Vector2 max = min + box.size;
                float near = 0, far = d == Vector2.zero ? 0 : float.MaxValue;
                if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)) continue;
                if (near < bestDistance)
                {
                    bestDistance = near;
                    best = new RaycastHit2D { collider = box, distance = near };
                }
            }
            return best;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-6f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
