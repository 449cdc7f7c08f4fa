/*
 * Displays queued offer cards one at a time inside a popup. ShowOffer enqueues a card and asks the
 * popup system to show this window. Show then renders the front card with a freshly drawn reward,
 * fades the content in and pauses the game by setting Time.timeScale to 0. When the
 * offer-showing-complete event is raised, the front card is dropped, the content is hidden and the
 * saved time scale is restored. The next card is then shown or, with the queue empty, the popup
 * reports that it has finished; ShowConfirmUI swaps the get-free and close buttons for the OK
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI {

    public class OfferViewController : BaseViewController {

        [System.Serializable]
        public class CgTextItem {
            public CanvasGroup canvasGroup;
            public Text text;
        }

        public CanvasGroup offerIconCG;

        [Header("MAIN WINDOW")]
        public GameObject freeIcon;
        public Image offerIcon;
        public GameObject particle;
        public CgTextItem offerTitle;
        public CgTextItem offerCount;

        public CanvasGroup closeButtonCG;
        public CanvasGroup getFreeButtonCG;
        public Button getFreeButton;
        public CanvasGroup okButtonCG;
        public Button okButton;

        public OfferCloseButClick closeButClick;
        public GameObject adText;

        /// <summary>
        /// Reward drawn for the front card; OfferManager grants it when OK is pressed.
        /// </summary>
        public OfferCard.IReward curReward {
            get; private set;
        }

        public OfferCard curCard {
            get; private set;
        }

        /// <summary>
        /// Set while the front card is on screen, so repeated Show calls don't redraw its reward or
        /// pause again.
        /// </summary>
        private bool isShowing;

        public List<OfferCard> showQueue = new List<OfferCard>();

        protected override void Awake() {
            base.Awake();

            // HideContent also writes _curTimeScale, still 1 at this point, back to
            // Time.timeScale.
            Hide();
            HideContent();
        }

        public void ShowOffer(OfferCard card) {
            // A card already queued isn't added twice, but the popup request is still sent.
            if (!showQueue.Contains(card)) {
                AddToQueue(card);
            }

            Game.EventManager.SendShowPopup(this);
        }

        private void OnEnable() {
            Game.EventManager.offerShowingComplete += ShowingComplete;
        }

        private void OnDisable() {
            Game.EventManager.offerShowingComplete -= ShowingComplete;
        }

        public override void Show() {
            base.Show();
            ShowOfferUI();
        }

        private void ShowingComplete(OfferType type) {
            // Drops the front card regardless of the reported type.
            if (showQueue.Count > 0) {
                showQueue.RemoveAt(0);
                isShowing = false;
            }

            // Restoring the time scale here, before ShowOfferUI pauses again, keeps ShowContent
            // from saving 0 as the scale to return to.
            HideContent();

            if (showQueue.Count > 0) {
                ShowOfferUI();
            } else {
                Game.EventManager.SendPopupShowingComplete(this);
            }
        }

        private void ShowOfferUI() {
            if (!isShowing) {
                isShowing = true;
                SetView(showQueue[0]);
                closeButClick.offerType = showQueue[0].type;
                ShowContent();
            }
        }

        private void AddToQueue(OfferCard card) {
            showQueue.Add(card);
        }

        private void SetView(OfferCard card) {
            curCard = card;
            curReward = card.GetRandomReward();
            offerIcon.sprite = curReward.GetSprite();
            // A count of 3 reads "x3".
            offerCount.text.text = "x" + curReward.GetCount().ToString();

            // The localized template for the reward kind is picked first, then passed with the
            // count to a formatter for that kind.
            string titleText = string.Empty;
            OfferCard.IReward reward = curReward;
            switch(reward.GetRewardType()) {
                case RewardType.Booster:
                    titleText = AppUtilities.GetOfferTitleByLanguage(card.reward.offerBoosterTitle);
                    titleText = AppUtilities.GetOfferTitleByBoosterType(((OfferCard.BoosterReward)reward).boosterCard.type, titleText, reward.GetCount());
                    break;

                case RewardType.Gold:
                    titleText = AppUtilities.GetOfferTitleByLanguage(card.reward.offerGoldTitle);
                    titleText = AppUtilities.GetOfferTitleForGold(titleText, reward.GetCount());
                    break;
            }

            offerTitle.text.text = titleText;
        }

        private void HideContent() {
            offerIconCG.alpha = 0f;
            offerIconCG.transform.localScale = Vector3.zero;

            particle.SetActive(false);

            offerTitle.canvasGroup.alpha = 0f;
            offerCount.canvasGroup.alpha = 0f;

            closeButtonCG.alpha = 0f;
            getFreeButtonCG.alpha = 0f;

            okButtonCG.alpha = 0f;

            SetClickable(closeButtonCG, false);
            SetClickable(getFreeButtonCG, false);
            SetClickable(okButtonCG, false);

            Time.timeScale = _curTimeScale;

            EventManager.SendUpdateView();
        }

        private float _curTimeScale = 1f;

        private void ShowContent() {
            StartCoroutine(IEShow());

            // Saved so HideContent can put back whatever scale was active before the offer.
            _curTimeScale = Time.timeScale;
            Time.timeScale = 0f;
        }

        private IEnumerator IEShow() {
            particle.gameObject.SetActive(true);
            adText.SetActive(true);
            freeIcon.SetActive(true);

            // The icon fades and scales in over 0.3 s; the title, count and get-free button follow
            // after 0.3 s, and the close button after 0.8 s.
            AppUtilities.AnimateAlpha(offerIconCG, 0f, 1f, 0.3f, 0f, LeanTweenType.easeInOutSine);
            AppUtilities.AnimateScale(offerIconCG.gameObject, 0f, 1f, 0.3f, 0f, LeanTweenType.easeInOutSine);

            AppUtilities.AnimateAlpha(offerTitle.canvasGroup, 0f, 1f, 0.3f, 0.3f, LeanTweenType.easeInOutSine);
            AppUtilities.AnimateAlpha(offerCount.canvasGroup, 0f, 1f, 0.3f, 0.3f, LeanTweenType.easeInOutSine);

            AppUtilities.AnimateAlpha(getFreeButtonCG, 0f, 1f, 0.3f, 0.3f, LeanTweenType.easeInOutSine);

            AppUtilities.AnimateAlpha(closeButtonCG, 0f, 1f, 0.3f, 0.8f, LeanTweenType.easeInOutSine);

            // Realtime wait because the game is paused; a scaled wait would never end while
            // Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(1f);

            SetClickable(closeButtonCG, true);
            SetClickable(getFreeButtonCG, true);
        }

        /// <summary>
        /// Turning off blocksRaycasts as well as interactable lets clicks pass through hidden
        /// buttons.
        /// </summary>
        private void SetClickable(CanvasGroup cg, bool active) {
            cg.interactable = active;
            cg.blocksRaycasts = active;
        }

        /// <summary>
        /// Leaves the reward icon and count visible and shows only the OK button, whose click
        /// grants the reward.
        /// </summary>
        public void ShowConfirmUI() {
            adText.SetActive(false);
            freeIcon.SetActive(false);
            offerTitle.text.text = AppUtilities.GetOfferTitleByLanguage(curCard.offerConfirmTitle);

            closeButtonCG.alpha = 0f;
            SetClickable(closeButtonCG, false);

            getFreeButtonCG.alpha = 0f;
            SetClickable(getFreeButtonCG, false);

            okButtonCG.alpha = 1f;
            SetClickable(okButtonCG, true);
        }
    }
}
