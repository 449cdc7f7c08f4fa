using UnityEngine;

namespace UI.Settings
{
    /// <summary>
    /// Updates the flag icon whenever the app language event fires.
    /// </summary>
    public class LanguageManager : MonoBehaviour
    {
        public LanguageViewController langViewController;

        // Start is called before the first frame update
        void Start()
        {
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
