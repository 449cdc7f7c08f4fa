/*
 * Shows earned achievements one at a time in an animated popup that pauses the game. Each progress
 * event scans every card, and any card whose targets are reached and that has not been seen is
 * queued, with EventManager asked to show the popup. Show displays the head of the queue and sets
 * timeScale to 0. When achievementShowingComplete arrives, the reward is paid, the card is marked
 * seen and dequeued, and time is restored. Then either the next card plays or the popup reports it
 * is finished.
 */
using UnityEngine;
using System.Collections;
using Game;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UI.Achievement
{
    public class AchievementViewController:BaseViewController
    {
        /// <summary>
        /// Pairs a label with the CanvasGroup that fades it. SetText fills the text, while
        /// HideContent and IEShow control its visibility separately.
        /// </summary>
        [System.Serializable]
        public class CgTextItem
        {
            public CanvasGroup canvasGroup;
            public Text text;
        }

        public CanvasGroup achieveIconCG;
        public Image achieveIcon;
        public GameObject particle;
        public CgTextItem achieveName;
        public CgTextItem achieveDescr;
        public CgTextItem goldCount;
        public CgTextItem silverCount;
        public CanvasGroup okButtonCG;
        public AchievementOkButClick okButClick;

        private bool isShowing;
        private AchievementCard _curCard;
        /// <summary>
        /// The head of the list is the card on screen and stays there until ShowingComplete removes
        /// it. Because of this, the Contains check in ShowAchievement also skips the card currently
        /// being shown.
        /// </summary>
        public List<AchievementCard> showQueue = new List<AchievementCard>();
        /// <summary>
        /// ShowContent saves the time scale here and HideContent puts it back. It starts at 1, so
        /// the HideContent call in Awake sets normal speed.
        /// </summary>
        private float _curTimeScale = 1;

        protected override void Awake()
        {
            base.Awake();

            // The popup starts closed, with every part at zero alpha and the OK button not
            // clickable.
            Hide();
            HideContent();
        }

        public void ShowAchievement(AchievementCard card)
        {
            // A card that was already seen or is already queued is not added again, but the popup
            // request is still sent.
            if(!AppData.IsAchievementShowedToUser(card.type) && !showQueue.Contains(card))
            {
                AddToQueue(card);
            }
            Game.EventManager.SendShowPopup(this);
        }

        private void OnEnable()
        {
            Game.EventManager.achievementShowingComplete += ShowingComplete;
            Game.EventManager.achievementProgress += AchievementProgress;
        }


        private void OnDisable()
        {
            Game.EventManager.achievementShowingComplete -= ShowingComplete;
            Game.EventManager.achievementProgress -= AchievementProgress;
        }

        /// <summary>
        /// AppData measures the targets itself, so the new value only says when to look: each card
        /// whose targets are all reached and that the user has not seen is shown.
        /// </summary>
        private void AchievementProgress(AchievementTargetParam param, int value)
        {
            // Every AchievementCard under Resources/Achievements is loaded on each progress event.
            // A card with no targets counts as reached, because the fold starts at true and &=
            // keeps it true only while every target meets its value.
            foreach (var card in Resources.LoadAll<AchievementCard>("Achievements"))
            {
                bool reached = true;
                foreach (var target in card.targets)
                {
                    reached &= AppData.GetAchievementValue(card.type, target.param) >= target.value;
                }
                if (reached && !AppData.IsAchievementShowedToUser(card.type))
                {
                    ShowAchievement(card);
                }
            }
        }

        public override void Show()
        {
            base.Show();
            // ShowAchievementUI reads showQueue[0], so Show expects at least one card to be
            // queued.
            ShowAchievementUI();
        }

        private void ShowingComplete(AchievementType type)
        {
            // Pays the card that was on screen before the queue moves on. AddReward does nothing
            // when _curCard is still null.
            AddReward(_curCard);

            if(showQueue.Count>0)
            {
                // Dequeues the card just shown and marks the event's type as seen. Clearing
                // isShowing then lets ShowAchievementUI take the new head.
                showQueue.RemoveAt(0);
                AppData.SetAchievementShowedToUser(type);

                isShowing = false;
            }
            // HideContent restores the saved time scale, and the next card's ShowContent saves
            // that restored value before setting 0 again.
            HideContent();
            if (showQueue.Count>0 )
            {
                ShowAchievementUI();
            }
            else
            {
                // The popup reports it is finished only after the queue is empty.
                Game.EventManager.SendPopupShowingComplete(this);
            }
        }

        private void ShowAchievementUI()
        {
            // This guard keeps the card on screen from being replaced while more cards are queued.
            if(!isShowing)
            {
                isShowing = true;
                _curCard = showQueue[0];
                SetText(_curCard);
                // The OK button carries the type of the displayed card.
                okButClick.achType = _curCard.type;
                ShowContent();
            }
        }

        private void AddToQueue(AchievementCard card)
        {
            showQueue.Add(card);
        }

        private void SetText(AchievementCard card)
        {
            if(card.image!=null)
            {
                achieveIcon.sprite = card.image;
            }
            achieveName.text.text = AppUtilities.GetAchievementNameByType(card.type);
            achieveDescr.text.text = AppUtilities.GetAchievementDescriptionByCard(card); 
            int gold = card.reward.gold;
            int silver = card.reward.silver;
            // A reward row with a zero amount is switched off, but its text is set either way.
            goldCount.canvasGroup.gameObject.SetActive(gold>0);
            goldCount.text.text = gold.ToString();
            silverCount.canvasGroup.gameObject.SetActive(silver>0);
            silverCount.text.text = silver.ToString();

            string achEvent = "Achievements";
            Dictionary<string, object> achParams = new Dictionary<string, object>();
            achParams.Add("AchievementType", card.type.ToString());
            // One Achievements analytics event with the card type is reported each time a card is
            // displayed.
            Metrica.ReportEvent(achEvent, achParams);
        }

        private void AddReward(AchievementCard card)
        {
            if(card!=null)
            {
                // Silver is paid through the money event, which MoneyViewController handles, and
                // gold goes to GoldViewController.
                EventManager.SendAddGoldCurrency(card.reward.gold);
                EventManager.SendAddMoneyCurrency(card.reward.silver);
            }
        }

        private void HideContent()
        {
            achieveIconCG.alpha = 0;
            achieveIconCG.transform.localScale = Vector3.zero;
            particle.SetActive(false);
            achieveName.canvasGroup.alpha = 0;
            achieveDescr.canvasGroup.alpha = 0;
            goldCount.canvasGroup.alpha = 0;
            silverCount.canvasGroup.alpha = 0;
            okButtonCG.alpha = 0;
            okButtonCG.interactable = false;
            okButtonCG.blocksRaycasts = false;
            Time.timeScale = _curTimeScale;
            EventManager.SendUpdateView();
        }

        private void ShowContent()
        {
            StartCoroutine(IEShow());
            _curTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }

        IEnumerator IEShow()
        {
            particle.gameObject.SetActive(true);
            // The parts appear in order: icon, then name and description, then the reward rows,
            // then the OK button. The last numeric argument steps through 0, 0.3, 0.6 and 0.8.
            AppUtilities.AnimateAlpha(achieveIconCG, 0, 1, 0.3f, 0,LeanTweenType.easeInOutSine);
            AppUtilities.AnimateScale(achieveIconCG.gameObject, 0, 1, 0.3f, 0,LeanTweenType.easeInOutSine);
            AppUtilities.AnimateAlpha(achieveName.canvasGroup, 0, 1, 0.3f, 0.3f, LeanTweenType.easeInOutSine);
            AppUtilities.AnimateAlpha(achieveDescr.canvasGroup, 0, 1, 0.3f, 0.3f, LeanTweenType.easeInOutSine);
            AppUtilities.AnimateAlpha(goldCount.canvasGroup, 0, 1, 0.3f, 0.6f, LeanTweenType.easeInOutSine);
            AppUtilities.AnimateAlpha(silverCount.canvasGroup, 0, 1, 0.3f, 0.6f, LeanTweenType.easeInOutSine);
            AppUtilities.AnimateAlpha(okButtonCG, 0, 1, 0.3f, 0.8f, LeanTweenType.easeInOutSine);

            // A real-time wait is needed because timeScale is 0 here. A scaled WaitForSeconds
            // would not end while paused, and the OK button would never become clickable.
            yield return new WaitForSecondsRealtime(1);
            okButtonCG.interactable= true;
            okButtonCG.blocksRaycasts =true;
        }
    }


}
