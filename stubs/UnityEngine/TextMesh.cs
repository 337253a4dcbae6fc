// Stand-in for UnityEngine.TextMesh (Unity is not here): a text change on an active object is printed as "path: text".
namespace UnityEngine
{
    public class TextMesh : Component
    {
        string value = "";
        public Color color = Color.white;

        public string text
        {
            get => value;
            set
            {
                value ??= "";
                if (this.value == value) return;
                this.value = value;
                if (gameObject.activeInHierarchy && !gameObject.isAsset) Engine.Log(Engine.PathOf(transform) + ": " + value);
            }
        }
    }
}
