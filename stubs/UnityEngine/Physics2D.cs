// Stand-in for UnityEngine.Physics2D (Unity is not here): moves the bodies, then turns overlaps of collider
// bounds into OnTrigger*2D / OnCollision*2D messages (Enter, Stay, Exit), a contact lasting while the bounds are
// apart by no more than two default contact offsets; a body's solid collider is moved out of a solid collider with
// no body of its own (a wall, an obstacle) and loses its velocity into it.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // Unity's default contact offset is 0.01 per collider; a pair within both stays in contact.
        const float ContactGap = 0.02f;

        readonly record struct Contact(Collider2D A, Collider2D B, bool Trigger);

        sealed class SameContact : IEqualityComparer<Contact>
        {
            public bool Equals(Contact x, Contact y) => ReferenceEquals(x.A, y.A) && ReferenceEquals(x.B, y.B) && x.Trigger == y.Trigger;
            public int GetHashCode(Contact c) => System.HashCode.Combine(RuntimeHelpers.GetHashCode(c.A), RuntimeHelpers.GetHashCode(c.B), c.Trigger);
        }

        static readonly SameContact same = new SameContact();
        static List<Contact> contacts = new List<Contact>();
        static HashSet<Contact> contactSet = new HashSet<Contact>(same);

        // Called by the engine once a frame, after FixedUpdate.
        public static bool Simulate(float step)
        {
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>()) rb.Step(step);

            var cols = new List<Collider2D>();
            var bodies = new List<Rigidbody2D>();
            var boxes = new List<Bounds>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
                cols.Add(c);
                bodies.Add(c.attachedRigidbody);
                boxes.Add(c.bounds);
            }

            var now = new List<Contact>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Rigidbody2D a = bodies[i], b = bodies[j];
                    if (a == null && b == null) continue;
                    if (a != null && ReferenceEquals(a, b)) continue;
                    bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                    if (!Overlap(boxes[i], boxes[j], ContactGap)) continue;
                    bool first = cols[i].GetInstanceID() < cols[j].GetInstanceID();
                    now.Add(first ? new Contact(cols[i], cols[j], trigger) : new Contact(cols[j], cols[i], trigger));
                    if (!trigger && a == null) Separate(cols[j], boxes[i]);
                    else if (!trigger && b == null) Separate(cols[i], boxes[j]);
                }
            }

            var nowSet = new HashSet<Contact>(now, same);
            foreach (Contact c in contacts)
                if (!nowSet.Contains(c)) Send(c, "Exit");
            foreach (Contact c in now)
            {
                if (!contactSet.Contains(c)) Send(c, "Enter");
                else if (Awake(c.A) || Awake(c.B)) Send(c, "Stay");
            }
            contacts = now;
            contactSet = nowSet;
            return true;
        }

        // Out along the axis of least overlap, to the solid's edge (still a touching contact).
        static void Separate(Collider2D mover, Bounds solid)
        {
            Bounds box = mover.bounds;
            if (!Overlap(box, solid)) return; // already moved out by another solid
            Vector3 p = box.min, q = box.max, r = solid.min, s = solid.max;
            float dx = box.center.x < solid.center.x ? r.x - q.x : s.x - p.x;
            float dy = box.center.y < solid.center.y ? r.y - q.y : s.y - p.y;
            Rigidbody2D rb = mover.attachedRigidbody;
            Vector3 at = rb.transform.position;
            Vector2 v = rb.velocity;
            if (Mathf.Abs(dx) < Mathf.Abs(dy))
            {
                rb.transform.position = new Vector3(at.x + dx, at.y, at.z);
                if (v.x * dx < 0) rb.velocity = new Vector2(0, v.y);
            }
            else
            {
                rb.transform.position = new Vector3(at.x, at.y + dy, at.z);
                if (v.y * dy < 0) rb.velocity = new Vector2(v.x, 0);
            }
        }

        // Touching edges, or edges apart by no more than gap, count as overlapping.
        static bool Overlap(Bounds a, Bounds b, float gap = 0)
        {
            Vector3 p = a.min, q = a.max, r = b.min, s = b.max;
            return !(p.x > s.x + gap || r.x > q.x + gap || p.y > s.y + gap || r.y > q.y + gap);
        }

        // Unity sends no Stay messages when every body of the contact sleeps.
        static bool Awake(Collider2D c)
        {
            Rigidbody2D rb = c.attachedRigidbody;
            return rb != null && !rb.IsSleeping();
        }

        static void Send(Contact c, string phase)
        {
            Deliver(c.A, c.B, c.Trigger, phase);
            Deliver(c.B, c.A, c.Trigger, phase);
        }

        static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (self == null) return;
            if (trigger)
            {
                self.gameObject.SendMessage("OnTrigger" + phase + "2D", other, SendMessageOptions.DontRequireReceiver);
                return;
            }
            var collision = new Collision2D { collider = other, rigidbody = other.attachedRigidbody };
            self.gameObject.SendMessage("OnCollision" + phase + "2D", collision, SendMessageOptions.DontRequireReceiver);
        }
    }
}
