/*
 * Loads every OfferCard asset from the Resources "Offers" folder at Awake. One second after Start,
 * it advances each card's scene-load counter and queues the card on the OfferViewController when
 * the tutorial is done, the card allows this scene and a rewarded video is ready. The get-free
 * button plays that video, and its finished, skipped and failed events are listened to only for
 * that one showing. A finish switches the window to its confirm state, and the OK button then
 * grants the displayed reward and reports the offer's showing as complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UI {

    public class OfferManager : MonoBehaviour {

        [System.Serializable]
        public class Offer {
            public OfferCard card;
            public ShowEvent canShow = new ShowEvent();

            public Offer(OfferCard _card) {
                card = _card;
            }

            public void UpdateParam(AchievementTargetParam targetParam, int newValue) {
                CheckCanShow();
            }

            public void CheckCanShow() {}

            private void SendOfferCanShow() {
                canShow.Invoke(card);
            }
        }

        public class ShowEvent : UnityEvent<OfferCard> {}

        public OfferViewController offerViewController;
        public List<Offer> offerList = new List<Offer>();

        private void Awake() {
            // Cards are wrapped here because Unity calls Awake before OnEnable, so OnEnable finds
            // every Offer to attach its listener to.
            OfferCard[] offerCards = Resources.LoadAll<OfferCard>("Offers");

            foreach (OfferCard card in offerCards) {
                offerList.Add(new Offer(card));
            }
        }

        private IEnumerator Start() {
            // Scaled-time wait; it doesn't elapse while Time.timeScale is 0.
            yield return new WaitForSeconds(1f);

            SceneType curSceneType = AppData.GetActiveSceneType();
            // Checked once, before the loop, so every card in this pass sees the same ad
            // readiness.
            bool canShowAds = Ads.UnityAdsManager.instance && Ads.UnityAdsManager.instance.rewardedVideo.isReady;

            foreach (Offer offer in offerList) {
                // Counted on every load, whether or not the offer can be shown, so the roadmap
                // follows real scene loads.
                offer.card.UpdateSceneLoad(curSceneType);

                if (AppData.IsTutorialCompleted() && offer.card.CanShowOffer(curSceneType) && canShowAds) {
                    offerViewController.ShowOffer(offer.card);
                }
            }
        }

        private void OnEnable() {
            foreach (Offer offer in offerList) {
                offer.canShow.AddListener(OnCanShow);
            }

            offerViewController.getFreeButton.onClick.AddListener(OnShowAd);
            offerViewController.okButton.onClick.AddListener(CloseOfferWindow);
        }

        private void OnDisable() {
            foreach (Offer offer in offerList) {
                offer.canShow.RemoveListener(OnCanShow);
            }

            offerViewController.getFreeButton.onClick.RemoveListener(OnShowAd);
            offerViewController.okButton.onClick.RemoveListener(CloseOfferWindow);
        }

        private void OnShowAd() {
            // Listeners go on before Show so that an outcome raised during it is caught; each
            // outcome handler removes all three again.
            Subscribe();
            Ads.UnityAdsManager.instance.rewardedVideo.Show();
        }

        private void OnAdFinished() {
            Unsubscribe();
            ShowConfirmWindow();
        }

        private void OnAdSkipped() {
            // A skipped or failed video leaves the offer window as it was, with its buttons still
            // usable.
            Unsubscribe();
        }

        private void OnAdFailed() {
            Unsubscribe();
        }

        private void Subscribe() {
            Ads.UnityAdsManager.instance.rewardedVideo.onAdFinished.AddListener(OnAdFinished);
            Ads.UnityAdsManager.instance.rewardedVideo.onAdSkipped.AddListener(OnAdSkipped);
            Ads.UnityAdsManager.instance.rewardedVideo.onAdFailed.AddListener(OnAdFailed);
        }

        private void Unsubscribe() {
            Ads.UnityAdsManager.instance.rewardedVideo.onAdFinished.RemoveListener(OnAdFinished);
            Ads.UnityAdsManager.instance.rewardedVideo.onAdSkipped.RemoveListener(OnAdSkipped);
            Ads.UnityAdsManager.instance.rewardedVideo.onAdFailed.RemoveListener(OnAdFailed);
        }

        private void ShowConfirmWindow() {
            offerViewController.ShowConfirmUI();
        }

        /// <summary>
        /// The reward is granted from curReward before the showing completes, since completing
        /// shows the next queued offer and replaces curReward.
        /// </summary>
        private void CloseOfferWindow() {
            SendReward();
            Game.EventManager.SendOfferShowingComplete(offerViewController.curCard.type);
        }

        private void SendReward() {
            OfferCard.IReward reward = offerViewController.curReward;
            // The cast to BoosterReward holds because, among the shown rewards, only BoosterReward
            // reports the Booster type; any other type grants nothing.
            switch(reward.GetRewardType()) {
                case RewardType.Booster:
                    AppData.AddBoosterCount(((OfferCard.BoosterReward)reward).boosterCard.type, reward.GetCount());
                    EventManager.SendUpdateView();
                    break;

                case RewardType.Gold:
                    EventManager.SendAddGoldCurrency(reward.GetCount());
                    break;
            }
        }

        private void OnCanShow(OfferCard card) {
            Debug.Log("OFFER CAN SHOW: " + card.type.ToString());
            offerViewController.ShowOffer(card);
        }

        private bool CanNOTShowOffer() {
            return !AppData.IsTutorialCompleted();
        }
    }
}
