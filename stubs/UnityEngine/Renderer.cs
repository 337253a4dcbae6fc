// Stand-in for UnityEngine.Renderer, SpriteRenderer, SpriteMask, LineRenderer (Unity is not here): the drawing
// state is kept, nothing is drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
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
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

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
    }

    public class SpriteMask : Renderer
    {
        public int frontSortingOrder { get; set; }
        public int backSortingOrder { get; set; }
    }

    public class LineRenderer : Renderer
    {
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
    }
}
