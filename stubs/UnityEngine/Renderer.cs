// Stand-in for UnityEngine.Renderer, SpriteRenderer, SpriteMask, LineRenderer (Unity is not here): the drawing
// state is kept, nothing is drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material sharedMaterial { get; set; }
        [NonSerialized] bool ownMaterial;

        // As in Unity, reading material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material();
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = true;
            }
        }

        public bool isVisible => enabled && gameObject.activeInHierarchy;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }

        // The sprite's size in world units (local, without the transform's scale).
        public Vector2 size
        {
            get
            {
                if (sprite == null) return Vector2.zero;
                Bounds b = sprite.bounds;
                return new Vector2(b.size.x, b.size.y);
            }
        }

        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Bounds b = sprite.bounds;
                return Collider2D.WorldBox(transform, new Vector2(b.center.x, b.center.y), size);
            }
        }
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite { get; set; }
        public int frontSortingOrder { get; set; }
        public int backSortingOrder { get; set; }
        public bool isCustomRangeActive { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = { new Vector3(0, 0, 0), new Vector3(0, 0, 1) };
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        public float widthMultiplier { get; set; } = 1;
        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }

        public int positionCount
        {
            get => points.Length;
            set => Array.Resize(ref points, value);
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];

        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, points.Length);
            Array.Copy(points, positions, n);
            return n;
        }

        public override Bounds bounds
        {
            get
            {
                if (points.Length == 0) return base.bounds;
                Vector3 o = useWorldSpace ? Vector3.zero : transform.position;
                float x0 = float.MaxValue, y0 = float.MaxValue, z0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue, z1 = float.MinValue;
                foreach (Vector3 p in points)
                {
                    x0 = Math.Min(x0, p.x + o.x); y0 = Math.Min(y0, p.y + o.y); z0 = Math.Min(z0, p.z + o.z);
                    x1 = Math.Max(x1, p.x + o.x); y1 = Math.Max(y1, p.y + o.y); z1 = Math.Max(z1, p.z + o.z);
                }
                return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, (z0 + z1) / 2), new Vector3(x1 - x0, y1 - y0, z1 - z0));
            }
        }
    }
}
