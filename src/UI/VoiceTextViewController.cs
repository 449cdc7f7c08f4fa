/*
 * Subtitle label that, while enabled, replaces its text with each string from the global voiceText
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class VoiceTextViewController : MonoBehaviour
    {
        public Text text;

        private void OnEnable()
        {
            EventManager.voiceText += SetText;
        }
        private void OnDisable()
        {
            EventManager.voiceText -= SetText;
        }

        private void SetText(string s)
        {
            text.text = s;
        }
    }
}
