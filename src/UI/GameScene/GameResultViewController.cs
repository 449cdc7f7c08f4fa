/*
 * End-of-mission results popup. When the gameResult event arrives, SetResult stores the result and
 * hands this window to the popup system. Show then runs a coroutine that animates a completed or
 * failed header, reveals the stat lines one by one using realtime waits that ignore
 * Time.timeScale, and credits experience, gold and money. A rewarded-ad button, offered on
 * completion or in survival mode, doubles the shown reward and credits the base amounts a second
 * time. The OK-button event returns to the menu once no popup is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace UI.GameScene
{
    public class GameResultViewController : BaseViewController
    {
        /// <summary>
        /// Pairs a printed label with its numeric value view.
        /// </summary>
        [System.Serializable]
        public class ResultDataLine
        {
            public TextPrinter dataName;
            public ResultDataViewController dataValue;
        }

        /// <summary>
        /// HideIcon only zeroes the alpha. Animate restores the alpha and pops the scale from 2 to
        /// 1 over 0.7 seconds.
        /// </summary>
        [System.Serializable]
        public class ResultIcon
        {
            public Image image;
            public Sprite completed;
            public Sprite failed;

            public void HideIcon()
            {
                var c = image.color;
                c.a = 0f;
                image.color = c;
            }
            public void ShowCompleted()
            {
                image.sprite = completed;
                Animate();
            }
            public void ShowFailed()
            {
                image.sprite = failed;
                Animate();
            }
            private void Animate()
            {
                var c = image.color;
                c.a = 1.0f;
                image.color = c;

                // Stops earlier scale tweens so repeated shows don't stack.
                LeanTween.cancel(image.gameObject);

                image.gameObject.AnimateScale(2f, 1f, 0.7f, 0f, LeanTweenType.easeOutBack);
            }
        }

        public ResultIcon resultIcon;
        public CanvasGroup resultTextCG;
        public Text resultText;
        public GameObject resultParticles;

        public ResultDataLine place;
        public ResultDataLine experience;
        public ResultDataLine zombieKills;
        public ResultDataLine headShots;
        public ResultDataLine shotAccuracy;

        public GameObject totalMoneyRoot;
        public ResultDataLine totalMoney;
        public GameObject totalGoldRoot;
        public ResultDataLine totalGold;

        public Button adsButton;
        public PopupWindowsViewController popupWindowsViewController;

        /// <summary>
        /// Null until the first gameResult event; the show coroutine stops if it is still null.
        /// </summary>
        private AppData.GameResult _result;

        void Start ()
        {
            resultIcon.HideIcon();
        }
        private void Init()
        {

        }
        private void OnEnable()
        {
            // Starts hidden so nothing shows until a result is handed to the popup system.
            Hide();

            Game.EventManager.gameResult += SetResult;
            EventManager.gameResultOkButClick += ExitToMenu;

            adsButton.onClick.AddListener(OnShowAd);
        }
        private void OnDisable()
        {
            Game.EventManager.gameResult -= SetResult;
            EventManager.gameResultOkButClick -= ExitToMenu;

            adsButton.onClick.RemoveListener(OnShowAd);
        }

        /// <summary>
        /// Subscribes before showing the ad so its callbacks are caught. Each outcome removes all
        /// three listeners, so a later ad won't reach this window.
        /// </summary>
        private void OnShowAd()
        {
            Subscribe();

            Ads.UnityAdsManager.instance.rewardedVideo.Show();
        }
        private void OnAdFinished()
        {
            Unsubscribe();
            
            SendReward();
        }
        private void OnAdSkipped()
        {
            Unsubscribe();
        }
        private void OnAdFailed()
        {
            Unsubscribe();
        }

        private void Subscribe()
        {
            Ads.UnityAdsManager.instance.rewardedVideo.onAdFinished.AddListener(OnAdFinished);
            Ads.UnityAdsManager.instance.rewardedVideo.onAdSkipped.AddListener(OnAdSkipped);
            Ads.UnityAdsManager.instance.rewardedVideo.onAdFailed.AddListener(OnAdFailed);
        }
        private void Unsubscribe()
        {
            Ads.UnityAdsManager.instance.rewardedVideo.onAdFinished.RemoveListener(OnAdFinished);
            Ads.UnityAdsManager.instance.rewardedVideo.onAdSkipped.RemoveListener(OnAdSkipped);
            Ads.UnityAdsManager.instance.rewardedVideo.onAdFailed.RemoveListener(OnAdFailed);
        }

        private void ExitToMenu()
        {
            // Resets time scale before leaving so the menu doesn't inherit a paused or slowed
            // game.
            Time.timeScale = 1f;

            StartCoroutine(IEExitToMenu());
        }
        private IEnumerator IEExitToMenu()
        {
            // Polls once per frame until no popup is on screen.
            while(popupWindowsViewController.isShowingPopupNow)
            {
                yield return null;
            }

            AppData.LoadSceneAsync(SceneType.Menu);
            yield return null;
        }
        private void Restart()
        {
            Time.timeScale = 1f;

            AppData.LoadSceneAsync(AppData.GetCurrentSceneType());
        }
        private void SetResult(AppData.GameResult result)
        {
            _result = result;

            // The window doesn't show itself here; it passes itself to SendShowPopup.
            Game.EventManager.SendShowPopup(this);
        }

        public override void Show()
        {
            base.Show();

            StartCoroutine(IEShowResultWindow());
        }
        private IEnumerator IEShowResultWindow()
        {
            if (_result == null)
            {
                Debug.LogError("result is NULL, breaking");

                yield break;
            }

            // The money and gold rows appear only for positive totals.
            totalMoneyRoot.SetActive(_result.totalMoney > 0);
            totalGoldRoot.SetActive(_result.totalGold > 0);

            adsButton.gameObject.SetActive(_result.completed || AppData.GetCurrentMissionCard().type == MissionType.SurvivalMode);

            resultIcon.HideIcon();

            resultText.text = string.Empty;

            // On completion: a half-second wait, then the text fades in and shrinks from scale 3
            // to 1 while the icon pops, and after another half second the window shakes and
            // particles start. On failure: the text turns red and fades in over 1.5 seconds.
            if(_result.completed)
            {
                resultText.text = Words.mission_complete;

                yield return new WaitForSecondsRealtime(0.5f);

                resultTextCG.AnimateAlpha(0f, 1f, 0.5f, 0f, LeanTweenType.easeInSine);
                resultTextCG.gameObject.AnimateScale(3f, 1f, 0.5f, 0f, LeanTweenType.easeInExpo);
                resultIcon.ShowCompleted();

                yield return new WaitForSecondsRealtime(0.5f);

                canvasGroup.gameObject.AnimateShake(5f, 5f, 0f, this);

                resultParticles.SetActive(true);
            }
            else
            {
                resultText.text = Words.mission_failed;
                resultText.color = Color.red;

                resultTextCG.AnimateAlpha(0f, 1f, 1.5f, 0f, LeanTweenType.easeInSine);
                resultIcon.ShowFailed();

                yield return new WaitForSecondsRealtime(0.5f);
            }

            place.dataName.Print(Words.your_place);
            place.dataValue.SetValue(_result.place);

            experience.dataName.Print(Words.experience);
            experience.dataValue.SetValue(_result.experience);

            // 0.1-second gaps stagger the stat lines.
            yield return new WaitForSecondsRealtime(0.1f);

            zombieKills.dataName.Print(Words.zombies_killed);
            zombieKills.dataValue.SetValue(_result.zombieKills);

            yield return new WaitForSecondsRealtime(0.1f);

            headShots.dataName.Print(Words.headshots);
            headShots.dataValue.SetValue(_result.headshots);

            yield return new WaitForSecondsRealtime(0.1f);

            shotAccuracy.dataName.Print(Words.shots_accuracy);
            shotAccuracy.dataValue.SetValue(_result.shotAccuracy);

            yield return new WaitForSecondsRealtime(0.1f);
            
            totalMoney.dataName.Print(Words.total_reward);
            totalMoney.dataValue.SetValue(_result.totalMoney);
            // Gold shows only a value; it has no printed label.
            totalGold.dataValue.SetValue(_result.totalGold);


            // The rewards are credited after the lines have been revealed.
            AppData.AddPlayerExperience(_result.experience);
            EventManager.SendAddGoldCurrency(_result.totalGold);
            EventManager.SendAddMoneyCurrency(_result.totalMoney);
        }

        /// <summary>
        /// For example, money 150 and gold 3 are shown as 300 and 6, and 150 and 3 are sent again.
        /// Together with the credit at show time, that gives double in total. The button is hidden
        /// so this runs once.
        /// </summary>
        private void SendReward()
        {
            int rewardMultiplier = 2;

            adsButton.gameObject.SetActive(false);

            totalMoney.dataName.Print(Words.total_reward + " x" + rewardMultiplier);
            totalMoney.dataValue.SetValue(_result.totalMoney * rewardMultiplier);
            totalGold.dataValue.SetValue(_result.totalGold * rewardMultiplier);
            EventManager.SendAddGoldCurrency(_result.totalGold);
            EventManager.SendAddMoneyCurrency(_result.totalMoney);
        }
    }
}
