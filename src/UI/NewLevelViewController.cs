/*
 * Level-up popup. The show event queues it through the shared popup flow. Show plays a timed
 * reveal and reports a metrics event. The OK event pays the level's gold and silver rewards, then
 * reports the popup finished. Reward amounts are looked up from player settings for the saved
 * level, both for the reveal and for the payout.
 */
using System.Collections;
using System.Collections.Generic;
using UI.GameScene;
using UnityEngine;
using UnityEngine.UI;

namespace UI {
    public class NewLevelViewController : BaseViewController {

        public CanvasGroup newLevelTextCG;
        public CanvasGroup wings;
        public Text newLevelText;
        public GameObject wingsParticles;
        public CanvasGroup rewardRoot;
        public GameObject goldRoot;
        public ResultDataViewController gold;
        public GameObject silverRoot;
        public ResultDataViewController silver;
        public CanvasGroup button;

        private void Awake() {
            // Starts with every animated part invisible, before any show event arrives.
            Hide();
        }

        private void OnEnable() {
            EventManager.showNewLevelWindow += ShowPopup;
            EventManager.hideNewLevelWindow += ShowingComplete;
        }

        private void OnDisable() {
            EventManager.showNewLevelWindow -= ShowPopup;
            EventManager.hideNewLevelWindow -= ShowingComplete;
        }
        
        private void ShowingComplete() {
            var level = AppData.GetSavedPlayerLevel();
            var goldReward = AppData.settings.playerSettings.GetNewLevelGoldReward(level);
            var silverReward = AppData.settings.playerSettings.GetNewLevelSilverReward(level);
            // Rewards are paid on closing, not on showing, so they go out only when the OK event
            // fires.
            EventManager.SendAddGoldCurrency(goldReward);
            EventManager.SendAddMoneyCurrency(silverReward);
            Game.EventManager.SendPopupShowingComplete(this);
        }

        private void ShowPopup() {
            Game.EventManager.SendShowPopup(this);
        }

        public override void Show() {
            base.Show();
            StartCoroutine(IEShow());
            
            var eventName = "NewPlayerLevel";
            var valuesDictionary = new Dictionary<string, object>();
            valuesDictionary.Add("PlayerLevelId", AppData.GetSavedPlayerLevel());
            // Reports the saved level under PlayerLevelId each time the popup is shown.
            Metrica.ReportEvent(eventName, valuesDictionary);
        }

        public override void Hide() {
            base.Hide();
            // Resets every animated part, so a later showing replays the reveal from blank.
            newLevelTextCG.alpha = 0;
            wings.alpha = 0;
            wingsParticles.SetActive(false);
            rewardRoot.alpha = 0;
            button.alpha = 0;
        }

        protected IEnumerator IEShow() {
            var level = AppData.GetSavedPlayerLevel();
            var goldAdd = AppData.settings.playerSettings.GetNewLevelGoldReward(level);
            var silverAdd = AppData.settings.playerSettings.GetNewLevelSilverReward(level);
            newLevelText.text = level.ToString();
            // Realtime waits keep the reveal running while Time.timeScale is 0: title at 1 s,
            // wings at 1.7 s, rewards at 2.2 s, button at 2.9 s.
            yield return new WaitForSecondsRealtime(1f);
            AppUtilities.AnimateAlpha(newLevelTextCG, 0f, 1f, 0.5f, 0f, LeanTweenType.easeInSine, true);
            yield return new WaitForSecondsRealtime(0.7f);
            AppUtilities.AnimateAlpha(wings, 0f, 1f, 0.5f, 0f, LeanTweenType.easeInSine, true);
            // The wings shrink from three times their size to normal while fading in.
            AppUtilities.AnimateScale(wings.gameObject, 3f, 1f, 0.5f, 0f, LeanTweenType.easeInExpo, true);
            yield return new WaitForSecondsRealtime(0.5f);
            wingsParticles.SetActive(true);
            AppUtilities.AnimateShake(canvasGroup.gameObject, 5f, 5f, 0f, this);
            AppUtilities.AnimateAlpha(rewardRoot, 0f, 1f, 0.5f, 0f, LeanTweenType.easeInSine, true);
            // A zero reward hides its row, though its value is still set.
            goldRoot.SetActive(goldAdd > 0);
            gold.SetValue(goldAdd);
            silverRoot.SetActive(silverAdd > 0);
            silver.SetValue(silverAdd);
            yield return new WaitForSecondsRealtime(0.7f);
            AppUtilities.AnimateAlpha(button, 0f, 1f, 0.5f, 0f, LeanTweenType.easeInSine, true);
        }
    }
}
