// Stand-in for Unity's 2D physics, top-down: bodies move by their velocity with linear drag, no gravity and
// no solid contacts; triggers send enter and exit messages; raycasts and circle overlaps. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeRotation = 4,
        FreezeAll = 7,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1.0f;
        public RigidbodyConstraints2D constraints;
        private Vector2 m_force;

        public void AddForce(Vector2 force)
        {
            m_force += force;
        }

        internal void Step(float seconds)
        {
            velocity = (velocity + m_force * seconds / mass) * (1.0f / (1.0f + drag * seconds));
            m_force = Vector2.zero;
            if (constraints == RigidbodyConstraints2D.FreezeAll)
            {
                velocity = Vector2.zero;
            }
            transform.position += (Vector3)(velocity * seconds);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        internal virtual Vector2 HalfExtents
        {
            get { return Vector2.zero; }
        }

        internal virtual float Radius
        {
            get { return 0.0f; }
        }

        private Vector2 WorldHalfExtents
        {
            get
            {
                Vector2 half = Vector3.Scale(HalfExtents, transform.lossyScale);
                return new Vector2(Mathf.Abs(half.x), Mathf.Abs(half.y));
            }
        }

        private float WorldRadius
        {
            get { return Radius * System.Math.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y)); }
        }

        /// <summary>
        /// Boxes are always treated as axis-aligned around the transform's position, whatever its
        /// rotation, and colliders have no offset. Unity rotates box colliders with their
        /// transform.
        /// </summary>
        internal bool Overlaps(Vector2 point, float radius, Vector2 halfExtents)
        {
            Vector2 half = WorldHalfExtents;
            Vector2 offset = (Vector2)transform.position - point;
            float dx = System.Math.Max(0.0f, Mathf.Abs(offset.x) - half.x - halfExtents.x);
            float dy = System.Math.Max(0.0f, Mathf.Abs(offset.y) - half.y - halfExtents.y);
            float reach = WorldRadius + radius;
            return dx * dx + dy * dy <= reach * reach;
        }

        internal bool Overlaps(Collider2D other)
        {
            return Overlaps(other.transform.position, other.WorldRadius, other.WorldHalfExtents);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1.0f, 1.0f);

        internal override Vector2 HalfExtents
        {
            get { return size * 0.5f; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get { return radius; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics2D
    {
        private const float RaycastStep = 0.02f;
        private static HashSet<(Collider2D, Collider2D)> s_touching = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Colliders(int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<Collider2D> colliders = Colliders(layerMask);
            direction.Normalize();
            // Samples points every 0.02 units and returns the first collider found at a point,
            // with no hit point, normal or distance. A collider thinner than the step can be
            // missed, where Unity's cast is exact.
            for (float travelled = 0.0f; travelled <= distance; travelled += RaycastStep)
            {
                Collider2D hit = colliders.FirstOrDefault(c => c.Overlaps(origin + direction * travelled, 0.0f, Vector2.zero));
                if (hit != null)
                {
                    return new RaycastHit2D { collider = hit };
                }
            }
            return new RaycastHit2D();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).FirstOrDefault(c => c.Overlaps(point, radius, Vector2.zero));
        }

        internal static void Simulate(float seconds)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(seconds);
            }
            List<Collider2D> colliders = Colliders(~0);
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    // Needs no Rigidbody2D on either collider. In Unity a trigger pair sends
                    // messages only if at least one side has a Rigidbody2D.
                    if ((a.isTrigger || b.isTrigger) && (a.attachedRigidbody == null || a.attachedRigidbody != b.attachedRigidbody) && a.Overlaps(b))
                    {
                        touching.Add((a, b));
                    }
                }
            }
            // Only enter and exit messages are sent. Unity also sends OnTriggerStay2D each step
            // while a pair overlaps.
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !s_touching.Contains(pair)).ToList())
            {
                Notify(a, b, "OnTriggerEnter2D");
            }
            foreach ((Collider2D a, Collider2D b) in s_touching.Where(pair => !touching.Contains(pair)).ToList())
            {
                Notify(a, b, "OnTriggerExit2D");
            }
            s_touching = touching;
        }

        private static void Notify(Collider2D a, Collider2D b, string message)
        {
            if (a == null || b == null)
            {
                return;
            }
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                Engine.SendToObject(self.gameObject, message, other);
                Rigidbody2D body = self.attachedRigidbody;
                if (body != null && body.gameObject != self.gameObject)
                {
                    Engine.SendToObject(body.gameObject, message, other);
                }
            }
        }
    }
}
