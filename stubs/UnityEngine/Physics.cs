// Stand-in for the Unity engine (not Unity itself): a plain 2D physics step of boxes and bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float rotation;
        public bool simulated = true;
        public bool isKinematic;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Min => Center - Half;
        internal Vector2 Max => Center + Half;
        Vector2 Center => (Vector2)transform.position + offset;
        /// <summary>
        /// Every collider is treated as an unrotated box.
        /// </summary>
        Vector2 Half => new Vector2(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y)) * 0.5f;

        internal bool Touches(Vector2 point, float radius)
        {
            float dx = Math.Max(Min.x - point.x, Math.Max(0, point.x - Max.x));
            float dy = Math.Max(Min.y - point.y, Math.Max(0, point.y - Max.y));
            return dx * dx + dy * dy <= radius * radius;
        }

        // Overlap of the two boxes on each axis; negative where they are apart.
        internal Vector2 Overlap(Collider2D other) =>
            new Vector2(Math.Min(Max.x, other.Max.x) - Math.Max(Min.x, other.Min.x), Math.Min(Max.y, other.Max.y) - Math.Max(Min.y, other.Min.y));
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Skin = 0.01f;
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Touches(point, radius)).ToArray();

        static Collider2D[] Colliders() => Engine.Live().SelectMany(o => o.components.OfType<Collider2D>()).ToArray();

        // Bodies fall and move; a body that ends inside a collider is pushed out along the shorter
        // axis and loses the part of its velocity that went in; first touches send OnCollisionEnter2D to both.
        internal static void Step(float dt)
        {
            Collider2D[] colliders = Colliders();
            foreach (Rigidbody2D body in Engine.Live().SelectMany(o => o.components.OfType<Rigidbody2D>()).Where(b => b.simulated).ToArray())
            {
                if (!body.isKinematic) body.velocity.y += Gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                Collider2D own = body.GetComponent<Collider2D>();
                if (own == null || body.isKinematic) continue;
                foreach (Collider2D other in colliders.Where(c => c.gameObject != body.gameObject))
                {
                    Vector2 o = own.Overlap(other);
                    if (o.x <= 0 || o.y <= 0) continue;
                    bool right = own.Min.x + own.Max.x > other.Min.x + other.Max.x, up = own.Min.y + own.Max.y > other.Min.y + other.Max.y;
                    if (o.x < o.y)
                    {
                        body.transform.position += new Vector3(right ? o.x : -o.x, 0, 0);
                        if (right ? body.velocity.x < 0 : body.velocity.x > 0) body.velocity.x = 0;
                    }
                    else
                    {
                        body.transform.position += new Vector3(0, up ? o.y : -o.y, 0);
                        if (up ? body.velocity.y < 0 : body.velocity.y > 0) body.velocity.y = 0;
                    }
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector2 o = a.Overlap(b);
                    // A body on either object is enough, kinematic bodies included, so a kinematic
                    // platform touching a static box still gets OnCollisionEnter2D. By default
                    // Unity reports no contacts between kinematic and static colliders, and it
                    // also counts bodies on parent objects.
                    bool moving = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    if (!moving || a.gameObject == b.gameObject || o.x < -Skin || o.y < -Skin) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        Engine.Call(m, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        Engine.Call(m, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            contacts.Clear();
            contacts.UnionWith(now);
        }
    }
}
