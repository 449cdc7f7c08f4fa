/*
 * Writes a player's saved progress through AppData, starts the game at its first scene and waits
 * for the menu, then walks the menu with host taps, drags, pinches, slider and typing commands.
 * MenuTest holds the shared steps. OpenMenu writes the save before the game starts, Tap checks
 * that each tap found its object and waits out the fade, and Shows reads the host's screen
 * listing. MenuTests checks what each screen shows, which menu camera is on, what is saved and
 * what is paid, reading AppData, PlayerPrefs and components found by name.
 */
using System;
using System.Linq;
using Host;
using UI;
using UI.Menu;
using UI.Settings;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The menu as a player finds it after the tutorial (skipped through AppData): start values
    /// saved, the tutorial's achievement seen and, unless asked, the first level's award taken.
    /// </summary>
    public abstract class MenuTest : GameTest
    {
        /// <summary>
        /// Everything is saved before StartGame so the splash and the menu read it on load; saved
        /// runs after the level is stored, so experience it adds shows up as a new level.
        /// </summary>
        protected void OpenMenu(int xp = 0, Action saved = null, bool firstAward = true)
        {
            AppData.SetApplicationDefaultValues();
            AppData.SetTutorialCompleted();
            AppData.SetAchievementShowedToUser(AchievementType.WellTrained);
            if (firstAward)
                AppData.SetFirstPlayerLevelAward();
            AppData.AddPlayerExperience(xp);
            // Storing the level reached marks the xp passed in as already seen, so it brings no
            // level-up popup.
            AppData.SetSavedPlayerLevel(AppData.GetCurrentPlayerLevel(out _, out _));
            saved?.Invoke();
            StartGame();
            Assert.True(Opened("Menu", download: true));
            // One second lets the menu's panels finish appearing before anything is read.
            Do("wait 1");
        }

        /// <summary>
        /// Taps each object in turn, letting the panels fade.
        /// </summary>
        protected void Tap(params string[] names)
        {
            foreach (var name in names)
            {
                // A tap that finds its object prints nothing, so any output (such as "no tappable
                // object") fails here.
                Assert.Equal("", Do("tap " + name));
                Do("wait 1");
            }
        }

        /// <summary>
        /// Whether the screen has every line (a panel, "Name: text", or a tappable name).
        /// </summary>
        protected static bool Shows(params string[] lines)
        {
            var screen = Screen().Split('\n').Select(l => l.Trim()).ToList();
            // A line matches when it equals the request or continues it with a space or a colon:
            // "MissionCard" matches "MissionCard: ..." but not "MissionCardCloseBut".
            return lines.All(s => screen.Any(l => l == s || l.StartsWith(s + " ") || l.StartsWith(s + ":")));
        }

        /// <summary>
        /// Gold first, then money.
        /// </summary>
        protected static (int, int) Currency() => (AppData.GetGoldCount(), AppData.GetMoneyCount());
    }

    /// <summary>
    /// Jobs 6-11, 15, 16, 18, 19, 28: menu screens, stats, game mode, locations, map, settings,
    /// achievements, offers, player name, labels, menu cameras and effects.
    /// </summary>
    public class MenuTests : MenuTest
    {
        [Fact]
        public void EachButtonShowsOnlyItsScreenAndCameraAndAPopupHidesTheMenu()
        {
            // With the first level's award unpaid, its popup covers the menu from the start.
            OpenMenu(firstAward: false);
            Assert.True(WaitForScreen("NewLevelOkBut"));
            Assert.False(Shows("MainScreen"));
            // While the popup is up, the main screen's buttons are not tappable.
            Assert.Contains("no tappable object PlayBut", Do("tap PlayBut"));
            Tap("NewLevelOkBut");
            Assert.True(Shows("MainScreen", "CurrencyTopBar"));

            var room = Find<Camera>("MenuRoomCamera");
            var gun = Find<Camera>("GunShopCamera");
            var map = Find<Camera>("MissionsMapCamera");
            // Each row gives a button, the panel it opens, that panel's back button and the camera
            // that must be on while the panel shows.
            foreach (var (button, panel, back, cam) in new[]
            {
                ("ShopBut", "WeaponsShop", "ShopBackBut", gun),
                ("SettingsBut", "Settings", "SettingsBackBut", room),
                ("AchievementsDashboardBut", "AchievementsDashboard", "AchievementsDashboardBackBut", room),
                ("PlayBut", "GameMode", "GameModeBackBut", room),
            })
            {
                Tap(button);
                // The panel name is the failure message, so a failing row names itself.
                Assert.True(Shows(panel) && !Shows("MainScreen") && cam.enabled && !map.enabled, panel);
                Tap(back);
                Assert.True(Shows("MainScreen") && !Shows(panel) && room.enabled && !gun.enabled, panel);
            }
            // Missions opens the map under its own camera; its back button returns to GameMode,
            // not to the main screen.
            Tap("PlayBut", "GameModeSelectButMissions");
            Assert.True(Shows("MapSelect") && map.enabled && !room.enabled);
            Tap("MapBackBut");
            Assert.True(Shows("GameMode") && !Shows("MapSelect") && !Shows("MissionCard") && room.enabled && !map.enabled);
        }

        [Fact]
        public void StatsShowAndANewLevelPopupPaysItsAward()
        {
            OpenMenu(saved: () =>
            {
                AppData.AddPlayerExperience(200);
                AppData.AddTotalZombieKillsCount(12);
                AppData.AddTotalShotsCount(40);
                AppData.AddTotalShotsOnTargetCount(30);
                AppData.AddTotalMissionsCompleted();
            });
            Assert.True(WaitForScreen("NewLevelOkBut"));
            // The 200 XP saved after the stored level reach level 2, whose award is 10 gold and
            // 200 silver.
            Assert.True(Shows("NewLevelText: 2", "GoldText: 10", "SilverText: 200"));
            Tap("NewLevelOkBut");
            // That award lands on top of what the player held, giving 30 gold and 700 money.
            Assert.Equal((30, 700), Currency());
            // Accuracy is 30 hits of 40 shots, 75%.
            Assert.True(Shows("PlayerLevelText: 2", "PlayerLevelLine [fill 25%]", "ZombieKillsValue: 12",
                "ShotsValue: 40", "ShotsAccuracyValue: 75%", "MissionsCompletedValue: 1"));
        }

        [Fact]
        public void LockedGameModesShowTheirLevelAndStayShut()
        {
            OpenMenu();
            Tap("PlayBut", "GameModeSelectButStory");
            // Story needs level 50, so tapping it leaves GameMode open.
            Assert.True(Shows("GameMode", "GameModeLockText: Required level 50"));
            Tap("GameModeSelectButMissions");
            Assert.True(Shows("MapSelect") && !Shows("GameMode"));
            // Next opens the mode chosen last, Missions, so the map opens again.
            Tap("MapBackBut", "GameModeNextBut");
            Assert.True(Shows("MapSelect") && !Shows("GameMode"));
            Tap("MapBackBut");
            // Dragging the list 200 to the left moves the choice onto a locked mode, after which
            // Next keeps GameMode open.
            Assert.Equal("", Do("drag GameModeList -200 0"));
            Tap("GameModeNextBut");
            Assert.True(Shows("GameMode") && !Shows("MapSelect"));
        }

        [Fact]
        public void SurvivalLocationIsSavedAndLoadsThroughTheLoadingScreen()
        {
            // 350 XP opens some locations but not the one that needs level 4.
            OpenMenu(xp: 350);
            Tap("PlayBut", "GameModeSelectButSurvival");
            Assert.True(Shows("LocationSelect", "LocationLocktext: Required level 4"));
            Assert.Equal(MissionType.SurvivalMode, AppData.GetCurrentMissionCard().type);
            // The third location is locked, so Next hides; dragging 100 to the right lands on
            // Location2, which is open, and Next comes back.
            Tap("LocationSelectBut3");
            Assert.False(Shows("LocationSelectNextBut"));
            Assert.Equal("", Do("drag LocationList 100 0"));
            Assert.True(Shows("LocationSelectNextBut"));
            Tap("LocationSelectNextBut");
            Assert.Equal(LocationType.Location2, AppData.GetLocation());
            Assert.Equal(SceneType.Location2, AppData.GetSceneToLoad());
            // The loading screen is its own scene, named Loading.
            Assert.True(WaitForScreen("LoadingUI") && Scene == "Loading");
        }

        [Fact]
        public void MapFliesToTheMissionAndItsCardStartsIt()
        {
            // Missions 1 and 2 won (80 and 50 XP): mission 3 stands on a location open at level 1.
            OpenMenu(xp: 130, saved: () => { AppData.AddTotalMissionsCompleted(); AppData.AddTotalMissionsCompleted(); });
            Tap("PlayBut", "GameModeSelectButMissions");
            Assert.True(Shows("MissionCard", "Description: Kill 10 zombies as fast as you can", "CoinAwardValue: 5", "MoneyAwardValue: 300"));
            // Material names show which map parts are open: the first part is, the second is not.
            Assert.StartsWith("Unlocked", Find<Renderer>("Part1").sharedMaterial.name);
            Assert.StartsWith("Locked", Find<Renderer>("Part2").sharedMaterial.name);
            var rig = UnityEngine.Object.FindObjectOfType<MapCameraController>();
            var marker = UnityEngine.Object.FindObjectsOfType<MapMarker>().Single().transform;
            // The rig flies to the one marker and comes down below a height of 31 within 10
            // seconds of game time.
            Assert.True(WaitFor(() => Vector3.Distance(rig.root.position, marker.position) < 0.1f && rig.elevator.position.y < 31, 10));

            Tap("MissionCardCloseBut");
            Do("wait 2");
            // Closing the card sends the elevator back up above 200.
            Assert.True(!Shows("MissionCard") && rig.elevator.position.y > 200);
            // Pinching by 1.5 zooms back in below 35.
            Assert.Equal("", Do("pinch MapDrag 1.5"));
            Do("wait 3");
            Assert.True(rig.elevator.position.y < 35);
            // Two long drags to the left would carry the view past the map, but it stops within a
            // unit of the right corner and stays between the corners on z.
            Assert.Equal("", Do("drag MapDrag -900 0") + Do("drag MapDrag -900 0"));
            var p = rig.root.position;
            Assert.InRange(p.x, rig.corners.rightBottom.position.x - 1, rig.corners.rightBottom.position.x);
            Assert.InRange(p.z, rig.corners.rightBottom.position.z, rig.corners.leftTop.position.z);

            Tap("MapBackBut", "GameModeSelectButMissions", "MissionCardStartBut");
            // The card started is mission 3, which is played on Location1.
            Assert.Equal(SceneType.Location1, AppData.GetSceneToLoad());
            Assert.Equal(MissionType.XKillsInMinimumTime, AppData.GetCurrentMissionCard().type);
        }

        [Fact]
        public void SettingsAreSavedAppliedAndFollowed()
        {
            OpenMenu();
            Tap("SettingsBut");
            var music = MusicManager.instance.audioSources[0];
            Assert.True(music.isPlaying && music.volume > 0);
            // One tap each switches music and sound off, picks low quality and moves the controls
            // to the left hand.
            Tap("MusicBut", "SoundBut", "LowQualityBut", "ControlsSwitchBut");
            Do("slider SensitivitySlider 1.5");
            Assert.True(!AppData.IsMusicEnabled() && music.volume == 0);
            Assert.True(!AppData.IsSoundEnabled() && !SoundManager.instance.soundsEnabled);
            Assert.Equal(QualityLevel.Low, AppData.GetQualityLevel());
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            Assert.Equal(1.5f, AppData.GetSensitivity());
            Assert.False(AppData.IsRightHandControls());
            // An x scale of -1 mirrors the switch's image for left-hand controls.
            Assert.Equal(-1, Find<ControlsSwitch>("ControlsSwitchBut").image.localScale.x);
            // Each button's sprite name shows its new state.
            Assert.Equal(new[] { "MusicButOff", "SoundButOff", "LowQualityButOn", "MidQualityButOff" },
                new[] { "MusicBut", "SoundBut", "LowQualityBut", "MidQualityBut" }.Select(b => Find<Image>(b).sprite.name));

            var flag = UnityEngine.Object.FindObjectOfType<LanguageViewController>().flagImage;
            Assert.Equal("EN", flag.sprite.name);
            // The language after EN is RU.
            Tap("NextLangBut");
            Assert.Equal("RU", Words.currentLanguage);
            Assert.Equal("RU", flag.sprite.name);
            Assert.True(Shows("SettingsText: Настройки", "BackText: Назад", "MusicText: Музыка"));
            // This name sits on the main screen, hidden behind Settings, yet it is translated too.
            Assert.Equal("Убито зомби", Find<Text>("ZombieKillsName").text);
            Tap("PrevLangBut");
            Assert.Equal("EN", flag.sprite.name);
            Assert.True(Shows("SettingsText: Settings", "MusicText: Music"));
        }

        [Fact]
        public void DashboardListsEveryCardAndAReachedOnePaysItsReward()
        {
            OpenMenu(saved: () =>
            {
                AppData.AddGoldCount(10);
                AppData.AddBoosterPurchasesCount(BoosterType.Rage);
                AppData.AddBoosterPurchasesCount(BoosterType.Rage);
            });
            Tap("AchievementsDashboardBut");
            // Items without a card are left out; the ten that remain are the achievement cards.
            var items = UnityEngine.Object.FindObjectsOfType<AchieveItem>().Where(i => i.card != null).ToList();
            Assert.Equal(10, items.Count);
            // Two saved Rage purchases out of the three the card asks for give two thirds.
            Assert.Equal(2 / 3f, items.Single(i => i.card.type == AchievementType.Berserker).progress.fillAmount, 3);
            Assert.True(Shows("AchieveItemName: Berserker", "Description: Rages bought: 3"));

            // Buying a third Rage reaches Berserker, and its popup shows the 5 gold and 200 silver
            // it pays.
            Tap("AchievementsDashboardBackBut", "ShopBut", "BoostersBut", "BoosterButRage", "BoosterBuyOkBut");
            Assert.True(Shows("Achievement", "AchieveNameText: Berserker", "GoldCountText: 5", "SilverCountText: 200"));
            Tap("AchievementOkBut");
            // The card's 5 gold is part of this total.
            Assert.Equal((15, 700), Currency());
            Assert.True(Shows("BoostersShop") && !Shows("Achievement"));

            // A purchase that reaches nothing shows on the dashboard's next opening.
            var shopaholic = items.Single(i => i.card.type == AchievementType.Shopaholic).progress;
            // The item object is kept, so the value read after reopening the dashboard is the
            // updated one.
            float before = shopaholic.fillAmount;
            Tap("BoosterButZombieDetect", "BoosterBuyOkBut", "ShopBackBut", "AchievementsDashboardBut");
            // One more purchase adds a tenth to Shopaholic's progress.
            Assert.Equal(before + 0.1f, shopaholic.fillAmount, 3);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OfferPaysItsRewardOnlyAfterTheVideo(bool getFree)
        {
            // Marking the gift for the menu's scene load makes it pop up as the menu opens.
            OpenMenu(saved: () => Resources.Load<OfferCard>("Offers/MenuGift").UpdateSceneLoad(SceneType.Menu));
            Assert.True(WaitForScreen("OfferGetFreeBut"));
            Do("wait 1");
            Assert.False(Shows("MainScreen"));
            var offers = UnityEngine.Object.FindObjectOfType<OfferViewController>();
            var reward = offers.curReward;
            Assert.True(Shows("OfferCountText: x" + reward.GetCount()));
            if (getFree)
            {
                // Another offer waits behind this one; OK pays the one confirmed.
                offers.ShowOffer(Resources.Load<OfferCard>("Offers/MissionGift"));
                Tap("OfferGetFreeBut");
                Assert.True(Shows("Title: Your reward is ready!"));
                Tap("OfferOkBut", "OfferCloseBut");
            }
            else
                Tap("OfferCloseBut");
            // Gold is measured against the 20 gold held at the start, a booster reward by that
            // booster's count.
            int paid = reward.GetRewardType() == RewardType.Gold ? AppData.GetGoldCount() - 20
                : AppData.GetBoosterCount(((OfferCard.BoosterReward)reward).boosterCard.type);
            // Closing without the video pays nothing.
            Assert.Equal(getFree ? reward.GetCount() : 0, paid);
            // Either way the menu comes back with time running.
            Assert.True(Shows("MainScreen") && Time.timeScale == 1);
        }

        [Fact]
        public void NameWindowSavesTheTypedName()
        {
            OpenMenu();
            // The window opens through the event and pauses time while it shows.
            UI.EventManager.SendShowNameEnterWindow();
            Do("wait 1");
            Assert.True(Shows("EnterName") && Time.timeScale == 0);
            Do("type NameInput Sniper");
            Tap("EnterNameOkBut");
            // The name is saved in PlayerPrefs under player_name.
            Assert.Equal("Sniper", PlayerPrefs.GetString("player_name"));
            Assert.True(!Shows("EnterName") && Time.timeScale == 1);
        }

        [Fact]
        public void LabelsShowTheChosenLanguageWhenEnabled()
        {
            OpenMenu();
            Tap("SettingsBut", "NextLangBut", "SettingsBackBut");
            Assert.True(Shows("PlayText: Играть"));
            Tap("PlayBut", "GameModeSelectButMissions", "MissionCardStartBut");
            // The mission's header comes only after its scene has loaded, hence the wait.
            Assert.True(WaitForScreen("Header: Миссия"));
        }

        [Fact]
        public void DepthOfFieldIsOffOnTheMainScreenAndTheMenuEffectsMove()
        {
            OpenMenu();
            var room = Find<FxPro>("MenuRoomCamera");
            var scanner = room.GetComponent<ScannerCameraEffect>();
            var camAt = room.transform.position;
            var prop = Program.Find("Prop0").transform.position;
            float scan = scanner.m_Material.GetFloat("_ScanDistance");
            // On the main screen the depth-of-field focal length falls close to 0 within 3
            // seconds.
            Assert.True(WaitFor(() => room.DOFParams.FocalLengthMultiplier < 0.01f, 3));
            Tap("ShopBut");
            // In the shop it goes back to 1, checked to two decimals.
            Assert.Equal(1, room.DOFParams.FocalLengthMultiplier, 2);
            Tap("ShopBackBut");

            // Ten seconds of game time for the room camera, Prop0 and the scan distance to change.
            Engine.Run(10);
            Assert.NotEqual(camAt, room.transform.position);
            Assert.NotEqual(prop, Program.Find("Prop0").transform.position);
            Assert.NotEqual(scan, scanner.m_Material.GetFloat("_ScanDistance"));
        }
    }
}
