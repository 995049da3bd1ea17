// Stand-in for the Unity engine (not the engine itself): the little 2D physics that the scripts in
// src/ rest on. Boxes are axis-aligned; bodies fall and are kept out of solid colliders that have
// no body of their own; contacts begin, last and end, and each one is told to both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        const float Touching = 0.01f;
        internal static List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            GameObject[] live = Engine.objects.Where(go => go.activeInHierarchy).ToArray();
            foreach (Rigidbody wheel in live.Select(go => go.GetComponent<Rigidbody>()).Where(r => r)) wheel.Step(dt);

            var bodyOf = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D c in live.SelectMany(go => go.components.OfType<Collider2D>()))
            {
                Rigidbody2D body = c.GetComponentInParent<Rigidbody2D>();
                if (c.enabled && (!body || body.simulated)) bodyOf[c] = body;
            }
            Rigidbody2D[] bodies = bodyOf.Values.Where(b => b).Distinct().ToArray();
            foreach (Rigidbody2D b in bodies)
            {
                b.velocity += (gravity * b.gravityScale + b.force * (1f / b.mass)) * dt;
                b.force = new Vector2();
                b.transform.position += (Vector3)(b.velocity * dt);
            }

            // Bodies are pushed out of static solids along the shallower axis.
            var normals = new List<(Rigidbody2D, Vector2)>();
            Collider2D[] solids = bodyOf.Keys.Where(c => !c.isTrigger && !bodyOf[c]).ToArray();
            foreach (Collider2D c in bodyOf.Keys.Where(c => !c.isTrigger && bodyOf[c]))
                foreach (Collider2D s in solids)
                {
                    var (ox, oy, d) = Overlap(c, s);
                    if (ox <= 0 || oy <= 0) continue;
                    Vector2 n = ox < oy ? new Vector2(Math.Sign(d.x) >= 0 ? 1 : -1, 0) : new Vector2(0, Math.Sign(d.y) >= 0 ? 1 : -1);
                    bodyOf[c].transform.position += (Vector3)(n * Math.Min(ox, oy));
                    normals.Add((bodyOf[c], n));
                }

            // A script reading the velocity on contact sees the speed the body came in with.
            Collider2D[] all = bodyOf.Keys.ToArray();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((!bodyOf[a] && !bodyOf[b]) || bodyOf[a] == bodyOf[b] || (a.isTrigger && b.isTrigger)) continue;
                    var (ox, oy, _) = Overlap(a, b);
                    if (ox >= -Touching && oy >= -Touching) now.Add((a, b));
                }
            var before = new HashSet<(Collider2D, Collider2D)>(contacts);
            var after = new HashSet<(Collider2D, Collider2D)>(now);
            List<(Collider2D, Collider2D)> ended = contacts.Where(p => !after.Contains(p)).ToList();
            contacts = now;
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!before.Contains((a, b))) Tell(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                else if (trigger) Tell(a, b, "OnTriggerStay2D");
            }
            foreach (var (a, b) in ended.Where(p => p.Item1.isTrigger || p.Item2.isTrigger)) Tell(a, b, "OnTriggerExit2D");

            // Resting on a solid stops the fall and the slide; a wall stops the sideways move.
            foreach (var (b, n) in normals)
            {
                if (n.y > 0 && b.velocity.y < 0) b.velocity = new Vector2(0, 0);
                if (n.y < 0 && b.velocity.y > 0) b.velocity = new Vector2(b.velocity.x, 0);
                if (n.x * b.velocity.x < 0) b.velocity = new Vector2(0, b.velocity.y);
            }
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            bool collision = message == "OnCollisionEnter2D";
            Engine.Send(a.gameObject, message, collision ? new Collision2D(b) : b);
            Engine.Send(b.gameObject, message, collision ? new Collision2D(a) : a);
        }

        /// <summary>Overlap along x and y (negative: the gap) and the offset from b to a.</summary>
        static (float, float, Vector2) Overlap(Collider2D a, Collider2D b)
        {
            var (ca, ha) = a.Box();
            var (cb, hb) = b.Box();
            Vector2 d = new Vector2(ca.x - cb.x, ca.y - cb.y);
            return (ha.x + hb.x - Math.Abs(d.x), ha.y + hb.y - Math.Abs(d.y), d);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool simulated = true;
        internal Vector2 force;

        /// <summary>A force: it changes the velocity by force / mass over the next fixed step.</summary>
        public void AddForce(Vector2 f) => force += f;
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        protected abstract Vector2 Extent { get; }

        internal (Vector2 centre, Vector2 half) Box()
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            Vector2 e = Extent;
            return (new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y),
                new Vector2(Math.Abs(e.x * s.x) / 2, Math.Abs(e.y * s.y) / 2));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        protected override Vector2 Extent => size;
    }

    public class Collision2D
    {
        public readonly Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        internal Collision2D(Collider2D other) { collider = other; }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>3D body, only as far as a spinning wheel goes: torque as acceleration, capped spin.</summary>
    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;
        Vector3 torque;

        public void AddRelativeTorque(Vector3 t, ForceMode mode) => torque += t;

        internal void Step(float dt)
        {
            angularVelocity += torque * dt;
            torque = new Vector3();
            float spin = angularVelocity.magnitude;
            if (spin > maxAngularVelocity) angularVelocity = angularVelocity * (maxAngularVelocity / spin);
        }
    }
}
