/*
 * Keeps the chosen game mode both here and in AppData; moving on to the next screen is allowed
 * only while that mode is unlocked.
 */
using UnityEngine;

namespace UI.Gamemode
{
    public class GameModeManager : BaseManager
    {
        public GameModeType currentGameMode;

        public void SetGameMode(GameModeType gameMode)
        {
            currentGameMode = gameMode;
            AppData.SetGameMode(gameMode);
        }

        public bool CanGoNextScreen()
        {
            return AppData.IsGameModeUnlocked(currentGameMode);
        }
    }
}
