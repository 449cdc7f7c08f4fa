/*
 * Play button in the menu; clicking raises the play event.
 */
using UnityEngine;

namespace UI.Menu
{
    public class PlayButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuPlayButtonClick();
        }
    }
}
