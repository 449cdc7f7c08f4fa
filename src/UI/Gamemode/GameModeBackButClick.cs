/*
 * Back button on the game mode screen; clicking raises the back event.
 */
using UnityEngine;

namespace UI.Gamemode
{
    public class GameModeBackButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuGamemodeBackButtonClick();
        }
    }
}
