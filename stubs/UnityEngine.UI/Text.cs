// Stand-in for UnityEngine.UI.Text (Unity is not here): a label; the console is the screen, so each
// change of the text of an active Text is printed as "path: text" (not while a
// scene or prefab is being built).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        string m_Text = string.Empty;

        public virtual string text
        {
            get => m_Text;
            set
            {
                value ??= string.Empty;
                if (value == m_Text) return;
                m_Text = value;
                if (isActiveAndEnabled && !gameObject.dormant) Engine.Log(Engine.PathOf(transform) + ": " + value);
            }
        }
    }
}
