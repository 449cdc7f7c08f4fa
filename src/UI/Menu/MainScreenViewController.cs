/*
 * Main screen panel that disables CameraDOFController while shown and enables it again when
 * hidden, after the base fade and input switch.
 */
using Game.CameraFeatures;
using UnityEngine;

namespace UI.Menu
{
    public class MainScreenViewController : BaseViewController
    {
        public override void Show()
        {
            base.Show();

            CameraDOFController.instance.Disable();
        }

        public override void Hide()
        {
            base.Hide();

            CameraDOFController.instance.Enable();
        }
    }
}
