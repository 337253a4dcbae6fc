// Stand-in for UnityEngine.Sprite (Unity is not here): a rectangle of a texture, 100 pixels per unit.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        // Size in world units; the centre is relative to the pivot (pivot is in pixels, as in Unity).
        public Bounds bounds => new Bounds(
            new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));

        // pivot here is normalized (0..1), as Sprite.Create takes it.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            return new Sprite
            {
                texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height)
            };
        }
    }
}
