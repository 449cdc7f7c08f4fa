/*
 * Next button on the game mode screen; clicking raises the next event.
 */
using UnityEngine;

namespace UI.Gamemode
{
    public class GameModeNextButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuGamemodeNextButtonClick();
        }
    }
}
