/*
 * Popup variant that sets its text before calling the base Show, so the text is in place when the
 * window appears.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class ShowmanTextViewController : BaseViewController
    {
        public Text text;

        public void Show(string textToShow)
        {
            text.text = textToShow;

            base.Show();
        }
    }
}
