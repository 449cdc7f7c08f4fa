using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameScene
{
    /// <summary>
    /// Typewriter label: Print shows the text one character at a time on unscaled time, so it
    /// also runs while the game is paused.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class TextPrinter : MonoBehaviour
    {
        public float charDelay = 0.03f;

        private Text _text;
        private Coroutine _printing;

        private void Awake()
        {
            _text = GetComponent<Text>();
        }

        /// <summary>
        /// A new call restarts the label with the new text.
        /// </summary>
        public void Print(string text)
        {
            if (_printing != null)
                StopCoroutine(_printing);
            _printing = StartCoroutine(IEPrint(text));
        }

        private IEnumerator IEPrint(string text)
        {
            for (int i = 0; i <= text.Length; i++)
            {
                _text.text = text.Substring(0, i);
                yield return new WaitForSecondsRealtime(charDelay);
            }
        }
    }
}
