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

        public Vector3 extents
        {
            get => new Vector3(size.x / 2, size.y / 2, size.z / 2);
            set => size = new Vector3(value.x * 2, value.y * 2, value.z * 2);
        }
        public Vector3 min => new Vector3(center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2);
        public Vector3 max => new Vector3(center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2);

        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }

        public bool Intersects(Bounds o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
        }

        public override string ToString() => $"Center: {center}, Extents: {extents}";
    }
}
