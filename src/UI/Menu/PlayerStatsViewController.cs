/*
 * Shows the player's level, XP progress and lifetime stats from AppData with labels from Words,
 * and uses each refresh to detect a level gained since the last save.
 */
using Game;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Menu
{
    /// <summary>
    /// Fills the level bar and stats each time the panel is enabled, and again on a language change.
    /// </summary>
    public class PlayerStatsViewController : MonoBehaviour
    {
        [Serializable]
        public class PlayerDataLine
        {
            public Text name;
            public Text value;
        }

        public Text playerLevelText;
        public Image playerLevelLine;

        public PlayerDataLine zombieKills;
        public PlayerDataLine shots;
        public PlayerDataLine shotsAccuracy;
        public PlayerDataLine missionsCompleted;

        private void OnEnable()
        {
            // Subscribes on enable and removes the handler on disable, so a hidden panel ignores
            // text updates and a re-enabled one refreshes at once.
            EventManager.updateAllText += SetData;
            SetData();
        }

        private void OnDisable()
        {
            EventManager.updateAllText -= SetData;
        }

        private void Update()
        {
        }

        private void SetData()
        {
            int savedPlayerLevel = AppData.GetSavedPlayerLevel();
            int currentXP = 0;
            int xpToLevelUp = 0;
            int playerLevel = AppData.GetCurrentPlayerLevel(out currentXP, out xpToLevelUp);

            // The saved level is raised before announcing, so each gain shows the new-level window
            // and reports achievement progress once, through the Game namespace's EventManager.
            if(playerLevel > savedPlayerLevel)
            {
                AppData.SetSavedPlayerLevel(playerLevel);
                EventManager.SendShowNewLevelWindow();
                Game.EventManager.SendAchievementProgress(AchievementTargetParam.PlayerLevel, playerLevel);
            }

            playerLevelText.text = AppData.GetCurrentPlayerLevel(out currentXP, out xpToLevelUp).ToString();
            // Casts to float before dividing so the bar fills fractionally: 30 of 120 XP gives
            // 0.25.
            playerLevelLine.fillAmount = (float)currentXP / xpToLevelUp;

            zombieKills.name.text = Words.zombies_killed;
            zombieKills.value.text = AppData.GetTotalZombieKillsCount().ToString();
            shots.name.text = Words.total_shots;
            shots.value.text = AppData.GetTotalShotsCount().ToString();
            shotsAccuracy.name.text = Words.shots_accuracy;
            shotsAccuracy.value.text = AppData.GetPlayerShotAccuracyInPercent().ToString() + "%";
            missionsCompleted.name.text = Words.missions_completed;
            missionsCompleted.value.text = AppData.GetTotalMissionsCompleted().ToString();
        }
    }
}
