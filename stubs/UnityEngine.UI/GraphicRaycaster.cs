// Stand-in for UnityEngine.UI.GraphicRaycaster and CanvasScaler (Unity is not here): data only; the
// EventSystem hit-tests every active raycast-target Graphic itself.
namespace UnityEngine.UI
{
    public class GraphicRaycaster : UnityEngine.EventSystems.UIBehaviour { }

    public class CanvasScaler : UnityEngine.EventSystems.UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
