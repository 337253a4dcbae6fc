// Stand-in for UnityEngine.Collider2D, BoxCollider2D, PolygonCollider2D, Collision2D (Unity is not here):
// world bounds (AABB) only; Physics2D.Simulate turns overlaps into trigger/collision messages.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public virtual Bounds bounds => WorldBox(transform, offset, Vector2.zero);

        // The axis-aligned box around a local box (centre, size), through the object's world scale and z rotation.
        internal static Bounds WorldBox(Transform t, Vector2 center, Vector2 size)
        {
            Vector3 s = t.lossyScale, p = t.position;
            float a = t.eulerAngles.z * MathF.PI / 180, c = MathF.Cos(a), n = MathF.Sin(a);
            float ox = center.x * s.x, oy = center.y * s.y;
            float hx = MathF.Abs(size.x * s.x) / 2, hy = MathF.Abs(size.y * s.y) / 2;
            float ex = MathF.Abs(c) * hx + MathF.Abs(n) * hy, ey = MathF.Abs(n) * hx + MathF.Abs(c) * hy;
            return new Bounds(new Vector3(p.x + c * ox - n * oy, p.y + n * ox + c * oy, p.z), new Vector3(ex * 2, ey * 2, 0));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds => WorldBox(transform, offset, size);
    }

    // The shape is the box of the sprite on the same object (Unity traces the sprite's outline); 1x1 without one.
    public class PolygonCollider2D : Collider2D
    {
        public override Bounds bounds
        {
            get
            {
                SpriteRenderer r = GetComponent<SpriteRenderer>();
                if (r == null || r.sprite == null) return WorldBox(transform, offset, new Vector2(1, 1));
                Bounds b = r.sprite.bounds;
                return WorldBox(transform, new Vector2(b.center.x + offset.x, b.center.y + offset.y), new Vector2(b.size.x, b.size.y));
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    }
}
