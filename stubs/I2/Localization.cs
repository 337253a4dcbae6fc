// Stand-in for I2 Localization (I2.Loc): the current language, and terms that translate to
// themselves because no language sources ship; Localize puts its term's translation into its Text.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static string currentLanguage = "English";
        static bool hooked;

        public static string CurrentLanguage
        {
            get => currentLanguage;
            set
            {
                if (!hooked)
                {
                    hooked = true;
                    Engine.AddResetHook(() => { currentLanguage = "English"; hooked = false; });
                }
                currentLanguage = value;
            }
        }

        public static string GetTermTranslation(string Term) => Term;
    }

    public class Localize : MonoBehaviour
    {
        public string mTerm;

        public string Term
        {
            get => mTerm;
            set
            {
                mTerm = value;
                OnLocalize();
            }
        }

        void OnEnable()
        {
            if (!string.IsNullOrEmpty(mTerm)) OnLocalize();
        }

        public void OnLocalize()
        {
            Text text = GetComponent<Text>();
            if (text != null) text.text = LocalizationManager.GetTermTranslation(mTerm);
        }
    }
}
