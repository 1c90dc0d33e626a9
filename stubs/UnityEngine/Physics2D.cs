// Stand-in for the Unity engine (UnityEngine): plain 2-D physics so the game's scripts run outside Unity.
// Bodies move by their velocity with drag; overlapping colliders get trigger and collision messages,
// and a body meeting a collider with no body behind it bounces off.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A moving body. Forces are applied at the next physics step, as in the engine.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1f;

        [System.NonSerialized]
        private float angularVelocity;

        [System.NonSerialized]
        private Vector2 force;

        [System.NonSerialized]
        private float torque;

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }

        public void AddTorque(float torque)
        {
            this.torque += torque;
        }

        /// <summary>
        /// Stops the body until something moves it again.
        /// </summary>
        public void Sleep()
        {
            velocity = Vector2.zero;
            angularVelocity = 0f;
            force = Vector2.zero;
            torque = 0f;
        }

        internal void Integrate(float dt)
        {
            // No gravity is applied here, unlike Unity, where a Rigidbody2D falls by default with
            // a gravity scale of 1.
            velocity += force / mass * dt;
            velocity *= 1f / (1f + dt * drag);
            // Torque is divided by mass here, whereas Unity divides it by the body's rotational
            // inertia.
            angularVelocity += torque / mass * Mathf.Rad2Deg * dt;
            force = Vector2.zero;
            torque = 0f;
            transform.position += new Vector3(velocity.x * dt, velocity.y * dt, 0f);
            if (angularVelocity != 0f)
            {
                Vector3 angles = transform.eulerAngles;
                angles.z += angularVelocity * dt;
                transform.eulerAngles = angles;
            }
        }
    }

    /// <summary>
    /// A collider, axis aligned and scaled by its object's world scale; rotation is ignored.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        [System.NonSerialized]
        internal List<Collider2D> touching = new List<Collider2D>();

        [System.NonSerialized]
        internal int touchingStep = -1;

        public Bounds bounds
        {
            get
            {
                Physics2D.Shape shape = GetShape();
                Vector2 half = shape.circle ? new Vector2(shape.radius, shape.radius) : shape.half;
                return new Bounds(new Vector3(shape.centre.x, shape.centre.y, transform.position.z), new Vector3(half.x * 2f, half.y * 2f, 0f));
            }
        }

        internal abstract Physics2D.Shape GetShape();
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Physics2D.Shape GetShape()
        {
            Vector3 scale = transform.lossyScale;
            return Physics2D.Shape.Circle(transform.position, radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Physics2D.Shape GetShape()
        {
            Vector3 scale = transform.lossyScale;
            return Physics2D.Shape.Box(transform.position, new Vector2(Mathf.Abs(size.x * scale.x) / 2f, Mathf.Abs(size.y * scale.y) / 2f));
        }
    }

    /// <summary>
    /// What OnCollisionEnter2D receives: the other side of the contact.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public Vector2 relativeVelocity;
    }

    /// <summary>
    /// Axis-aligned box in world space.
    /// </summary>
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }
    }

    /// <summary>
    /// Layer names are a fixed table: 0 Default, 5 UI, 8 Player, 9 Enemy, 10 Pickup.
    /// </summary>
    public struct LayerMask
    {
        private static readonly string[] names = { "Default", null, null, null, null, "UI", null, null, "Player", "Enemy", "Pickup" };

        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    public static class Physics2D
    {
        private static int step;
        private static readonly bool[,] ignoredLayers = new bool[32, 32];

        /// <summary>
        /// The project's layer collision matrix: colliders on these two layers don't meet.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        internal struct Shape
        {
            public bool circle;
            public Vector2 centre;
            public float radius;
            public Vector2 half;

            public static Shape Circle(Vector2 centre, float radius)
            {
                return new Shape { circle = true, centre = centre, radius = radius };
            }

            public static Shape Box(Vector2 centre, Vector2 half)
            {
                return new Shape { centre = centre, half = half };
            }

            public float Area
            {
                get { return circle ? Mathf.PI * radius * radius : 4f * half.x * half.y; }
            }
        }

        /// <summary>
        /// The first enabled collider on an active object in the given layers that overlaps the circle.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            Shape circle = Shape.Circle(point, radius);
            foreach (Collider2D collider in Engine.LiveComponents<Collider2D>())
            {
                Vector2 normal;
                float depth;
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && Overlap(collider.GetShape(), circle, out normal, out depth))
                {
                    return collider;
                }
            }
            return null;
        }

        /// <summary>
        /// The smallest enabled collider on an active object that holds the point.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Shape dot = Shape.Circle(point, 0.0001f);
            Collider2D best = null;
            float bestArea = float.MaxValue;
            foreach (Collider2D collider in Engine.LiveComponents<Collider2D>())
            {
                Shape shape = collider.GetShape();
                Vector2 normal;
                float depth;
                if (shape.Area < bestArea && Overlap(shape, dot, out normal, out depth))
                {
                    best = collider;
                    bestArea = shape.Area;
                }
            }
            return best;
        }

        internal static void Step(float deltaTime)
        {
            if (deltaTime <= 0f)
            {
                return;
            }
            step++;
            foreach (Rigidbody2D body in Engine.LiveComponents<Rigidbody2D>())
            {
                body.Integrate(deltaTime);
            }

            List<Collider2D> colliders = Engine.LiveComponents<Collider2D>();
            Dictionary<Collider2D, List<Collider2D>> previous = new Dictionary<Collider2D, List<Collider2D>>();
            foreach (Collider2D collider in colliders)
            {
                previous[collider] = collider.touchingStep == step - 1 ? collider.touching : new List<Collider2D>();
                collider.touching = new List<Collider2D>();
                collider.touchingStep = step;
            }

            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Touch(colliders[i], colliders[j], previous);
                }
            }

            foreach (Collider2D collider in colliders)
            {
                foreach (Collider2D other in previous[collider])
                {
                    if (other != null && !collider.touching.Contains(other) && (collider.isTrigger || other.isTrigger))
                    {
                        Send(collider, "OnTriggerExit2D", other);
                    }
                }
            }
        }

        private static void Touch(Collider2D a, Collider2D b, Dictionary<Collider2D, List<Collider2D>> previous)
        {
            if (!IsLive(a) || !IsLive(b) || ignoredLayers[a.gameObject.layer, b.gameObject.layer])
            {
                return;
            }
            Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>();
            Rigidbody2D bodyB = b.GetComponent<Rigidbody2D>();
            // Only a Rigidbody2D on the collider's own object counts for this check. Two colliders
            // whose bodies sit only on parent objects therefore never meet here, unlike Unity,
            // where a child collider belongs to its parent's body.
            if (bodyA == null && bodyB == null)
            {
                return;
            }
            Rigidbody2D ownerA = BodyOf(a);
            Rigidbody2D ownerB = BodyOf(b);
            if (ownerA == ownerB)
            {
                return;
            }
            Vector2 normal;
            float depth;
            if (!Overlap(a.GetShape(), b.GetShape(), out normal, out depth))
            {
                return;
            }
            a.touching.Add(b);
            b.touching.Add(a);
            bool started = !previous[a].Contains(b);
            if (a.isTrigger || b.isTrigger)
            {
                string message = started ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                Send(a, message, b);
                Send(b, message, a);
                return;
            }

            Vector2 velocityA = bodyA != null ? bodyA.velocity : Vector2.zero;
            Vector2 velocityB = bodyB != null ? bodyB.velocity : Vector2.zero;
            // A body bounces only off a collider with no body behind it. Two colliders that both
            // have bodies overlap freely here and just get the enter message, unlike Unity, which
            // pushes dynamic bodies apart.
            if (bodyA != null && ownerB == null)
            {
                Bounce(bodyA, normal, depth);
            }
            else if (bodyB != null && ownerA == null)
            {
                Bounce(bodyB, -normal, depth);
            }
            // Only OnCollisionEnter2D is sent here. Unity also sends OnCollisionStay2D while a
            // contact lasts and OnCollisionExit2D when it ends.
            if (started)
            {
                Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, relativeVelocity = velocityB - velocityA });
                Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, relativeVelocity = velocityA - velocityB });
            }
        }

        /// <summary>
        /// Reflects the body's velocity about the normal (pointing away from the wall) and pushes it out.
        /// </summary>
        private static void Bounce(Rigidbody2D body, Vector2 normal, float depth)
        {
            float along = Vector2.Dot(body.velocity, normal);
            if (along < 0f)
            {
                // The approaching velocity is mirrored in full, as with a bounciness of 1. Unity's
                // default material has no bounciness, so it stops the approach without rebounding.
                body.velocity -= 2f * along * normal;
            }
            body.transform.position += new Vector3(normal.x * depth, normal.y * depth, 0f);
        }

        private static bool IsLive(Collider2D collider)
        {
            return collider != null && collider.enabled && collider.gameObject.activeInHierarchy;
        }

        private static void Send(Collider2D collider, string message, object argument)
        {
            if (IsLive(collider))
            {
                collider.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static Rigidbody2D BodyOf(Collider2D collider)
        {
            for (Transform t = collider.transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the shapes overlap; normal points from b towards a, depth is how far a must move to part.
        /// </summary>
        private static bool Overlap(Shape a, Shape b, out Vector2 normal, out float depth)
        {
            if (!a.circle && b.circle)
            {
                bool hit = Overlap(b, a, out normal, out depth);
                normal = -normal;
                return hit;
            }
            Vector2 d = a.centre - b.centre;
            if (a.circle && b.circle)
            {
                float distance = d.magnitude;
                normal = distance > 0.00001f ? d / distance : new Vector2(0f, 1f);
                depth = a.radius + b.radius - distance;
                return depth > 0f;
            }
            if (a.circle)
            {
                Vector2 closest = new Vector2(Mathf.Clamp(a.centre.x, b.centre.x - b.half.x, b.centre.x + b.half.x), Mathf.Clamp(a.centre.y, b.centre.y - b.half.y, b.centre.y + b.half.y));
                Vector2 outside = a.centre - closest;
                float distance = outside.magnitude;
                if (distance > 0f)
                {
                    normal = outside / distance;
                    depth = a.radius - distance;
                    return depth > 0f;
                }
            }
            float extra = a.circle ? a.radius : 0f;
            float px = a.half.x + b.half.x - Mathf.Abs(d.x);
            float py = a.half.y + b.half.y - Mathf.Abs(d.y);
            if (px < py)
            {
                normal = new Vector2(d.x < 0f ? -1f : 1f, 0f);
                depth = px + extra;
            }
            else
            {
                normal = new Vector2(0f, d.y < 0f ? -1f : 1f);
                depth = py + extra;
            }
            return a.circle || (px > 0f && py > 0f);
        }
    }
}
