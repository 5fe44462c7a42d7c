// A plain stand-in for the Unity engine's 2D physics: bodies that move by gravity and forces, box-shaped
// colliders, contact messages when two start to overlap, and line casts. No collision response, no joints.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        internal Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;

        // The force is given in the body's own axes.
        public void AddRelativeForce(Vector2 relativeForce) => force += (Vector2)(transform.rotation * relativeForce);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // The box of the object's position and scale.
        internal Vector2 Min => (Vector2)transform.position - Half;
        internal Vector2 Max => (Vector2)transform.position + Half;
        /// <summary>
        /// Rotation is ignored, and so are any collider size or offset, so every collider here, a
        /// CapsuleCollider2D included, is a box of the object's scale; Unity's colliders use their
        /// own shape, size and offset.
        /// </summary>
        Vector2 Half => new Vector2(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y)) * 0.5f;

        internal Rigidbody2D Body()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var body = t.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class LayerMask
    {
        // The engine's built-in layers, and the game's own "Waves" from its tag-and-layer settings.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Waves" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Casts use every enabled collider, triggers included, on any layer; Unity's default cast
        /// mask leaves out the Ignore Raycast layer.
        /// </summary>
        static List<Collider2D> Colliders() => Host.InPlay<Collider2D>().Where(c => c.enabled).ToList();

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var body in Host.InPlay<Rigidbody2D>().ToList())
            {
                body.velocity += (gravity * body.gravityScale + body.force / body.mass) * dt;
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.Body() != null || b.Body() != null) && Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            entered.Add((a, b));
                        }
                    }
                }
            }
            touching = now;
            // Only enter messages are sent, once per newly touching pair; Unity also sends stay
            // and exit messages.
            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }

        static bool Overlap(Collider2D a, Collider2D b) =>
            a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y;

        static void Send(Collider2D to, string message, object arg)
        {
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Host.Call(b, message, arg);
            }
        }

        // The nearest collider on the segment; false when none.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end) => LinecastAll(start, end).FirstOrDefault();

        // Every collider the segment touches, nearest first; a zero-length segment finds those that hold the point.
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) =>
            Colliders().Select(c => (c, at: Entry(c, start, end))).Where(h => h.at >= 0).OrderBy(h => h.at)
                .Select(h => new RaycastHit2D { collider = h.c }).ToArray();

        // Where along the segment (0..1) it enters the collider's box, or -1 when it misses.
        static float Entry(Collider2D c, Vector2 start, Vector2 end)
        {
            Vector2 min = c.Min, max = c.Max;
            float first = 0, last = 1;
            for (int k = 0; k < 2; k++)
            {
                float d = end[k] - start[k];
                if (d == 0)
                {
                    if (start[k] < min[k] || start[k] > max[k])
                    {
                        return -1;
                    }
                    continue;
                }
                float u = (min[k] - start[k]) / d, v = (max[k] - start[k]) / d;
                first = Math.Max(first, Math.Min(u, v));
                last = Math.Min(last, Math.Max(u, v));
            }
            return first <= last ? first : -1;
        }
    }
}
