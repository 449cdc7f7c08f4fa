/*
 * Checks the save-data rules behind the menu, mostly straight through AppData, the UI and game
 * event senders and offer cards loaded from Resources, and partly through taps on a menu opened by
 * the base class. The expected totals start from the menu's 20 gold and 500 money, as the
 * assertions add up: AddGoldCount(-5) before opening leaves 15 gold, and spending 120 money leaves
 * 380. Level rows and achievement checks share the same xp scale, so 600 xp is level 4 in both.
 */
using System.Linq;
using Host;
using UI.Shop.Boosters;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules the menu jobs rest on: levels and unlocks, currency saving, refused purchases,
    /// the offer schedule, achievement targets and the store's answers.
    /// </summary>
    public class RulesTests : MenuTest
    {
        /// <summary>
        /// Each row gives the total xp, the expected level, the xp into that level, toNext and
        /// whether Location3 is open; for example, 349 xp gives level 2 with 199 xp into it.
        /// </summary>
        [Theory]
        [InlineData(349, 2, 199, 200, false)]
        [InlineData(600, 4, 0, 300, true)]
        [InlineData(3400, 10, 250, 250, true)]
        public void LevelAndUnlocksFollowTheTotalXp(int xp, int level, int inLevel, int toNext, bool location3)
        {
            AppData.AddPlayerExperience(xp);
            Assert.Equal((level, inLevel, toNext), (AppData.GetCurrentPlayerLevel(out int a, out int b), a, b));
            // Story mode stays locked in every row because it needs level 50 and the highest row
            // reaches only level 10.
            Assert.False(AppData.IsGameModeUnlocked(GameModeType.Story, out int need));
            Assert.Equal(50, need);
            // Location3 needs level 4, so it is locked at 349 xp (level 2) and open at 600 and
            // 3400 xp; need is reused as the out variable.
            Assert.Equal(location3, AppData.IsLocationUnlocked(LocationType.Location3, out need));
            Assert.Equal(4, need);
            // LocationType.None counts as open with no level requirement.
            Assert.True(AppData.IsLocationUnlocked(LocationType.None, out need) && need == 0);
        }

        [Fact]
        public void CurrencyChangesAreSavedOnceAndSurviveARestart()
        {
            OpenMenu();
            UI.EventManager.SendAddGoldCurrency(30);
            UI.EventManager.SendAddGoldCurrency(30);
            UI.EventManager.SendAddGoldCurrency(-5);
            UI.EventManager.SendSpendMoneyCurrency(120);
            // 80 gold is 20 + 30 + 30, so the -5 add leaves gold unchanged, and 380 money is 500 -
            // 120.
            Assert.Equal((80, 380), Currency());
            // A reset and a fresh start, with the menu downloaded again, show that the totals were
            // saved and not only held in memory.
            Engine.Reset();
            StartGame();
            Assert.True(Opened("Menu", download: true));
            Assert.True(WaitForScreen("GoldText: 80") && Shows("MoneyText: 380"));
        }

        [Fact]
        public void PurchasesWithTooLittleCurrencyAreRefused()
        {
            // Taking 5 gold before the menu opens leaves 15 gold and 500 money, which is enough
            // for none of the three items tried below.
            OpenMenu(saved: () => AppData.AddGoldCount(-5));
            Tap("ShopBut", "ShopWeaponsPrevBut", "ShopWeaponsBuyEquipBut", "ShopWeaponsBuyOkBut");
            // Stepping back from the first weapon reaches M200, whose gold price is above 15.
            Assert.True(Shows("Description: M200", "NotEnough: Not enough gold"));
            Tap("ShopWeaponsBuyCancelBut", "ShopWeaponsPrevBut", "ShopWeaponsBuyEquipBut", "ShopWeaponsBuyOkBut");
            // SVD costs 10 gold and 2000 money, so with 15 gold the refusal is about money, which
            // the text calls silver.
            Assert.True(Shows("Description: SVD", "NotEnough: Not enough silver"));
            Tap("BoostersBut", "BoosterButRage", "BoosterBuyOkBut");
            // The Rage booster costs 20 gold, 5 more than is left.
            Assert.True(Shows("Description: Rage", "NotEnough: Not enough gold"));
            // Refusals spend nothing: the balance and the owned items stay as they were.
            Assert.Equal((15, 500), Currency());
            Assert.False(AppData.IsWeaponBought(WeaponType.M200) || AppData.IsWeaponBought(WeaponType.SVD));
            Assert.Equal(0, AppData.GetBoosterCount(BoosterType.Rage));
        }

        [Theory]
        [InlineData(1, false)]
        [InlineData(2, true)]
        [InlineData(7, false)]
        [InlineData(8, true)]
        public void MenuOfferFollowsItsRoadmapThenEveryXLoads(int loads, bool shows)
        {
            // Each UpdateSceneLoad call on the loaded card counts one menu load.
            var card = Resources.Load<OfferCard>("Offers/MenuGift");
            for (int i = 0; i < loads; i++)
                card.UpdateSceneLoad(SceneType.Menu);
            // By the rows, the offer shows after the 2nd and 8th menu loads but not after the 1st
            // or 7th, and never for Location1.
            Assert.Equal(shows, card.CanShowOffer(SceneType.Menu));
            Assert.False(card.CanShowOffer(SceneType.Location1));
        }

        [Fact]
        public void OfferRewardNeverRepeatsItsLastPick()
        {
            var card = Resources.Load<OfferCard>("Offers/MenuGift");
            var picks = Enumerable.Range(0, 20).Select(i => card.GetRandomReward()).ToList();
            // Zip pairs each pick with the one before it, and NotSame compares references, so no
            // two neighbouring draws may return the same reward object.
            Assert.All(picks.Skip(1).Zip(picks), p => Assert.NotSame(p.First, p.Second));
        }

        [Fact]
        public void AchievementShowsOnceWhenItsTargetIsReached()
        {
            // With 600 xp the player is level 4, so reporting level 4 reaches no target.
            OpenMenu(xp: 600);
            Game.EventManager.SendAchievementProgress(AchievementTargetParam.PlayerLevel, 4);
            Do("wait 1");
            Assert.False(Shows("Achievement"));
            // 300 more xp makes 900 and level 5; the progress is then sent twice, yet only one
            // dialog may appear.
            AppData.AddPlayerExperience(300);
            Game.EventManager.SendAchievementProgress(AchievementTargetParam.PlayerLevel, 5);
            Game.EventManager.SendAchievementProgress(AchievementTargetParam.PlayerLevel, 5);
            Do("wait 1");
            Assert.True(Shows("AchieveNameText: Experienced"));
            Tap("AchievementOkBut");
            // The balance is read after the dialog closes, so the later report can be checked to
            // pay nothing more.
            var paid = Currency();
            Game.EventManager.SendAchievementProgress(AchievementTargetParam.PlayerLevel, 5);
            Do("wait 1");
            Assert.True(!Shows("Achievement") && Shows("MainScreen"));
            Assert.Equal(paid, Currency());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UnpaidOrOfflinePurchaseAddsNoGold(bool online)
        {
            OpenMenu();
            Tap("TopBarGoldBut");
            var wait = Program.Find("WaitAlert").transform;
            var offline = Program.Find("NoInternetAlert").transform;
            // Online, the tap shows WaitAlert at scale 1 and hides it within a second; offline,
            // WaitAlert never shows and NoInternetAlert stays at scale 1.
            Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            try
            {
                Engine.Tap(Program.Find("MenuShopGoldPurchase1But"));
                Assert.Equal(online ? 1 : 0, wait.localScale.x);
                Do("wait 1");
                Assert.Equal(0, wait.localScale.x);
                Assert.Equal(online ? 0 : 1, offline.localScale.x);
                // Either way gold stays at the starting 20, since no successful purchase is set up
                // here.
                Assert.Equal(20, AppData.GetGoldCount());
            }
            finally
            {
                // Reachability is a static setting, so it is restored even when an assertion
                // fails, which keeps later tests online.
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }
    }
}
