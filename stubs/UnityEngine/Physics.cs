// Stand-in for the engine (UnityEngine): plain 2D physics. Not a physics engine: gravity, motion
// by velocity, axis-aligned boxes, and trigger enter/exit messages for pairs that start or stop overlapping.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public bool simulated = true;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// Every collider, polygon and capsule too, is an axis-aligned box of size around the
        /// position, ignoring rotation and scale; Unity uses the real shape.
        /// </summary>
        internal Vector2 Min => (Vector2)transform.position + offset - size * 0.5f;
        internal Vector2 Max => (Vector2)transform.position + offset + size * 0.5f;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        internal bool Touches(Collider2D other) =>
            Min.x <= other.Max.x + 1e-4f && other.Min.x <= Max.x + 1e-4f && Min.y <= other.Max.y + 1e-4f && other.Min.y <= Max.y + 1e-4f;

        /// <summary>The body this collider moves with: its object's or an ancestor's.</summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }

        /// <summary>One object, or one body with its children: such colliders never meet.</summary>
        internal bool SameBody(Collider2D other) => Body == other.Body && (Body != null || gameObject == other.gameObject);

        public bool IsTouchingLayers(int layerMask) => TouchesLayers(layerMask, Physics2D.Colliders());

        internal bool TouchesLayers(int layerMask, List<Collider2D> live) =>
            live.Any(c => !SameBody(c) && (layerMask & 1 << c.gameObject.layer) != 0 && Touches(c));
    }

    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }
    public class CapsuleCollider2D : Collider2D { }

    public struct LayerMask
    {
        public int value;
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", "Ground", "Player" };

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(n => Array.IndexOf(names, n)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | 1 << i);

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static List<Collider2D> Colliders() =>
            Engine.objects.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.Live).ToList();

        /// <summary>The first live collider on a layer of the mask whose box comes within radius of point.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                float dx = Math.Max(0, Math.Max(c.Min.x - point.x, point.x - c.Max.x));
                float dy = Math.Max(0, Math.Max(c.Min.y - point.y, point.y - c.Max.y));
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        internal static void Step(float dt)
        {
            int ground = LayerMask.GetMask("Ground");
            List<Collider2D> live = Colliders();
            foreach (GameObject o in Engine.objects.ToArray())
            {
                Rigidbody2D rb = o.GetComponent<Rigidbody2D>();
                if (rb == null || !rb.simulated || rb.bodyType == RigidbodyType2D.Static || !o.activeInHierarchy) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                {
                    bool grounded = o.components.OfType<Collider2D>().Any(c => c.Live && c.TouchesLayers(ground, live));
                    // Gravity is a fixed 9.81 here; in Unity Physics2D.gravity is settable.
                    if (!grounded) rb.velocity.y -= 9.81f * rb.gravityScale * dt;
                    else if (rb.velocity.y < 0) rb.velocity.y = 0;
                }
                // There is no collision response: bodies pass through each other, and ground
                // contact only zeroes a downward velocity, unlike Unity's solver.
                o.transform.position += (Vector3)(rb.velocity * dt);
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            Rigidbody2D[] bodies = live.Select(c => c.Body).ToArray();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (bodies[i] != bodies[j] && live[i].Touches(live[j])) now.Add((live[i], live[j]));
            // Every overlapping pair of different bodies gets trigger messages, as there is no
            // isTrigger; OnCollisionEnter2D is never sent, unlike Unity.
            foreach (var (a, b) in now.Except(contacts).ToList())
                Send("OnTriggerEnter2D", a, b);
            foreach (var (a, b) in contacts.Except(now).ToList())
                Send("OnTriggerExit2D", a, b);
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Send(string message, Collider2D a, Collider2D b)
        {
            foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (s.Runs) s.Call(message, b);
            foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (s.Runs) s.Call(message, a);
        }
    }
}
