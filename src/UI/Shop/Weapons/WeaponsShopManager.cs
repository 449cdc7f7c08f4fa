/*
 * Drives a weapon shop screen in which a list of weapons is browsed by index, and ShowWeapon
 * refreshes the data panel, popup and model for the selected entry together. On start, the index
 * is set from the equipped weapon and one model is created for each list entry. A single Buy
 * action moves a weapon through the purchase, equip and upgrade steps, based on saved ownership
 * and the view controller's shop mode. BuyOk confirms the popup by spending money and gold through
 * events and saving the result in AppData.
 */
using System.Collections.Generic;
using Game;
using UI.Shop.Weapons;
using UnityEngine;

namespace UI.Shop.Weapons
{
    public class WeaponsShopManager : BaseManager
    {
        public WeaponModelsViewController weaponModelsViewController;
        /// <summary>
        /// This is a position in weapons, not a WeaponType value; every lookup and the
        /// Previous/Next wrap-around use it as a list index.
        /// </summary>
        public int currentWeaponId;
        public List<WeaponItem> weapons = new List<WeaponItem>();

        /// <summary>
        /// Finds the list position whose type matches the equipped enum id, and falls back to 0
        /// when none matches.
        /// </summary>
        public int defaultWeaponId => ConvertEnumIdToWeaponId(AppData.GetEquippedWeaponId());

        public WeaponShopViewController weaponShopViewController =>
            viewController as WeaponShopViewController;

        private void Start()
        {
            currentWeaponId = defaultWeaponId;
            CreateView();
        }

        void CreateView()
        {
            foreach (var weapon in weapons)
            {
                // A model is created for every entry up front, and ShowWeapon later only switches
                // between them by type.
                weaponModelsViewController.CreateAndAddWeapon(weapon.prefab, weapon.type);
            }
        }

        void ShowWeapon(int weaponId)
        {
            weaponShopViewController.UpdateWeaponData(weapons[weaponId]);
            weaponShopViewController.UpdatePopupData(weapons[weaponId]);
            weaponModelsViewController.ShowWeapon(weapons[weaponId].type);
        }

        int ConvertEnumIdToWeaponId(int enumId)
        {
            // Stays 0 when no entry matches, so an unknown equipped id selects the first weapon.
            int result = 0;
            for (int i = 0; i < weapons.Count; i++)
            {
                if ((int) weapons[i].type == enumId)
                {
                    result = i;
                    break;
                }
            }

            return result;
        }

        void MakeBuy()
        {
            var costMoney = weapons[currentWeaponId].costMoney;
            var costGold = weapons[currentWeaponId].costGold;

            var goldEnough = false;
            var moneyEnough = false;

            // Both balances are checked before anything is spent, so a purchase is all or nothing;
            // with gold 20 and money 50 against costs of 10 and 100, the purchase fails and
            // neither is spent.
            if (AppData.GetGoldCount() >= costGold)
                goldEnough = true;

            if (AppData.GetMoneyCount() >= costMoney)
                moneyEnough = true;

            if (goldEnough && moneyEnough)
            {
                EventManager.SendSpendMoneyCurrency(costMoney);
                EventManager.SendSpendGoldCurrency(costGold);
                // Buying also equips the weapon, so the next Buy press on it enters upgrade mode.
                AppData.SetWeaponBought(weapons[currentWeaponId].type);
                AppData.SetWeaponEquipped(weapons[currentWeaponId].type);
                ShowWeapon(currentWeaponId);
                weaponShopViewController.HideBuyPopup();
                
                // Purchases made before the tutorial is completed don't count towards the purchase
                // achievement.
                if(AppData.IsTutorialCompleted())
                {
                    AppData.AddWeaponsPurchasesCount();
                    Game.EventManager.SendAchievementProgress(AchievementTargetParam.RiflePurchasesCount, AppData.GetWeaponsPurchasesCount());
                }
                
                // Reports the bought weapon type to analytics under the Purchasing event.
                Metrica.ReportEvent("Purchasing", new Dictionary<string, object>()
                {
                    {
                        "Weapon" , weapons[currentWeaponId].type
                    }
                });
            }
            else if (!goldEnough)
            {
                // Gold is checked first, so when both balances are short only the gold message is
                // shown.
                weaponShopViewController.ShowNotEnoughGold();
            }
            else
            {
                weaponShopViewController.ShowNotEnoughMoney();
            }
        }
        
        void MakeUpgrade()
        {
            // These costs come from the view controller for the current entry, whereas MakeBuy
            // reads fixed prices from the item itself.
            var costMoney = weaponShopViewController.GetCurrentUpgradeCostMoney(weapons[currentWeaponId]);
            var costGold = weaponShopViewController.GetCurrentUpgradeCostGold(weapons[currentWeaponId]);
            
            var goldEnough = false;
            var moneyEnough = false;
            
            if (AppData.GetGoldCount() >= costGold)
                goldEnough = true;

            if (AppData.GetMoneyCount() >= costMoney)
                moneyEnough = true;
            
            if (goldEnough && moneyEnough)
            {
                EventManager.SendSpendMoneyCurrency(costMoney);
                EventManager.SendSpendGoldCurrency(costGold);
                AppData.AddWeaponUpgradeLevel(weapons[currentWeaponId].type, 
                    weaponShopViewController.upgradeType);
                ShowWeapon(currentWeaponId);
                weaponShopViewController.HideBuyPopup();
                
                Debug.Log($"upgraded {weapons[currentWeaponId].type} {weaponShopViewController.upgradeType}");

                Metrica.ReportEvent("Purchasing", new Dictionary<string, object>()
                {
                    {
                        "Upgrade", new Dictionary<string, object>()
                        {
                            { weapons[currentWeaponId].type.ToString(), weaponShopViewController.upgradeType.ToString()}
                        }
                    }
                });
            }
            else if (!goldEnough)
            {
                weaponShopViewController.ShowNotEnoughGold();
            }
            else
            {
                weaponShopViewController.ShowNotEnoughMoney();
            }
        }

        void EquipWeapon(WeaponType type)
        {
            // Switches back to Shop mode before refreshing, so the panel shows the shop state for
            // the newly equipped weapon.
            weaponShopViewController.SetShopMode(ShopMode.Shop);
            AppData.SetWeaponEquipped(type);
            weaponShopViewController.UpdateWeaponData(weapons[currentWeaponId]);
        }
        
        void UpgradeWeapon()
        {
            weaponShopViewController.ShowBuyPopup();
        }

        void SetUpgradeMode()
        {
            // The mode is set first because Buy and BuyOk later read shopMode to route presses to
            // the popup and to MakeUpgrade.
            weaponShopViewController.SetShopMode(ShopMode.Upgrade);
            weaponShopViewController.SetCameraState(MenuWeaponCameraState.BulletUpgrade);
            weaponShopViewController.UpdateWeaponData(weapons[currentWeaponId]);
            weaponShopViewController.UpdatePopupData(weapons[currentWeaponId]);
            EventManager.SendMenuUpgradeBulletsButtonClick();
        }

        public override void Show()
        {
            base.Show();
            
            // Shows the weapon that was selected before, since currentWeaponId is kept across
            // Hide.
            ShowWeapon(currentWeaponId);
        }

        public override void Hide()
        {
            base.Hide();
            weaponModelsViewController.HideAllWeapons();
        }

        public void PreviousWeapon()
        {
            // Steps back and wraps from 0 to Count - 1; switching weapons always resets the shop
            // to Shop mode.
            currentWeaponId--;
            if (currentWeaponId < 0)
                currentWeaponId = (weapons.Count - 1);
            
            weaponShopViewController.SetShopMode(ShopMode.Shop);
            ShowWeapon(currentWeaponId);
        }

        public void NextWeapon()
        {
            currentWeaponId++;
            if (currentWeaponId > (weapons.Count - 1))
                currentWeaponId = 0;
            
            weaponShopViewController.SetShopMode(ShopMode.Shop);
            ShowWeapon(currentWeaponId);
        }

        public void Buy()
        {
            // One button is routed by ownership and mode: an unowned weapon opens the buy popup,
            // an owned but unequipped one is equipped, an equipped one in Shop mode enters upgrade
            // mode, and an equipped one in Upgrade mode opens the popup for the upgrade.
            if (AppData.IsWeaponBought(weapons[currentWeaponId].type))
            {
                if (AppData.IsWeaponEquipped(weapons[currentWeaponId].type))
                {
                    if (weaponShopViewController.shopMode == ShopMode.Shop)
                    {
                        SetUpgradeMode();
                    }
                    else
                    {
                        UpgradeWeapon();
                    }
                }
                else
                {
                    EquipWeapon(weapons[currentWeaponId].type);
                }
            }
            else
            {
                weaponShopViewController.ShowBuyPopup();
            }
        }
        
        public void BuyOk()
        {
            // The popup is shared, so the mode decides whether confirming buys the weapon or an
            // upgrade; any other mode value does nothing.
            switch (weaponShopViewController.shopMode)
            {
                case ShopMode.Shop:
                    MakeBuy();
                    break;
                case ShopMode.Upgrade:
                    MakeUpgrade();
                    break;
            }
        }

        public void BuyCancel()
        {
            weaponShopViewController.HideBuyPopup();
        }
    }
}
