/*
 * Selects the game mode set in the inspector, sending its enum value as the id.
 */
using UnityEngine;

namespace UI.Gamemode
{
    public class GameModeSelectButClick : ButtonClick
    {
        public GameModeType gameMode;

        public override void OnClick()
        {
            EventManager.SendMenuGamemodeSelect((int)gameMode);
        }
    }
}
