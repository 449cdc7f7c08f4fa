/*
 * Fills in and shows the mission card when the map raises its mission card event, and hides it on
 * the card's close event. SetMissionCard reads the current card from AppData, writes its
 * description and the three reward tiers, and calls Show only after every text is set. The card is
 * also kept in a static field, so the last card loaded stays reachable after this view hides.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Menu
{
    public class MissionCardViewController : BaseViewController
    {
        /// <summary>
        /// Serializable so each reward tier's texts and icon roots can be wired in the Inspector;
        /// one instance is used per tier.
        /// </summary>
        [Serializable]
        public class AwardProps
        {
            public Text targetValue;
            public GameObject coinRoot;
            public Text coinAwardValue;
            public GameObject moneyRoot;
            public Text moneyAwardValue;
        }
        
// General
        public Text description;
        public Text awards;
        public Image targetParam;

// Icons
        [Header("Icons")]
        public Sprite killIcon;
        public Sprite timeIcon;
        public Sprite ammoIcon;

// Awards        
        [Header("Awards")]
        public AwardProps goldAward;
        public AwardProps silverAward;
        public AwardProps bronzeAward;
        /// <summary>
        /// Static, so all instances share it and it keeps the last card loaded by SetMissionCard.
        /// </summary>
        public static MissionCard card;

        void Start()
        {
        }

        void OnEnable()
        {
            EventManager.menuMapMissionCard += SetMissionCard;
            EventManager.menuMapMissionCardCloseButClick += Hide;
        }

        void OnDisable()
        {
            EventManager.menuMapMissionCard -= SetMissionCard;
            EventManager.menuMapMissionCardCloseButClick -= Hide;
        }

        void SetMissionCard()
        {
            card = AppData.GetCurrentMissionCard();

            // The progress target is cast to int before it goes into the description, so a
            // fractional target such as 30.7 shows as 30.
            description.text = AppUtilities.GetMissionDescriptionByType(card.type, (int) card.GetProgressTargetValue());
            awards.text = Words.rewards;
            // Stays empty for civilian kills, accuracy and any unlisted parameter, so those target
            // texts end with a space after the number.
            string resultWordPostfix = string.Empty;
            switch (card.missionRewards.rewardedParam)
            {
                case ParameterType.ShotsCount:
                    resultWordPostfix = Words.shots;
                    break;
                case ParameterType.TimeSeconds:
                    resultWordPostfix = Words.seconds;
                    break;
                case ParameterType.ZombieKill:
                    resultWordPostfix = Words.zombies;
                    break;
                case ParameterType.CivilianKill:
                    break;
                case ParameterType.ShotAccuracyPercent:
                    break;
            }
            // First, second and third results map to gold, silver and bronze. For example, a
            // target of 50 with ShotsCount reads as 50 followed by the shots word.
            goldAward.targetValue.text = card.missionRewards.firstResult.targetValue + " " + resultWordPostfix;
            goldAward.coinAwardValue.text = card.missionRewards.firstResult.coinAward.ToString();
            goldAward.moneyAwardValue.text = card.missionRewards.firstResult.moneyAward.ToString();
            // Each reward row is shown only when its amount is above zero, so a tier with 100
            // coins and 0 money shows only the coin row.
            goldAward.coinRoot.SetActive(card.missionRewards.firstResult.coinAward > 0);
            goldAward.moneyRoot.SetActive(card.missionRewards.firstResult.moneyAward > 0);

            silverAward.targetValue.text = card.missionRewards.secondResult.targetValue + " " + resultWordPostfix;
            silverAward.coinAwardValue.text = card.missionRewards.secondResult.coinAward.ToString();
            silverAward.moneyAwardValue.text = card.missionRewards.secondResult.moneyAward.ToString();
            silverAward.coinRoot.SetActive(card.missionRewards.secondResult.coinAward > 0);
            silverAward.moneyRoot.SetActive(card.missionRewards.secondResult.moneyAward > 0);

            bronzeAward.targetValue.text = card.missionRewards.thirdResult.targetValue + " " + resultWordPostfix;
            bronzeAward.coinAwardValue.text = card.missionRewards.thirdResult.coinAward.ToString();
            bronzeAward.moneyAwardValue.text = card.missionRewards.thirdResult.moneyAward.ToString();
            bronzeAward.coinRoot.SetActive(card.missionRewards.thirdResult.coinAward > 0);
            bronzeAward.moneyRoot.SetActive(card.missionRewards.thirdResult.moneyAward > 0);

            Show();
        }
    }
}
