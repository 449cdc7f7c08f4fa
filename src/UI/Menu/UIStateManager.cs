/*
 * Runs the main menu as a one-screen-at-a-time state machine built from panels assigned in the
 * Inspector. OnEnable subscribes one handler to each EventManager menu event, and OnDisable
 * removes the same set. Most handlers call SetState, forward the click to a shop or settings
 * component, and send a Metrica event. SetState hides every panel through ResetStates, shows the
 * panels and camera for the new UIState, and records it in state. Update watches the popup
 * controller: it parks the menu in Clear while a popup is up and restores the stored screen when
 * it closes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UI.Gamemode;
using UI.Locationselect;
using UI.Settings;
using UI.Shop;
using UI.Shop.Boosters;
using UI.Shop.Gold;
using UI.Shop.Weapons;
using UnityEngine;

namespace UI.Menu
{
    public class UIStateManager : MonoBehaviour
    {
        /// <summary>
        /// Stored through AppData.SetCurrentMissionCard each time an unlocked Survival mode is
        /// selected, before the location screen opens.
        /// </summary>
        public MissionCard survivalCard;

        /// <summary>
        /// The screen now shown. SetState ignores any request equal to this value, so Start forces
        /// it to Clear to make its first SetState run.
        /// </summary>
        public UIState state;

        /// <summary>
        /// Shown only in the MainMenu state.
        /// </summary>
        public MainScreenViewController mainScreenViewController;

        /// <summary>
        /// Groups the shop components into one Inspector field. The upgrade handlers also drive the
        /// weapons shop manager inside it.
        /// </summary>
        public Shops shops;

        /// <summary>
        /// Selectors that the upgrade handlers move together. Both go to the same part, except on
        /// Back, which picks bullets in one and all blocks in the other.
        /// </summary>
        public Upgrades upgrades;

        public SettingsViewController settingsViewController;

        /// <summary>
        /// Used only by the three quality buttons. No state change goes through it.
        /// </summary>
        public GraphicsQualityManager graphicsQualityManager;

        public GameModeManager gameModeManager;

        public MapSelectManager mapSelectManager;

        /// <summary>
        /// Shown for LocationSelect, and also told the location by map selection and by location
        /// focus.
        /// </summary>
        public LocationSelectManager locationSelectManager;

        public CurrencyTopBarViewController currencyTopBarViewController;

        /// <summary>
        /// Polled each frame in Update. Its isShowingPopupNow flag alone decides when the menu
        /// hides for a popup.
        /// </summary>
        public PopupWindowsViewController popupWindowsViewController;

        public AchievementsDashboardViewController achievementsDashboardViewController;

        /// <summary>
        /// Shown only in the WeaponsShop state and hidden by every other state change.
        /// </summary>
        public UpgradeWeaponViewController upgradeWeaponViewController;

        /// <summary>
        /// Static, so all instances share it and it keeps its value after this component is
        /// destroyed. SetState writes it only for LocationSelect and MapSelect, and nothing here
        /// sets it back to MainMenu. Each later Start therefore opens on whichever of those two was
        /// shown last.
        /// </summary>
        static UIState _autoOpenState = UIState.MainMenu;

        /// <summary>
        /// The popup flag Update saw last. Comparing against it makes Update act once per change
        /// rather than every frame.
        /// </summary>
        bool _prevShowPopup = false;

        /// <summary>
        /// The screen to return to when a popup closes. Start also seeds it and opens on it.
        /// </summary>
        UIState _savedState;
        /// <summary>
        /// Where the shop's Back button returns. Only MainMenu and MapSelect write it, so moving
        /// between shop tabs never changes it. For example, going MapSelect, then WeaponsShop, then
        /// GoldShop, then Back lands on MapSelect.
        /// </summary>
        UIState _shopSavedState;

        /// <summary>
        /// Runs as a coroutine. It sets up the opening screen, waits one frame, and only then may
        /// send tutorial step 9.
        /// </summary>
        IEnumerator Start()
        {
            // Both start as the auto-open screen. If the menu reopens on LocationSelect, shop Back
            // goes there until MainMenu or MapSelect is shown.
            _savedState = _autoOpenState;
            _shopSavedState = _autoOpenState;

            AppData.PlayMenuMusic();

            if (AppData.IsFirstPlayerLevelAward())
            {
                // The award flag is marked before the new-level window event is sent.
                AppData.SetFirstPlayerLevelAward();
                EventManager.SendShowNewLevelWindow();
            }

            // Shows the screen the menu opened on. Each panel is hidden first by ResetStates, so
            // the Inspector's starting layout has no effect, whatever state the Inspector holds.
            state = UIState.Clear;
            SetState(_savedState);

            yield return null;

            // Step 9 is reported only while the start scenario is active.
            if (AppData.IsOnStartScenario())
            {
                Metrica.ReportEvent("Tutorial", new Dictionary<string, object>
                {
                    {"StepId", 9}
                });    
            }
        }

        /// <summary>
        /// Every subscription here has a matching removal in OnDisable. A handler added to only one
        /// list stays on the static event after disable, or fires twice after re-enabling.
        /// </summary>
        void OnEnable()
        {
            EventManager.menuShopButClick += OnMenuShopButClick;
            EventManager.menuSettingsButClick += OnMenuSettingsButClick;
            EventManager.menuRatingButClick += OnMenuRatingButClick;
            EventManager.menuPlayButClick += OnMenuPlayButClick;
            EventManager.menuShopBackButClick += OnShopBackButClick;
            EventManager.menuShopWeaponsButClick += OnShopWeaponsButClick;
            EventManager.menuShopGoldButClick += OnShopGoldButClick;
            EventManager.menuShopBoostersButClick += OnShopBoostersButClick;
            EventManager.menuUpgradeBackButClick += OnUpgradeBackButClick;
            EventManager.menuUpgradeBulletsButClick += OnUpgradeBulletsButClick;
            EventManager.menuUpgradeForeendButClick += OnUpgradeForeendButClick;
            EventManager.menuUpgradeClipButClick += OnUpgradeClipButClick;
            EventManager.menuUpgradeScopeButClick += OnUpgradeScopeButClick;
            EventManager.shopWeaponsPrevButClick += OnPreviousWeaponClick;
            EventManager.shopWeaponsNextButClick += OnNextWeaponClick;
            EventManager.shopWeaponsBuyEquipButClick += OnWeaponBuyEquipClick;
            EventManager.shopWeaponsBuyOkButClick += OnWeaponBuyOkClick;
            EventManager.shopWeaponsBuyCancelButClick += OnWeaponBuyCancelClick;
            EventManager.shopBoosterButClick += OnBoosterBuyClick;
            EventManager.shopBoostersBuyOkButClick += OnBoosterBuyOkClick;
            EventManager.shopBoostersBuyCancelButClick += OnBoosterBuyCancelClick;
            EventManager.menuSettingsBackButClick += OnSettingsBackButClick;
            EventManager.menuSettingsQualityLowButClick += OnSettingsQualityLowButClick;
            EventManager.menuSettingsQualityMidButClick += OnSettingsQualityMidButClick;
            EventManager.menuSettingsQualityHighButClick += OnSettingsQualityHighButClick;
            EventManager.menuSettingsSoundButClick += OnSettingsSoundButClick;
            EventManager.menuSettingsMusicButClick += OnSettingsMusicButClick;
            EventManager.menuGamemodeSelect += OnGamemodeSelect;
            EventManager.menuGamemodeBackButClick += OnGamemodeBackButClick;
            EventManager.menuGamemodeNextButClick += OnGamemodeNextButClick;
            // Focus and click on a location are separate events. Focus updates the Next button,
            // while a click may start the level.
            EventManager.menuLocationselectSelect += OnLocationFocused;
            EventManager.menuLocationselectLocationButtonClick += OnLocationButtonClick;
            EventManager.menuLocationselectNextButClick += OnLocationNextButClick;
            EventManager.menuLocationselectBackButClick += OnLocationBackButClick;
            EventManager.menuMapselectSelect += OnMapSelect;
            // The mission card's start button reuses the map Next handler, which loads the scene.
            EventManager.menuMapMissionCardStartButClick += OnMapNextButClick;
            EventManager.menuMapselectBackButClick += OnMapBackButClick;
            EventManager.menuAchievementDashboardButClick += OnAchievementsDashboardButClick;
            EventManager.menuAchievementDashboardBackButClick += OnAchievementsDashboardBackButClick;
        }

        /// <summary>
        /// Removes exactly the handlers OnEnable added.
        /// </summary>
        void OnDisable()
        {
            EventManager.menuShopButClick -= OnMenuShopButClick;
            EventManager.menuSettingsButClick -= OnMenuSettingsButClick;
            EventManager.menuRatingButClick -= OnMenuRatingButClick;
            EventManager.menuPlayButClick -= OnMenuPlayButClick;
            EventManager.menuShopBackButClick -= OnShopBackButClick;
            EventManager.menuShopWeaponsButClick -= OnShopWeaponsButClick;
            EventManager.menuShopGoldButClick -= OnShopGoldButClick;
            EventManager.menuShopBoostersButClick -= OnShopBoostersButClick;
            EventManager.menuUpgradeBackButClick -= OnUpgradeBackButClick;
            EventManager.menuUpgradeBulletsButClick -= OnUpgradeBulletsButClick;
            EventManager.menuUpgradeForeendButClick -= OnUpgradeForeendButClick;
            EventManager.menuUpgradeClipButClick -= OnUpgradeClipButClick;
            EventManager.menuUpgradeScopeButClick -= OnUpgradeScopeButClick;
            EventManager.shopWeaponsPrevButClick -= OnPreviousWeaponClick;
            EventManager.shopWeaponsNextButClick -= OnNextWeaponClick;
            EventManager.shopWeaponsBuyEquipButClick -= OnWeaponBuyEquipClick;
            EventManager.shopWeaponsBuyOkButClick -= OnWeaponBuyOkClick;
            EventManager.shopWeaponsBuyCancelButClick -= OnWeaponBuyCancelClick;
            EventManager.shopBoosterButClick -= OnBoosterBuyClick;
            EventManager.shopBoostersBuyOkButClick -= OnBoosterBuyOkClick;
            EventManager.shopBoostersBuyCancelButClick -= OnBoosterBuyCancelClick;
            EventManager.menuSettingsBackButClick -= OnSettingsBackButClick;
            EventManager.menuSettingsQualityLowButClick -= OnSettingsQualityLowButClick;
            EventManager.menuSettingsQualityMidButClick -= OnSettingsQualityMidButClick;
            EventManager.menuSettingsQualityHighButClick -= OnSettingsQualityHighButClick;
            EventManager.menuSettingsSoundButClick -= OnSettingsSoundButClick;
            EventManager.menuSettingsMusicButClick -= OnSettingsMusicButClick;
            EventManager.menuGamemodeSelect -= OnGamemodeSelect;
            EventManager.menuGamemodeBackButClick -= OnGamemodeBackButClick;
            EventManager.menuGamemodeNextButClick -= OnGamemodeNextButClick;
            EventManager.menuLocationselectSelect -= OnLocationFocused;
            EventManager.menuLocationselectLocationButtonClick -= OnLocationButtonClick;
            EventManager.menuLocationselectNextButClick -= OnLocationNextButClick;
            EventManager.menuLocationselectBackButClick -= OnLocationBackButClick;
            EventManager.menuMapselectSelect -= OnMapSelect;
            EventManager.menuMapMissionCardStartButClick -= OnMapNextButClick;
            EventManager.menuMapselectBackButClick -= OnMapBackButClick;
            EventManager.menuAchievementDashboardButClick -= OnAchievementsDashboardButClick;
            EventManager.menuAchievementDashboardBackButClick -= OnAchievementsDashboardBackButClick;
        }

        /// <summary>
        /// Unlike the shop's weapons tab handler, this leaves shopSelector as it is.
        /// </summary>
        void OnMenuShopButClick()
        {
            SetState(UIState.WeaponsShop);
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"Shop"}
            });
        }

        void OnMenuSettingsButClick()
        {
            SetState(UIState.Settings);
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"Settings"}
            });
        }

        /// <summary>
        /// Reports under the same ButtonName as the dashboard button but does not change the
        /// screen.
        /// </summary>
        void OnMenuRatingButClick()
        {
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"Achievements"}
            });
        }


        /// <summary>
        /// Tutorial step 10 is sent only during the start scenario, after the mode screen is shown.
        /// </summary>
        void OnMenuPlayButClick()
        {
            SetState(UIState.GameMode);
            if (AppData.IsOnStartScenario())
            {
                Metrica.ReportEvent("Tutorial", new Dictionary<string, object>
                {
                    {"StepId", 10}
                });    
            }
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"Play"}
            });
        }

        /// <summary>
        /// Returns to MainMenu or MapSelect, whichever _shopSavedState holds, or to the auto-open
        /// screen if neither has been shown. It then sets the tab selector back to weapons.
        /// </summary>
        void OnShopBackButClick()
        {
            SetState(_shopSavedState);
            shops.shopSelector.SelectWeapons();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"ShopBack"}
            });
        }

        void OnShopWeaponsButClick()
        {
            SetState(UIState.WeaponsShop);
            // Moves the tab selector to match the state just shown. The gold and boosters handlers
            // do the same for their tabs.
            shops.shopSelector.SelectWeapons();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"WeaponsShop"}
            });
        }

        void OnShopGoldButClick()
        {
            SetState(UIState.GoldShop);
            shops.shopSelector.SelectGold();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"GoldShop"}
            });
        }

        void OnShopBoostersButClick()
        {
            SetState(UIState.BoostersShop);
            shops.shopSelector.SelectBoosters();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"BoostersShop"}
            });
        }

        /// <summary>
        /// None of the upgrade handlers call SetState. They leave state unchanged, retarget the
        /// selectors and the weapon camera, and call Show on the weapons shop manager again. Back
        /// is the only one that restores ShopMode.Shop.
        /// </summary>
        void OnUpgradeBackButClick()
        {
            upgrades.upgradeSelector.SelectBullets();
            upgrades.upgradeBlockSelector.SelectAll();

            // ResetStates also sets Rotating, so leaving the shop through any SetState ends an
            // upgrade camera view as well.
            shops.weaponsShopManager.weaponShopViewController.SetCameraState(MenuWeaponCameraState.Rotating);
            shops.weaponsShopManager.weaponShopViewController.SetShopMode(ShopMode.Shop);

            shops.weaponsShopManager.Show();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"WeaponUpgradeBack"}
            });
        }

        /// <summary>
        /// Selects bullets in both selectors and points the camera at that part. The foreend, clip
        /// and scope handlers follow the same pattern.
        /// </summary>
        void OnUpgradeBulletsButClick()
        {
            upgrades.upgradeSelector.SelectBullets();
            upgrades.upgradeBlockSelector.SelectBullets();
            
            shops.weaponsShopManager.weaponShopViewController.SetCameraState(MenuWeaponCameraState.BulletUpgrade);

            shops.weaponsShopManager.Show();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"UpgradeBullets"}
            });
        }

        void OnUpgradeForeendButClick()
        {
            upgrades.upgradeSelector.SelectForeend();
            upgrades.upgradeBlockSelector.SelectForeend();

            shops.weaponsShopManager.weaponShopViewController.SetCameraState(MenuWeaponCameraState.ForeendUpgrade);

            shops.weaponsShopManager.Show();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"UpgradeForeend"}
            });
        }

        void OnUpgradeClipButClick()
        {
            upgrades.upgradeSelector.SelectClip();
            upgrades.upgradeBlockSelector.SelectClip();
            shops.weaponsShopManager.weaponShopViewController.SetCameraState(MenuWeaponCameraState.ClipUpgrade);

            shops.weaponsShopManager.Show();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"UpgradeClip"}
            });
        }

        void OnUpgradeScopeButClick()
        {
            upgrades.upgradeSelector.SelectScope();
            upgrades.upgradeBlockSelector.SelectScope();
            shops.weaponsShopManager.weaponShopViewController.SetCameraState(MenuWeaponCameraState.ScopeUpgrade);

            shops.weaponsShopManager.Show();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"UpgradeScope"}
            });
        }

        /// <summary>
        /// The weapon handlers only forward to the weapons shop manager. This class keeps no weapon
        /// index or purchase state of its own.
        /// </summary>
        void OnPreviousWeaponClick()
        {
            shops.weaponsShopManager.PreviousWeapon();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"PreviousWeapon"}
            });
        }

        void OnNextWeaponClick()
        {
            shops.weaponsShopManager.NextWeapon();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"NextWeapon"}
            });
        }

        void OnWeaponBuyEquipClick()
        {
            shops.weaponsShopManager.Buy();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"WeaponBuy"}
            });
        }

        void OnWeaponBuyOkClick()
        {
            shops.weaponsShopManager.BuyOk();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"WeaponBuyOk"}
            });
        }

        void OnWeaponBuyCancelClick()
        {
            shops.weaponsShopManager.BuyCancel();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"WeaponBuyCancel"}
            });
        }

        /// <summary>
        /// Only Buy receives the booster type. BuyOk and BuyCancel take none, so the pending
        /// booster is left to boostersShopViewController.
        /// </summary>
        void OnBoosterBuyClick(BoosterType type)
        {
            shops.boostersShopViewController.Buy(type);
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"BoosterBuy"}
            });
        }

        void OnBoosterBuyOkClick()
        {
            shops.boostersShopViewController.BuyOk();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"BoosterBuyOk"}
            });
        }

        void OnBoosterBuyCancelClick()
        {
            shops.boostersShopViewController.BuyCancel();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"BoosterBuyCancel"}
            });
        }

        void OnSettingsBackButClick()
        {
            SetState(UIState.MainMenu);
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"SettingsBack"}
            });
        }

        /// <summary>
        /// The three quality buttons only forward to graphicsQualityManager. Unlike the other
        /// settings buttons, they send no Metrica event.
        /// </summary>
        void OnSettingsQualityLowButClick()
        {
            graphicsQualityManager.SetLowQuality();
        }

        void OnSettingsQualityMidButClick()
        {
            graphicsQualityManager.SetMediumQuality();
        }

        void OnSettingsQualityHighButClick()
        {
            graphicsQualityManager.SetHighQuality();
        }

        /// <summary>
        /// The sound and music toggles go through the MediaController singleton instance.
        /// </summary>
        void OnSettingsSoundButClick()
        {
            MediaController.instance.OnSoundButtonClick();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"SettingsSound"}
            });
        }

        void OnSettingsMusicButClick()
        {
            MediaController.instance.OnMusicButtonClick();
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"SettingsMusic"}
            });
        }

        void OnGamemodeBackButClick()
        {
            SetState(UIState.MainMenu);
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"GamemodeBack"}
            });
        }

        /// <summary>
        /// Goes on with the chosen mode, as selecting it does, when that mode is unlocked.
        /// </summary>
        void OnGamemodeNextButClick()
        {
            if (gameModeManager.CanGoNextScreen())
            {
                // Casting currentGameMode back to an int sends it through OnGamemodeSelect, so the
                // defined-value and unlock checks run again.
                OnGamemodeSelect((int)gameModeManager.currentGameMode);
            }
        }

        /// <summary>
        /// gamemodeId arrives from the event as a plain int. Values outside GameModeType are
        /// ignored entirely, and a defined but locked mode only becomes currentGameMode. An
        /// unlocked mode is applied to gameModeManager and, for Missions or Survival, moves on to
        /// the next screen.
        /// </summary>
        void OnGamemodeSelect(int gamemodeId)
        {
            if (System.Enum.IsDefined(typeof(GameModeType), gamemodeId))
            {
                GameModeType gamemode = (GameModeType)gamemodeId;
                // The mode on screen, locked or not, is the one Next checks.
                gameModeManager.currentGameMode = gamemode;

                if (AppData.IsGameModeUnlocked(gamemode))
                {
                    gameModeManager.SetGameMode(gamemode);

                    switch (gamemode)
                    {
                        // Missions opens MapSelect first and stores the mode in AppData
                        // afterwards. Survival stores the mode and survivalCard before opening
                        // LocationSelect.
                        case GameModeType.Missions:
                            OnGamemodeMissionsButClick();
                            AppData.SetGameMode(GameModeType.Missions);
                            break;
                        case GameModeType.Survival:
                            AppData.SetGameMode(GameModeType.Survival);
                            AppData.SetCurrentMissionCard(survivalCard);
                            OnGamemodeSurvivalButClick();
                            break;
                        // Story is applied to gameModeManager but changes no screen and writes
                        // nothing to AppData.
                        case GameModeType.Story:
                            break;
                    }
                }
            }
        }

        void OnGamemodeMissionsButClick()
        {
            SetState(UIState.MapSelect);
            if (AppData.IsOnStartScenario())
            {
                // Tutorial step 11 is sent only during the start scenario.
                Metrica.ReportEvent("Tutorial", new Dictionary<string, object>
                {
                    {"StepId", 11}
                });    
            }
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"GamemodeMissions"}
            });
        }

        void OnGamemodeSurvivalButClick()
        {
            SetState(UIState.LocationSelect);
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"GamemodeSurvival"}
            });
        }

        void OnMapBackButClick()
        {
            SetState(UIState.GameMode);
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"MissionsBack"}
            });
        }

        /// <summary>
        /// Map selection forwards the id to locationSelectManager with no unlock check, unlike
        /// focus on the location screen.
        /// </summary>
        void OnMapSelect(int locationId)
        {
            if (System.Enum.IsDefined(typeof(LocationType), locationId))
            {
                locationSelectManager.SetLocation((LocationType)locationId);
            }
        }

        /// <summary>
        /// Loads the scene for AppData's current location. A value outside the five listed loads
        /// nothing, yet both reports below are still sent.
        /// </summary>
        void OnMapNextButClick()
        {
            switch (AppData.GetLocation())
            {
                case LocationType.Location1:
                    AppData.LoadSceneAsyncBullet(SceneType.Location1);
                    break;
                case LocationType.Location2:
                    AppData.LoadSceneAsyncBullet(SceneType.Location2);
                    break;
                case LocationType.Location3:
                    AppData.LoadSceneAsyncBullet(SceneType.Location3);
                    break;
                case LocationType.Location4:
                    AppData.LoadSceneAsyncBullet(SceneType.Location4);
                    break;
                case LocationType.Location5:
                    AppData.LoadSceneAsyncBullet(SceneType.Location5);
                    break;
            }
            
            if (AppData.IsOnStartScenario())
            {
                var stepId = 0;
                // The step depends on the number of missions done. 0 gives 12, 1 gives 15, 2 gives
                // 18, and any other count reports 0.
                switch (AppData.GetTotalMissionsCompleted())
                {
                    case 0:
                        stepId = 12;
                        break;
                    case 1:
                        stepId = 15;
                        break;
                    case 2:
                        stepId = 18;
                        break;
                }
                
                Metrica.ReportEvent("Tutorial", new Dictionary<string, object>
                {
                    {"StepId", stepId}
                });    
            }
            
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"MissionsStart"}
            });
        }

        void OnLocationBackButClick()
        {
            SetState(UIState.GameMode);
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"SurvivalBack"}
            });
        }

        /// <summary>
        /// The Next button is shown only for a defined, unlocked location, which also becomes
        /// locationSelectManager's location. Undefined or locked ids hide it.
        /// </summary>
        void OnLocationFocused(int locationId)
        {
            if (System.Enum.IsDefined(typeof(LocationType), locationId))
            {
                LocationType location = (LocationType)locationId;

                if (AppData.IsLocationUnlocked(location))
                {
                    locationSelectManager.SetLocation(location);
                    locationSelectManager.ShowNextBut();
                }
                else
                {
                    locationSelectManager.HideNextBut();
                }
            }
            else
            {
                locationSelectManager.HideNextBut();
            }
        }

        /// <summary>
        /// A click starts the level only when the location is defined, unlocked and already equal
        /// to AppData.GetLocation(); otherwise it is only reported. The report uses the raw id, so
        /// an undefined id of 7 still sends SelectLocation7.
        /// </summary>
        void OnLocationButtonClick(int locationId)
        {
            if (System.Enum.IsDefined(typeof(LocationType), locationId))
            {
                LocationType location = (LocationType)locationId;

                if (AppData.IsLocationUnlocked(location))
                {
                    if (location == AppData.GetLocation())
                    {
                        OnLocationNextButClick();
                    }
                }
            }
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"SelectLocation{locationId}"}
            });
            Debug.Log("OnLocationButtonClick");
        }

        /// <summary>
        /// Reads AppData's location, writes the same value back, then loads that scene. A location
        /// outside the five cases does nothing, and this handler sends no Metrica event.
        /// </summary>
        void OnLocationNextButClick()
        {
            switch (AppData.GetLocation())
            {
                case LocationType.Location1:
                    AppData.SetLocation(LocationType.Location1);
                    AppData.LoadSceneAsyncBullet(SceneType.Location1);
                    break;
                case LocationType.Location2:
                    AppData.SetLocation(LocationType.Location2);
                    AppData.LoadSceneAsyncBullet(SceneType.Location2);
                    break;
                case LocationType.Location3:
                    AppData.SetLocation(LocationType.Location3);
                    AppData.LoadSceneAsyncBullet(SceneType.Location3);
                    break;
                case LocationType.Location4:
                    AppData.SetLocation(LocationType.Location4);
                    AppData.LoadSceneAsyncBullet(SceneType.Location4);
                    break;
                case LocationType.Location5:
                    AppData.SetLocation(LocationType.Location5);
                    AppData.LoadSceneAsyncBullet(SceneType.Location5);
                    break;
            }
        }

        void OnAchievementsDashboardBackButClick()
        {
            SetState(UIState.MainMenu);
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"AchievementsBack"}
            });
        }

        void OnAchievementsDashboardButClick()
        {
            SetState(UIState.AchievementsDashboard);
            Metrica.ReportEvent("MenuButtonClick", new Dictionary<string, object>
            {
                {"ButtonName", $"Achievements"}
            });
        }

        /// <summary>
        /// A request for the current state does nothing, so no panel is hidden and reshown and no
        /// camera event is resent. Otherwise ResetStates hides everything, the matching case shows
        /// only its own panels, and state is written last. For example, going from Settings to
        /// GameMode hides the settings panel and shows gameModeManager with the room camera.
        /// </summary>
        void SetState(UIState newState)
        {
            if (newState != state)
            {
                ResetStates();

                switch (newState)
                {
                    case UIState.MainMenu:
                        // MainMenu and MapSelect are the only states that change where the shop's
                        // Back button returns.
                        mainScreenViewController.Show();
                        currencyTopBarViewController.Show();
                        EventManager.SendMenuRoomCameraEnable();
                        _shopSavedState = newState;
                        break;

                    case UIState.WeaponsShop:
                        // The only state that uses the gun shop camera and the upgrade panel.
                        shops.shopMainViewController.Show();
                        shops.weaponsShopManager.Show();
                        EventManager.SendGunShopCameraEnable();
                        upgradeWeaponViewController.Show();
                        break;

                    case UIState.GoldShop:
                        shops.shopMainViewController.Show();
                        shops.goldShopViewController.Show();
                        EventManager.SendMenuRoomCameraEnable();
                        break;

                    case UIState.BoostersShop:
                        shops.shopMainViewController.Show();
                        shops.boostersShopViewController.Show();
                        EventManager.SendMenuRoomCameraEnable();
                        break;

                    case UIState.Settings:
                        settingsViewController.Show();
                        EventManager.SendMenuRoomCameraEnable();
                        break;

                    case UIState.GameMode:
                        gameModeManager.Show();
                        EventManager.SendMenuRoomCameraEnable();
                        break;

                    case UIState.LocationSelect:
                        // Recorded so that a later Start opens the menu here.
                        locationSelectManager.Show();
                        EventManager.SendMenuRoomCameraEnable();
                        _autoOpenState = newState;
                        break;


                    case UIState.MapSelect:
                        // The only state besides MainMenu that shows the currency bar. It sets
                        // both the auto-open screen and the shop Back target.
                        mapSelectManager.Show();
                        currencyTopBarViewController.Show();
                        EventManager.SendMenuMissionsMapCameraEnable();
                        _autoOpenState = newState;
                        _shopSavedState = newState;
                        break;

                    case UIState.AchievementsDashboard:
                        achievementsDashboardViewController.Show();
                        // The cards show the current progress on each opening.
                        EventManager.SendUpdateView();
                        EventManager.SendMenuRoomCameraEnable();
                        break;

                    case UIState.Clear:
                        // Shows no panel. Update switches to it while a popup is up, and Start
                        // assigns it directly before the first real state. A value with no case
                        // here also ends with every panel hidden, but it is still stored in state.
                        EventManager.SendMenuRoomCameraEnable();
                        break;
                }

                // Written after the panels are shown, so the check at the top of the next call
                // compares against the new screen.
                state = newState;
            }
        }

        void ResetStates()
        {
            // Every panel that any case in SetState shows is hidden here. A panel added to a state
            // needs a Hide call here, or it stays visible after leaving that state.
            mainScreenViewController.Hide();
            shops.shopMainViewController.Hide();
            shops.weaponsShopManager.Hide();
            shops.goldShopViewController.Hide();
            shops.boostersShopViewController.Hide();
            settingsViewController.Hide();
            gameModeManager.Hide();
            locationSelectManager.Hide();
            mapSelectManager.Hide();
            currencyTopBarViewController.Hide();
            achievementsDashboardViewController.Hide();
            upgradeWeaponViewController.Hide();
            shops.weaponsShopManager.weaponShopViewController.SetCameraState(MenuWeaponCameraState.Rotating);
        }

        private void Update()
        {
            // Acts only when the popup flag changes. Opening stores the current state and switches
            // to Clear; closing restores it. For example, on Settings a popup opens, _savedState
            // becomes Settings and all panels hide; on close, Settings is shown again. A state set
            // by a handler while the popup is open is replaced by _savedState on close.
            if (popupWindowsViewController.isShowingPopupNow != _prevShowPopup)
            {
                _prevShowPopup = popupWindowsViewController.isShowingPopupNow;

                if (popupWindowsViewController.isShowingPopupNow)
                {
                    _savedState = state;
                    SetState(UIState.Clear);
                }
                else
                {
                    SetState(_savedState);
                }
            }
        }

        /// <summary>
        /// A serializable holder, so the four shop references and the tab selector appear as one
        /// grouped field in the Inspector.
        /// </summary>
        [System.Serializable]
        public class Shops
        {
            public ShopMainViewController shopMainViewController;
            public WeaponsShopManager weaponsShopManager;
            public GoldShopViewController goldShopViewController;
            public BoostersShopViewController boostersShopViewController;

            public ShopSelector shopSelector;
        }

        /// <summary>
        /// A serializable holder for the two upgrade selectors, grouped the same way in the
        /// Inspector.
        /// </summary>
        [System.Serializable]
        public class Upgrades
        {
            public UpgradeSelector upgradeSelector;
            public UpgradeBlockSelector upgradeBlockSelector;
        }
    }
}
