// Stand-in for Unity's 2D physics: Rigidbody2D motion (velocity, forces, drag, frozen axes), circle and box
// colliders, and trigger messages. Solid colliders overlap without pushing each other apart.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }
    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag, mass = 1f;
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }

        // Forces change only a dynamic body's velocity; kinematic bodies still move by the velocity they are given.
        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
        }

        internal void Move(float dt)
        {
            if (bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                // No gravity term: Unity also adds Physics2D.gravity times gravityScale to a
                // dynamic body's velocity each step, so bodies here fall only when forces or
                // velocity set by scripts move them.
                velocity = (velocity + force / mass * dt) * (1f / (1f + dt * drag));
                if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
                if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
            }
            force = Vector2.zero;
            if (velocity.x != 0 || velocity.y != 0) transform.position += new Vector3(velocity.x * dt, velocity.y * dt, 0);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => go.GetComponentInParent<Rigidbody2D>();
        // world shape: centre c; circle radius r; box half sizes hx, hy along unit axes ax and ay
        internal Vector2 c, ax, ay;
        internal float r, hx, hy;
        internal virtual void Place() { }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override void Place()
        {
            Vector3 s = transform.lossyScale;
            c = transform.TransformPoint(offset);
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            hx = hy = r; ax = Vector2.right; ay = Vector2.up;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override void Place()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale, rgt = t.right;
            c = t.TransformPoint(offset);
            float n = (float)Math.Sqrt(rgt.x * rgt.x + rgt.y * rgt.y);
            ax = n > 1e-6f ? new Vector2(rgt.x / n, rgt.y / n) : Vector2.right;
            ay = new Vector2(-ax.y, ax.x);
            hx = size.x * 0.5f * Math.Abs(s.x); hy = size.y * 0.5f * Math.Abs(s.y);
            r = (float)Math.Sqrt(hx * hx + hy * hy);
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() => contacts.Clear();

        internal static void Simulate(float dt)
        {
            var cols = new List<(Collider2D col, Rigidbody2D rb)>();
            foreach (GameObject g in Host.all.ToArray())
            {
                if (!g.live) continue;
                foreach (Component c in g.comps)
                    if (c is Rigidbody2D rb) rb.Move(dt);
            }
            foreach (GameObject g in Host.all)
            {
                if (!g.live) continue;
                foreach (Component c in g.comps)
                    if (c is Collider2D col && col.enabledFlag) { col.Place(); cols.Add((col, col.attachedRigidbody)); }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, ra) = cols[i];
                    var (b, rb) = cols[j];
                    // Pairs of two solid colliders are dropped, so unlike Unity no
                    // OnCollisionEnter2D, OnCollisionStay2D or OnCollisionExit2D messages are ever
                    // sent.
                    if ((ra == null && rb == null) || (ra != null && ra == rb) || !(a.isTrigger || b.isTrigger)) continue;
                    if (Math.Abs(a.c.x - b.c.x) > a.r + b.r || Math.Abs(a.c.y - b.c.y) > a.r + b.r || !Overlap(a, b)) continue;
                    now.Add((a, b));
                }
            var before = contacts;
            contacts = now;
            foreach (var p in before) if (!now.Contains(p) && !now.Contains((p.Item2, p.Item1))) Tell(p, "OnTriggerExit2D");
            foreach (var p in now)
                Tell(p, before.Contains(p) || before.Contains((p.Item2, p.Item1)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }

        static void Tell((Collider2D a, Collider2D b) p, string msg)
        {
            Tell(p.a, p.b, msg);
            Tell(p.b, p.a, msg);
        }
        // The collider's object gets the message, and the object of its Rigidbody2D when that is a parent.
        static void Tell(Collider2D self, Collider2D other, string msg)
        {
            if (self.destroyed) return;
            Host.Send(self.go, msg, other, true, false);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.go != self.go) Host.Send(rb.go, msg, other, true, false);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            bool ca = a is CircleCollider2D, cb = b is CircleCollider2D;
            if (ca && cb) { float dx = a.c.x - b.c.x, dy = a.c.y - b.c.y, rr = a.r + b.r; return dx * dx + dy * dy < rr * rr; }
            if (ca || cb) return ca ? CircleBox(a, b) : CircleBox(b, a);
            return Sat(a, b, a.ax) && Sat(a, b, a.ay) && Sat(a, b, b.ax) && Sat(a, b, b.ay);
        }
        static float Dot(Vector2 u, Vector2 v) => u.x * v.x + u.y * v.y;
        static bool CircleBox(Collider2D circle, Collider2D box)
        {
            Vector2 d = circle.c - box.c;
            float lx = Dot(d, box.ax), ly = Dot(d, box.ay);
            float ex = lx - Math.Clamp(lx, -box.hx, box.hx), ey = ly - Math.Clamp(ly, -box.hy, box.hy);
            return ex * ex + ey * ey < circle.r * circle.r;
        }
        static bool Sat(Collider2D a, Collider2D b, Vector2 axis)
        {
            float ra = a.hx * Math.Abs(Dot(a.ax, axis)) + a.hy * Math.Abs(Dot(a.ay, axis));
            float rb = b.hx * Math.Abs(Dot(b.ax, axis)) + b.hy * Math.Abs(Dot(b.ay, axis));
            return Math.Abs(Dot(b.c - a.c, axis)) < ra + rb;
        }
    }
}
