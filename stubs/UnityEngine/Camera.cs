// Stand-in for UnityEngine.Camera (Unity is not here): an orthographic camera over the 1080x1920 screen,
// centred on its position; the view is 2 * orthographicSize high.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        const float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;
        float ViewHeight => orthographicSize * 2;
        float ViewWidth => ViewHeight * aspect;

        /// <summary>
        /// These mappings ignore the camera's rotation and always project orthographically along
        /// +z, unlike Unity, which uses the rotation and the camera's projection mode.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / ViewWidth + 0.5f, (p.y - c.y) / ViewHeight + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * ViewWidth, c.y + (v.y - 0.5f) * ViewHeight, c.z + v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));

        public Ray ScreenPointToRay(Vector3 s) =>
            new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), new Vector3(0, 0, 1));
    }
}
