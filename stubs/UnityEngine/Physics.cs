// Stand-in for UnityEngine.Physics, Ray, RaycastHit, Collider, LayerMask (Unity is not here): the game has no
// 3D colliders, so a 3D raycast never hits anything.
namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            return false;
        }
    }

    public struct Ray
    {
        public Vector3 origin;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
    }

    public class Collider : Component { }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}
