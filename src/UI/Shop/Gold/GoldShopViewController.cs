/*
 * Controls the gold shop's rewarded-video offer. Every half second it compares the time since the
 * last ad with a hold period from settings. It then switches the button, timer text, extra objects
 * and grayscale effects between locked and ready. Pressing the button subscribes to the ad's
 * finished, skipped and failed events and then shows the ad. Whichever outcome arrives removes all
 * three listeners and saves the current time as the new ad time, so any outcome restarts the hold,
 * but only a finished ad grants gold.
 */
using System.Collections.Generic;
using Ads;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Shop.Gold
{
    public class GoldShopViewController : BaseViewController
    {
        public UnityAdsButton unityAdsButton;
        public Button rewardedVideoButton;
        public Text timerText;

        public List<GameObject> activeObjects = new List<GameObject>();
        public List<_2dxFX_GrayScale> greyFXlist = new List<_2dxFX_GrayScale>();
        /// <summary>
        /// _time starts at zero, so the first Update checks the view at once and then every 0.5
        /// seconds.
        /// </summary>
        private float _maxTime = 0.5f;
        private float _time;


        private void OnEnable()
        {
            rewardedVideoButton.onClick.AddListener(OnShowAd);
        }

        private void OnDisable()
        {
            rewardedVideoButton.onClick.RemoveListener(OnShowAd);
        }

        protected override void Update()
        {
            base.Update();
            _time -= Time.deltaTime;
            if (_time < 0)
            {
                _time = _maxTime;
                CheckView();
            }
        }

        private void CheckView()
        {
            int waitTime = AppData.settings.goldShopSettings.rewardedVideoHoldSeconds;
            int currentTimeInSec = GetTimeDifferenceInSeconds();
            // For example, a hold of 60 and 45 elapsed seconds gives false, which keeps the button
            // locked and the grayscale on.
            bool isComplite = currentTimeInSec >= waitTime;
            unityAdsButton.enabled =
                rewardedVideoButton.interactable = isComplite;

            timerText.gameObject.SetActive(!isComplite);
            foreach (GameObject go in activeObjects)
            {
                go.SetActive(isComplite);
            }

            foreach (_2dxFX_GrayScale grey in greyFXlist)
            {
                grey.enabled = !isComplite;
            }

            // The remaining seconds are multiplied by 10 before formatting; with a hold of 60 and
            // 45 elapsed seconds, 150 is passed.
            timerText.text = AppUtilities.FormatTimeToString(10 * (waitTime - currentTimeInSec));
        }

        private void SaveTimer()
        {
            AppData.SetNowAdTime();
            Debug.LogError("saveTimer");
        }

        private int GetTimeDifferenceInSeconds()
        {
            Debug.LogError("getTimer");
            return (int) AppData.GetAdTimeDifference().TotalSeconds;
        }

        private void OnShowAd()
        {
            // Listeners are added before Show, so an outcome raised during the call is still
            // caught.
            Subscribe();
            UnityAdsManager.instance.rewardedVideo.Show();
        }

        private void OnAdFinished()
        {
            Unsubscribe();
            EventManager.SendAddGoldCurrency(AppData.settings.goldShopSettings.rewardedVideoGoldReward);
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
            UnityAdsManager.instance.rewardedVideo.onAdFinished.AddListener(OnAdFinished);
            UnityAdsManager.instance.rewardedVideo.onAdSkipped.AddListener(OnAdSkipped);
            UnityAdsManager.instance.rewardedVideo.onAdFailed.AddListener(OnAdFailed);
        }

        private void Unsubscribe()
        {
            UnityAdsManager.instance.rewardedVideo.onAdFinished.RemoveListener(OnAdFinished);
            UnityAdsManager.instance.rewardedVideo.onAdSkipped.RemoveListener(OnAdSkipped);
            UnityAdsManager.instance.rewardedVideo.onAdFailed.RemoveListener(OnAdFailed);
            SaveTimer();
        }
    }
}
