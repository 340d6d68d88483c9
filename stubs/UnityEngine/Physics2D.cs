// Stand-in for the Unity engine's 2D physics: bodies under gravity and forces, box and circle
// colliders, and the enter messages of pairs that begin to overlap. There is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
        internal Vector2 force;
        internal float torque;

        /// <summary>Adds force / mass x step to the velocity at the next step.</summary>
        public void AddForce(Vector2 f)
        {
            if (!isKinematic) force += f;
        }

        public void AddTorque(float t)
        {
            if (!isKinematic) torque += t;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            foreach (var body in EngineHost.bodies.ToList())
            {
                if (body.IsGone || !body.gameObject.activeInHierarchy) continue;
                if (body.isKinematic)
                {
                    body.force = Vector2.zero;
                    body.torque = 0;
                    continue;
                }
                body.velocity += (gravity * body.gravityScale + body.force / body.mass) * dt;
                body.angularVelocity += body.torque / (0.2f * body.mass) * dt * Mathf.Rad2Deg;
                body.force = Vector2.zero;
                body.torque = 0;
                var t = body.transform;
                t.position += (Vector3)(body.velocity * dt);
                if (body.angularVelocity != 0)
                    t.rotation = Quaternion.AngleAxis(body.angularVelocity * dt, Vector3.forward) * t.rotation;
            }

            var live = EngineHost.colliders.Where(Live).ToList();
            var shapes = live.Select(Shape.Of).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                var ra = live[i].attachedRigidbody;
                for (int j = i + 1; j < live.Count; j++)
                {
                    var rb = live[j].attachedRigidbody;
                    // A pair is skipped only when neither side has a body. So a kinematic body
                    // gets OnCollisionEnter2D against static and other kinematic colliders, which
                    // Unity by default reports only when one of them is a trigger.
                    if ((ra == null && rb == null) || (ra != null && ReferenceEquals(ra, rb))) continue;
                    if (!shapes[i].Overlaps(shapes[j])) continue;
                    var pair = (live[i], live[j]);
                    now.Add(pair);
                    if (!contacts.Contains(pair)) entered.Add(pair);
                }
            }
            contacts = now;
            foreach (var (a, b) in entered)
            {
                if (!Live(a) || !Live(b))
                {
                    contacts.Remove((a, b));
                    continue;
                }
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
        }

        static bool Live(Collider2D c) => !c.IsGone && c.enabled && c.gameObject.activeInHierarchy;

        /// <summary>A collider placed in the world: an oriented box, or a circle when circle.</summary>
        struct Shape
        {
            Vector2 center, u, v, half;
            float radius;
            bool circle;

            public static Shape Of(Collider2D c)
            {
                var t = c.transform;
                var s = t.lossyScale;
                var shape = new Shape { center = t.TransformPoint(c.offset) };
                if (c is CircleCollider2D cc)
                {
                    shape.circle = true;
                    shape.radius = cc.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
                    return shape;
                }
                // A Collider2D that is neither a box nor a circle is tested here as a unit box
                // scaled by the object, where Unity uses that collider's own shape.
                var size = c is BoxCollider2D bc ? bc.size : Vector2.one;
                var rot = t.rotation;
                shape.u = Unit(rot * Vector3.right);
                shape.v = Unit(rot * Vector3.up);
                shape.half = new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2);
                return shape;
            }

            static Vector2 Unit(Vector2 a)
            {
                float m = a.magnitude;
                return m < 1e-9f ? new Vector2(1, 0) : a / m;
            }

            public bool Overlaps(Shape o)
            {
                if (circle && o.circle)
                {
                    var d = center - o.center;
                    return Vector2.Dot(d, d) <= (radius + o.radius) * (radius + o.radius);
                }
                if (circle) return o.Overlaps(this);
                if (o.circle)
                {
                    var d = o.center - center;
                    float x = Mathf.Clamp(Vector2.Dot(d, u), -half.x, half.x);
                    float y = Mathf.Clamp(Vector2.Dot(d, v), -half.y, half.y);
                    var near = center + u * x + v * y - o.center;
                    return Vector2.Dot(near, near) <= o.radius * o.radius;
                }
                foreach (var axis in new[] { u, v, o.u, o.v })
                {
                    float dist = Mathf.Abs(Vector2.Dot(o.center - center, axis));
                    if (dist > Extent(axis) + o.Extent(axis)) return false;
                }
                return true;
            }

            float Extent(Vector2 axis) => half.x * Mathf.Abs(Vector2.Dot(u, axis)) + half.y * Mathf.Abs(Vector2.Dot(v, axis));
        }
    }
}
