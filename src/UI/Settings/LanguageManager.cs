using UnityEngine;

namespace UI.Settings
{
    /// <summary>
    /// Sets the flag icon from the saved language at start and whenever the app language event fires.
    /// </summary>
    public class LanguageManager : MonoBehaviour
    {
        public LanguageViewController langViewController;

        // Start is called before the first frame update
        void Start()
        {
            SetLanguage(Words.currentLanguage);
        }

        private void OnEnable()
        {
            EventManager.appLanguage += SetLanguage;
        }

        private void OnDisable()
        {
            EventManager.appLanguage -= SetLanguage;
        }

        /// <summary>
        /// The language string is used directly as the flag sprite name.
        /// </summary>
        void SetLanguage(string lang)
        {
            langViewController.SetLangIcon(lang);
        }
    }
}
