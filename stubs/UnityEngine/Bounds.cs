// Stand-in for UnityEngine.Bounds (Unity is not here): an axis-aligned box.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => new Vector3(center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2);
        public Vector3 max => new Vector3(center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2);
    }
}
