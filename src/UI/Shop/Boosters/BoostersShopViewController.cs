/*
 * Runs the booster shop's buy flow through a confirmation popup. Buy stores the clicked booster
 * type, fills the popup with that booster's name and gold cost, and shows it. BuyOk then finds the
 * view whose settings match the stored type. If there is enough gold, it spends it, adds one
 * booster, refreshes the view and closes the popup; otherwise it plays a not-enough-gold
 * animation. BuyCancel just closes the popup. The stored type links the popup step to the purchase
 * step.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI.Shop.Boosters
{
    public class BoostersShopViewController : BaseViewController
    {
        public List<BoosterViewController> boosterViews;
        public PopupUI popup;

        /// <summary>
        /// Set by Buy and read by the later BuyOk, so the purchase that is confirmed is the booster
        /// last shown in the popup.
        /// </summary>
        private BoosterType clickedBoosterType;

        void Start()
        {
            // The popup starts hidden, and in this class only Buy shows it.
            popup.Hide();
        }

        private void MakeBuy()
        {
            BoosterViewController boosterView = null;
            // A linear search in which the first view whose settings type matches wins.
            foreach (BoosterViewController bvc in boosterViews)
            {
                if (bvc.boosterSettings.type == clickedBoosterType)
                {
                    boosterView = bvc;
                    break;
                }
            }

            // Equal gold is enough: a cost of 100 with exactly 100 gold passes.
            if (HaveEnoughGold(boosterView))
            {
                // Take coins
                EventManager.SendSpendGoldCurrency(boosterView.boosterSettings.cost);
             
                // update booster
                AppData.AddBoosterCount(clickedBoosterType, 1);
                // Refreshes the view after AppData has gained the booster, so the shown data
                // includes this purchase.
                boosterView.UpdateView();
                popup.Hide();

                // Achievement counts grow only once the tutorial is completed, so purchases made
                // before that are not counted toward them.
                if (AppData.IsTutorialCompleted())
                {
                    SendAchievementProgress(clickedBoosterType);
                }
                
                string eventName = "Purchasing";
                Dictionary<string, object> eventParams = new Dictionary<string, object>()
                {
                    {"Booster", clickedBoosterType.ToString()}
                };
                
                // Reports a Purchasing event whose Booster parameter is the enum name, such as
                // Rage.
                Metrica.ReportEvent(eventName, eventParams);
            }
            else
            {
                // Leaves the popup open and clickedBoosterType unchanged, so the same purchase can
                // be confirmed again.
                popup.SetNotEnoughText(Words.not_enough_gold);
                popup.AnimateNotEnough(this);
            }
        }

        private void SendAchievementProgress(BoosterType type)
        {
            // The per-type count and the total count are each incremented before they are read
            // back for their reports.
            AppData.AddBoosterPurchasesCount(type);
            
            // The target for a type missing from the switch stays the zombie detector count.
            AchievementTargetParam achievementTarget = AchievementTargetParam.ZombieDetectorBoosterPurchasesCount;
            switch (type)
            {
                case BoosterType.ZombieDetect:
                    achievementTarget = AchievementTargetParam.ZombieDetectorBoosterPurchasesCount;
                    break;
                case BoosterType.XRay:
                    achievementTarget = AchievementTargetParam.XRayBoosterPurchasesCount;
                    break;
                case BoosterType.Rage:
                    achievementTarget = AchievementTargetParam.RageBoosterPurchasesCount;
                    break;
                case BoosterType.DoubleBonus:
                    achievementTarget = AchievementTargetParam.DoubleBonusBoosterPurchasesCount;
                    break;
                case BoosterType.UnlimitedAmmo:
                    achievementTarget = AchievementTargetParam.UnlimitedAmmoBoosterPurchasesCount;
                    break;
            }
            Game.EventManager.SendAchievementProgress(achievementTarget, AppData.GetBoosterPurchasesCount(type));
            AppData.AddBoostersTotalPurchasesCount();
            // Each purchase sends two progress reports: one for this booster type and one for the
            // total across all boosters.
            Game.EventManager.SendAchievementProgress(AchievementTargetParam.BoosterPurchaseTotalCount, AppData.GetBoostersTotalPurchasesCount());
        }

        bool HaveEnoughGold(BoosterViewController boosterView)
        {
            // Compares against AppData's gold count at the moment of confirmation, not when the
            // popup opened.
            return boosterView.boosterSettings.cost <= AppData.GetGoldCount();
        }

        void UpdatePopupData(BoosterType boosterType)
        {
            BoosterViewController boosterView = null;
            foreach (BoosterViewController bvc in boosterViews)
            {
                if (bvc.boosterSettings.type == clickedBoosterType)
                {
                    boosterView = bvc;
                    break;
                }
            }

            // When no view matches, an error is logged and the popup keeps its old texts; Buy
            // still shows it afterwards.
            if (boosterView != null)
            {
                string boostName = string.Empty;
                // The name text comes from the type passed in, and an unlisted type leaves it
                // empty.
                switch (boosterType)
                {
                    case BoosterType.ZombieDetect:
                        boostName = Words.zombie_detector;
                        break;
                    case BoosterType.DoubleBonus:
                        boostName = Words.double_bonus;
                        break;
                    case BoosterType.XRay:
                        boostName = Words.xray;
                        break;
                    case BoosterType.Rage:
                        boostName = Words.rage;
                        break;
                    case BoosterType.UnlimitedAmmo:
                        boostName = Words.infinit_ammo;
                        break;
                }

                popup.SetQuestionText(Words.do_you_want_buy_this_item);
                popup.SetDescriptionText(boostName);
                popup.SetCostGoldText(boosterView.boosterSettings.cost);
                // Boosters here are priced in gold only, so the money cost is set to 0.
                popup.SetCostMoneyText(0);
            }
            else
            {
                Debug.LogError("no booster type compatible with any booster view controller");
            }
        }

        public void Buy(BoosterType booster)
        {
            clickedBoosterType = booster;
            // Fills in the texts before Show, so the popup opens with this booster's data.
            UpdatePopupData(booster);
            popup.Show();
        }

        public void BuyOk()
        {
            MakeBuy();
        }

        public void BuyCancel()
        {
            popup.Hide();
        }
    }
}
