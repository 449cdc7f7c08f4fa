/*
 * Drives the shops through taps on the opened menu and checks the save through AppData after each
 * step. Balances are traced from the menu's starting 20 gold and 500 money, so each expected total
 * is the start minus the prices shown in the popups. The last test separates the saved money,
 * which changes at once, from the money text, which counts towards it.
 */
using UI.Shop.Boosters;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Jobs 12-14 and 17: weapon shop and upgrades, boosters shop, gold shop, currency.
    /// </summary>
    public class ShopTests : MenuTest
    {
        [Fact]
        public void WeaponIsBoughtEquippedAndUpgraded()
        {
            // 3000 extra money gives 3500, enough for SVD; Gunsmith is marked as already shown to
            // the user before the menu opens.
            OpenMenu(saved: () =>
            {
                AppData.AddMoneyCount(3000);
                AppData.SetAchievementShowedToUser(AchievementType.Gunsmith);
            });
            Tap("ShopBut");
            Assert.True(Shows("WeaponName: MSR"));
            // MSR is the first weapon shown; Next moves to SVD, which is not owned, so the button
            // opens the buy popup.
            Tap("ShopWeaponsNextBut", "ShopWeaponsBuyEquipBut");
            Assert.True(Shows("WeaponName: SVD", "BuyPopup", "Description: SVD", "CostGold: 10", "CostMoney: 2000"));
            Tap("ShopWeaponsBuyOkBut");
            Assert.True(AppData.IsWeaponBought(WeaponType.SVD) && AppData.IsWeaponEquipped(WeaponType.SVD));
            // 20 - 10 = 10 gold and 3500 - 2000 = 1500 money, and the bought weapon is also
            // equipped.
            Assert.Equal((10, 1500), Currency());

            // Two taps on the owned SVD lead to the Bullets upgrade popup.
            Tap("ShopWeaponsBuyEquipBut", "ShopWeaponsBuyEquipBut");
            Assert.True(Shows("Description: SVD Bullets", "CostGold: 1", "CostMoney: 200"));
            Tap("ShopWeaponsBuyOkBut");
            Assert.Equal(1, AppData.GetWeaponUpgradeLevel(WeaponType.SVD, UI.Shop.Weapons.UpgradeType.Bullets));
            // The first Bullets level takes 1 gold and 200 money, and the next level's prices
            // double to 2 and 400.
            Assert.Equal((9, 1300), Currency());
            Assert.True(Shows("CurrentValue: 40", "CostGold: 2", "CostMoney: 400"));
            Tap("ForeendBut", "ShopWeaponsBuyEquipBut");
            Assert.True(Shows("Description: SVD Foreend"));
            // Cancelling the Foreend popup spends nothing.
            Tap("ShopWeaponsBuyCancelBut");
            Assert.Equal((9, 1300), Currency());

            Tap("ShopWeaponsPrevBut", "ShopWeaponsBuyEquipBut");
            // MSR is already owned, so the same button equips it without a popup.
            Assert.True(AppData.IsWeaponEquipped(WeaponType.MSR) && !Shows("BuyPopup"));
        }

        [Fact]
        public void BoosterIsBoughtForGold()
        {
            OpenMenu();
            Tap("ShopBut", "BoostersBut", "BoosterButRage");
            Assert.True(Shows("BoostersShop", "BuyPopup", "Description: Rage", "CostGold: 20"));
            Tap("BoosterBuyCancelBut");
            Assert.True(!Shows("BuyPopup") && AppData.GetBoosterCount(BoosterType.Rage) == 0);
            Tap("BoosterButRage", "BoosterBuyOkBut");
            // Rage costs all 20 starting gold, and the booster view's count text shows the new
            // count.
            Assert.Equal(0, AppData.GetGoldCount());
            Assert.Equal(1, AppData.GetBoosterCount(BoosterType.Rage));
            Assert.Equal("1", Find<BoosterViewController>("BoosterRage").countText.text);
        }

        [Fact]
        public void PaidPackAndRewardedVideoAddGold()
        {
            OpenMenu();
            Tap("TopBarGoldBut");
            Assert.True(Shows("GoldShop", "CountText: 600", "GetFree: Get free") && !Shows("TimerText"));
            // The next store purchase is set to succeed, so pack 3 adds its 600 gold to the 20.
            StoreStandIn.SucceedNextPurchase = true;
            Tap("MenuShopGoldPurchase3But");
            Assert.Equal(620, AppData.GetGoldCount());
            Tap("RewardBut");
            // The rewarded video adds 10 and starts a timer, and while it runs a second tap adds
            // nothing.
            Assert.Equal(630, AppData.GetGoldCount());
            Assert.True(Shows("TimerText") && !Shows("GetFree"));
            Tap("RewardBut");
            Assert.Equal(630, AppData.GetGoldCount());
        }

        [Fact]
        public void CurrencyIsCountedUpAndSpentAtOnce()
        {
            OpenMenu();
            UI.EventManager.SendAddMoneyCurrency(150);
            // The saved money is 500 + 150 at once, while a second later the text is still
            // counting up between 500 and 650.
            Assert.Equal(650, AppData.GetMoneyCount());
            Do("wait 1");
            Assert.InRange(int.Parse(Find<UnityEngine.UI.Text>("MoneyText").text), 501, 649);
            // An add and a spend during the count-up still end at the saved total.
            UI.EventManager.SendAddMoneyCurrency(50);
            UI.EventManager.SendSpendMoneyCurrency(100);
            // 650 + 50 - 100 = 600.
            Assert.True(WaitForScreen("MoneyText: 600"));
            UI.EventManager.SendSpendGoldCurrency(15);
            Do("wait 0.1");
            // Spent gold shows within 0.1 s: 20 - 15 = 5.
            Assert.True(Shows("GoldText: 5"));
            Assert.Equal((5, 600), Currency());
        }
    }
}
