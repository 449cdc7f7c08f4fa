/*
 * Settings button in the menu; clicking raises the settings event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI.Menu
{
    public class SettingsButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuSettingsButtonClick();
        }
    }
}
