/*
 * Location select panel whose start button is shown or hidden through its alpha and interactivity;
 * the button's raycast blocking is left as it is.
 */
using UnityEngine;

namespace UI.Locationselect
{
    public class LocationSelectViewController : BaseViewController
    {
        public CanvasGroup startButton;

        public void ShowStartButton()
        {
            startButton.alpha = 1f;
            startButton.interactable = true;
        }

        public void HideStartButton()
        {
            startButton.alpha = 0f;
            startButton.interactable = false;
        }
    }
}
