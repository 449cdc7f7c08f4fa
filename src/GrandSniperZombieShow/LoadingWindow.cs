/*
 * Shows a status line on a loading screen, set either as raw text or through a localization key
 * (upper-cased when upperText is on), and destroys its own GameObject when disposed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GrandSniperZombieShow
{
    public class LoadingWindow : MonoBehaviour, IDisposable, ILoadingWindow
    {
        [SerializeField]
        private Text _message;
        public bool upperText;

        public string Message
        {
            get
            {
                return _message.text;
            }

            set
            {
                _message.text = value;
            }
        }

        public string LocalizationKey
        {
            set
            {
                _message.text = upperText ? Localization.Instanse[value].ToUpper() : Localization.Instanse[value];
            }
        }

        public void Dispose()
        {
            // Unity's bool conversion turns false once the component is destroyed, so a repeated
            // Dispose does nothing.
            if (this)
            {
                Destroy(gameObject);
            }
        }
    }
}
