/*
 * Switches between right-hand and left-hand controls on click and mirrors its image horizontally
 * to show the current side. The view refreshes on enable and on the update-all-text event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Settings
{
    public class ControlsSwitch : ButtonClick
    {
        public Transform image;
        public Text text;

        protected virtual void OnEnable()
        {
            EventManager.updateAllText += SetView;
            SetView();
        }

        protected virtual void OnDisable()
        {
            EventManager.updateAllText -= SetView;
        }

        void SetView()
        {
            if (AppData.IsRightHandControls())
            {
                // An x scale of 1 shows the image as drawn for right-hand controls; -1 mirrors it
                // for left-hand.
                image.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                image.localScale = new Vector3(-1, 1, 1);
            }
        }

        public override void OnClick()
        {
            if (AppData.IsRightHandControls())
            {
                AppData.SetLeftHandControls();
            }
            else
            {
                AppData.SetRightHandControls();
            }
            // Reads back the setting just written to AppData, so the view matches the store.
            SetView();
        }
    }
}
