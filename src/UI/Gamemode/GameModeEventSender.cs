/*
 * Passes the scroll selection's value through unchanged as the game mode id.
 */
using UnityEngine;

namespace UI.Gamemode
{
    public class GameModeEventSender : ScrollRectEventSender
    {
        public override void SendEvent(int gamemodeId)
        {
            EventManager.SendMenuGamemodeSelect(gamemodeId);
        }
    }
}
