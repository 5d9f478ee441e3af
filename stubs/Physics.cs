// Stand-in for the Unity engine (not the engine itself): simple 2D physics over axis-aligned
// boxes. Dynamic bodies fall under gravity and stop on solid boxes (boxes without a body);
// kinematic bodies move by their velocity alone; touching boxes send the collision and trigger
// messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        /// <summary>
        /// Mass is internal here and stays 1, so scripts cannot set it, unlike Unity, where
        /// Rigidbody2D.mass is public.
        /// </summary>
        internal float mass = 1f;
        internal Vector2 force, impulse;

        public Vector2 position => transform.position;

        /// <summary>Applied at the next physics step: a force over that step, an impulse at once.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Force) this.force += force;
            else impulse += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        static int count;
        internal int id = ++count;
        internal override Component CopyTo(GameObject owner)
        {
            var c = (Collider2D)base.CopyTo(owner);
            c.id = ++count;
            return c;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal float MinX => transform.position.x + offset.x - size.x / 2;
        internal float MaxX => transform.position.x + offset.x + size.x / 2;
        internal float MinY => transform.position.y + offset.y - size.y / 2;
        internal float MaxY => transform.position.y + offset.y + size.y / 2;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        /// <summary>
        /// Only the built-in layer names are known here, so a layer name the project defines adds
        /// no bit. Unity also looks up user layers. For example, GetMask("Default", "UI") gives 1 |
        /// 1 &lt;&lt; 5 = 33.
        /// </summary>
        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(n => System.Array.IndexOf(builtIn, n)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | 1 << i);
    }

    public static class Physics2D
    {
        const float gravity = -9.81f, touch = 0.01f, overlap = 1e-4f;
        static readonly bool[,] ignored = new bool[32, 32];
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) =>
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

        /// <summary>The nearest box of a layer in the mask that the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float len = (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 d = len > 0 ? direction / len : direction;
            BoxCollider2D best = null;
            float bestT = float.MaxValue;
            foreach (BoxCollider2D b in Colliders().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
            {
                float t0 = 0, t1 = distance;
                if (!Slab(origin.x, d.x, b.MinX, b.MaxX, ref t0, ref t1) || !Slab(origin.y, d.y, b.MinY, b.MaxY, ref t0, ref t1)) continue;
                if (t0 < bestT) { bestT = t0; best = b; }
            }
            return new RaycastHit2D { collider = best };
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (System.Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            if (a > b) (a, b) = (b, a);
            t0 = System.Math.Max(t0, a);
            t1 = System.Math.Min(t1, b);
            return t0 <= t1;
        }

        static List<BoxCollider2D> Colliders() =>
            Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();

        static bool Ignored(BoxCollider2D a, BoxCollider2D b) => ignored[a.gameObject.layer, b.gameObject.layer];

        static float Overlap(float minA, float maxA, float minB, float maxB) => System.Math.Min(maxA, maxB) - System.Math.Max(minA, minB);

        internal static void Simulate(float dt)
        {
            List<BoxCollider2D> colliders = Colliders();
            // Only boxes without a Rigidbody2D stop a moving body here, so two dynamic bodies pass
            // through each other, unlike Unity, where they collide.
            List<BoxCollider2D> solids = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (Rigidbody2D body in Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy)
                         .Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                if (body.bodyType == RigidbodyType2D.Static) continue;
                if (body.bodyType == RigidbodyType2D.Kinematic)
                {
                    body.transform.position += (Vector3)(body.velocity * dt);
                    continue;
                }
                body.velocity = body.velocity + new Vector2(0, gravity * dt) + body.force * (dt / body.mass) + body.impulse / body.mass;
                body.force = body.impulse = new Vector2(0, 0);
                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                bool solid = box != null && box.enabled && !box.isTrigger;
                Move(body, box, solid ? solids : null, body.velocity.x * dt, true);
                Move(body, box, solid ? solids : null, body.velocity.y * dt, false);
            }
            Contacts(colliders);
        }

        /// <summary>Moves the body along one axis and stops it at the first solid box in its way.</summary>
        static void Move(Rigidbody2D body, BoxCollider2D box, List<BoxCollider2D> solids, float delta, bool alongX)
        {
            Vector3 p = body.transform.position;
            if (alongX) p.x += delta; else p.y += delta;
            body.transform.position = p;
            if (solids == null || delta == 0) return;
            foreach (BoxCollider2D s in solids)
            {
                if (Ignored(box, s) || Overlap(box.MinX, box.MaxX, s.MinX, s.MaxX) <= overlap || Overlap(box.MinY, box.MaxY, s.MinY, s.MaxY) <= overlap) continue;
                p = body.transform.position;
                Vector2 v = body.velocity;
                if (alongX) { p.x += delta > 0 ? s.MinX - box.MaxX : s.MaxX - box.MinX; v.x = 0; }
                else { p.y += delta > 0 ? s.MinY - box.MaxY : s.MaxY - box.MinY; v.y = 0; }
                body.transform.position = p;
                body.velocity = v;
            }
        }

        /// <summary>Enter, Stay and Exit for every pair of touching boxes of which one has a body.</summary>
        static void Contacts(List<BoxCollider2D> colliders)
        {
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            List<BoxCollider2D> moving = colliders.Where(c => c.GetComponent<Rigidbody2D>() != null).ToList();
            foreach (BoxCollider2D a in moving)
                foreach (BoxCollider2D b in colliders)
                {
                    if (a == b || a.gameObject == b.gameObject || Ignored(a, b)) continue;
                    if (Overlap(a.MinX, a.MaxX, b.MinX, b.MaxX) < -touch || Overlap(a.MinY, a.MaxY, b.MinY, b.MaxY) < -touch) continue;
                    now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var pair in now.ToList()) Send(pair, contacts.Contains(pair) ? "Stay2D" : "Enter2D");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
                if (!pair.Item1.gameObject.destroyed && !pair.Item2.gameObject.destroyed) Send(pair, "Exit2D");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Send((BoxCollider2D a, BoxCollider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Engine.SendAll(pair.a.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)pair.b : new Collision2D { collider = pair.b });
            Engine.SendAll(pair.b.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)pair.a : new Collision2D { collider = pair.a });
        }
    }
}
