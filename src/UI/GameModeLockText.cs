/*
 * Shows the level required for the linked lock's game mode, taken from the unlock check's out
 * value; the check's true/false result is not used.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class GameModeLockText : BaseText
    {
        public GameModeLockViewController gameModeLock;

        protected override void SetText()
        {
            int needLevel = 0;
            AppData.IsGameModeUnlocked(gameModeLock.gameModeType, out needLevel);
            _text.text = AppUtilities.AddValueToString(Words.level_required, needLevel);
        }
    }
}
