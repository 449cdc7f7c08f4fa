/*
 * Builds the menu scene from code and holds the small builders that the other scene methods also
 * call. Menu creates the cameras first, because the switcher, the canvas and the map screen take
 * them as arguments. It then adds the audio, the purchaser and the UIStateManager canvas, and
 * hands that canvas to one method per screen. Those methods combine a few generic helpers: View
 * makes a panel carrying a view, But makes an Image button with Text label children, Obj3 makes a
 * plain positioned object and Points makes a row of marker transforms. Order matters in two
 * places: MapSelect looks up the rig that MapRig made, and MainScreen must come after Popups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.CameraFeatures;
using UI;
using UI.GameScene;
using UI.Gamemode;
using UI.Locationselect;
using UI.Menu;
using UI.Settings;
using UI.Shop;
using UI.Shop.Boosters;
using UI.Shop.Gold;
using UI.Shop.Weapons;
using UI.Upgrade;
using UnityEngine;
using UnityEngine.UI;
using static Host.Inspector;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The menu: UIStateManager with every screen it switches, the shops, settings, game modes,
        /// locations, the missions map, currency, popups, offers, achievements, music and sound,
        /// and the menu cameras and effects.
        /// </summary>
        public static void Menu()
        {
            // Cameras: the room (with depth of field and the scan line), the gun shop and the map.
            var room = Camera("MenuRoomCamera", null);
            room.gameObject.AddComponent<FxPro>();
            room.gameObject.AddComponent<CameraDOFController>();
            // The scan line and its scanner effect both sit on the room camera's own object.
            var scan = room.gameObject.AddComponent<MenuCameraScanLine>();
            scan.camera = room;
            scan.scanner = room.gameObject.AddComponent<ScannerCameraEffect>();
            var gunCam = Camera("GunShopCamera", null, false);
            // MapRig builds the whole camera rig and returns only the camera at its end.
            var mapCam = MapRig();
            // The switcher holds all three menu cameras: the room, the gun shop and the map.
            var switcher = new GameObject("MenuCameraSwitcher").AddComponent<MenuCameraSwitcher>();
            switcher.menuRoomCamera = room;
            switcher.gunShopCamera = gunCam;
            switcher.missionsMapCamera = mapCam;

            var drift = new GameObject("MenuCameraController").AddComponent<MenuCameraController>();
            drift.camera3DObject = room.gameObject;
            // Both point lists live on the controller's object and are filled just below.
            drift.camPosList = drift.gameObject.AddComponent<CamPosPointsList>();
            drift.camLookList = drift.gameObject.AddComponent<CamLookPointsList>();
            // With count 4 and step 1, x runs -2, -1, 0, 1 and z alternates 0, 1, giving
            // (-2,1.6,-3), (-1,1.6,-2), (0,1.6,-3) and (1,1.6,-2).
            drift.camPosList.positionPointTransforms = Points("CamPos", drift.transform, 4, new Vector3(0, 1.6f, -3), 1f);
            drift.camLookList.positionLookTransforms = Points("CamLook", drift.transform, 4, new Vector3(0, 1, 2), 0.5f);
            // One unparented transform is assigned to both fields, so the target and the look
            // point start as the same object.
            drift._targetLookTransform = drift._lookAtMe = new GameObject("LookTarget").transform;
            // Three props at x -1, 0 and 1, two units in front of the origin.
            for (int i = 0; i < 3; i++)
                Obj3("Prop" + i, null, new Vector3(i - 1, 1, 2), typeof(MeshRenderer), typeof(MenuObjectRandomMoving));

            // Audio is shared with the location scene, so both scenes build the same sound and
            // music objects.
            Audio();
            new GameObject("Purchaser").AddComponent<Purchaser>();

            // The menu canvas is tied to the room camera, not to the shop or map camera.
            var canvas = Canvas(room, "MenuCanvas").transform;
            var ui = canvas.gameObject.AddComponent<UIStateManager>();
            // Resources.Load gives null when no MissionCard is at that path.
            ui.survivalCard = Resources.Load<MissionCard>("Missions/Survival");
            canvas.gameObject.AddComponent<PopupWindowsViewController>();

            var top = View<CurrencyTopBarViewController>(canvas, "CurrencyTopBar");
            Add<GoldViewController>(top.transform, "Gold");
            Add<MoneyViewController>(top.transform, "Money");
            // Named explicitly so it does not collide with the shop tab's GoldButClick button,
            // which takes its default name.
            But<GoldButClick>(top.transform, "TopBarGoldBut");

            // The gun shop is given only the gun camera's transform, which becomes the weapon
            // view's camera.
            Shops(canvas, gunCam.transform);
            SettingsScreen(canvas);
            GameModes(canvas);
            LocationSelect(canvas);
            // Must run after MapRig above, since it finds the rig's controller in the scene.
            MapSelect(canvas, mapCam);

            var dash = View<AchievementsDashboardViewController>(canvas, "AchievementsDashboard");
            Label<AchievementsText>(dash.transform);
            But<AchievementsDashboardBackButClick>(dash.transform, null, typeof(BackText));
            var board = dash.gameObject.AddComponent<AchievementsDashboard>();
            // A single template item under the dashboard; the board receives it as donor and a
            // separate Items object as root.
            var donor = Add<AchieveItem>(dash.transform);
            // The icon carries a grayscale effect component next to its Image.
            donor.icon = Obj("Icon", donor.transform, typeof(Image), typeof(_2dxFX_GrayScale)).GetComponent<Image>();
            board.donor = donor.gameObject;
            board.root = Obj("Items", dash.transform).transform;

            Popups(canvas);
            // After the popups: the stats panel's OnEnable may send the level-up window's event.
            MainScreen(canvas);
            // Runs last, once every screen exists.
            FillScene();
        }

        static void MainScreen(Transform canvas)
        {
            // Qualified with UI.Menu to pick that namespace's view among the imported namespaces.
            var main = View<UI.Menu.MainScreenViewController>(canvas, "MainScreen").transform;
            But<PlayButClick>(main, null, typeof(PlayText));
            But<ShopButClick>(main, null, typeof(ShopText));
            But<SettingsButClick>(main, null, typeof(SettingsText));
            But<AchievementsDashboardButClick>(main, null, typeof(AchievementsText));
            But<RatingButClick>(main, null, typeof(LeaderboardsText));
            // The stats panel and its level bar, name and level labels all sit under the main
            // screen.
            var stats = Add<PlayerStatsViewController>(main, "PlayerStats");
            stats.playerLevelLine = Bar(stats.transform, "PlayerLevelLine");
            Label<PlayerNameText>(stats.transform);
            Label<PlayerLevelText>(stats.transform);
        }

        static void Shops(Transform canvas, Transform gunCam)
        {
            var shop = View<ShopMainViewController>(canvas, "Shop").transform;
            Label<ShopText>(shop);
            But<ShopBackButClick>(shop, null, typeof(BackText));
            var selector = Add<ShopSelector>(shop, "ShopTabs");
            // Each tab keeps its button's transform cast to RectTransform.
            selector.weaponsButton = (RectTransform)But<WeaponsButClick>(shop).transform;
            selector.goldButton = (RectTransform)But<GoldButClick>(shop).transform;
            selector.boostersButton = (RectTransform)But<BoostersButClick>(shop).transform;

            // Weapons: the models, the shop panel with its buy popup, and the upgrade tabs.
            var weapons = View<WeaponShopViewController>(canvas, "WeaponsShop");
            // The manager and the view share one panel object and point at each other through
            // viewController.
            var manager = weapons.gameObject.AddComponent<WeaponsShopManager>();
            manager.viewController = weapons;
            manager.weaponModelsViewController = new GameObject("WeaponModels").AddComponent<WeaponModelsViewController>();
            // Walks every WeaponType. A type with no WeaponItem asset is skipped and does not get
            // a shop entry.
            foreach (var type in (WeaponType[])Enum.GetValues(typeof(WeaponType)))
            {
                var item = Resources.Load<WeaponItem>("Weapons/" + type);
                if (item == null)
                    continue;
                // A prefab already set on the asset is kept; only a missing one is loaded from
                // WeaponModels under the same type name.
                if (item.prefab == null)
                    item.prefab = Resources.Load<GameObject>("WeaponModels/" + type);
                manager.weapons.Add(item);
            }
            weapons.weaponCamera = gunCam;
            weapons.rotatingPivot = manager.weaponModelsViewController.transform;
            // Five points with step 0.3 and count/2 = 2 give x offsets -0.6, -0.3, 0, 0.3 and 0.6
            // and z offsets 0, 0.3, 0, 0.3, 0 around (0,0,-2).
            weapons.cameraPoints = Points("WeaponCameraPoint", weapons.rotatingPivot, 5, new Vector3(0, 0, -2), 0.3f).ToArray();
            foreach (var type in (UpgradeType[])Enum.GetValues(typeof(UpgradeType)))
            {
                // One part per UpgradeType, each with its own parameter view named after the type.
                var part = new WeaponShopViewController.UpgradePart { type = type };
                part.paramView = Add<WeaponParamViewController>(weapons.transform, type + "Param");
                // Five levels per part: values 20, 40, 60, 80, 100, money costs 0, 200, 400, 600,
                // 800 and gold costs 0 to 4, so level 0 is free.
                for (int level = 0; level < 5; level++)
                    part.levels.Add(new WeaponShopViewController.UpgradeLevel { value = 20 + 20 * level, costMoney = 200 * level, costGold = level });
                weapons.upgradeParts.Add(part);
            }
            var wt = weapons.transform;
            But<ShopWeaponsPrevButClick>(wt);
            But<ShopWeaponsNextButClick>(wt);
            // The buy, equip and upgrade labels all sit on one button.
            var buy = But<ShopWeaponsBuyEquipButClick>(wt).transform;
            weapons.buyLabel = Obj("BuyLabel", buy, typeof(Text));
            weapons.equipLabel = Obj("EquipLabel", buy, typeof(Text));
            weapons.upgradeLabel = Obj("UpgradeLabel", buy, typeof(Text));
            // The same Popup builder makes the boosters' buy popup, each with its own OK and
            // Cancel types.
            weapons.popup = Popup(wt, "BuyPopup", typeof(ShopWeaponsBuyOkButClick), typeof(ShopWeaponsBuyCancelButClick));

            var upgrade = View<UpgradeWeaponViewController>(canvas, "Upgrade").transform;
            var upSelector = Add<UpgradeSelector>(upgrade, "UpgradeTabs");
            upSelector.bulletsButton = (RectTransform)But<BulletsButClick>(upgrade).transform;
            upSelector.foreendButton = (RectTransform)But<ForeendButClick>(upgrade).transform;
            upSelector.clipButton = (RectTransform)But<ClipButClick>(upgrade).transform;
            upSelector.scopeButton = (RectTransform)But<ScopeButClick>(upgrade).transform;
            But<UpgradeBackButClick>(upgrade, null, typeof(BackText));
            var blocks = Add<UpgradeBlockSelector>(upgrade, "UpgradeBlocks");
            // Selected blocks are drawn at full scale and alpha, unselected ones at 0.8 scale and
            // 0.5 alpha.
            blocks.scale = new UpgradeBlockSelector.SelectItem { unselected = 0.8f, selected = 1f };
            blocks.alpha = new UpgradeBlockSelector.SelectItem { unselected = 0.5f, selected = 1f };

            // Gold: four packs, the rewarded video, restore, and the store's alerts.
            var gold = View<GoldShopViewController>(canvas, "GoldShop");
            var gt = gold.transform;
            for (int i = 0; i < 4; i++)
            {
                // Each pack's click class is looked up by name in the Game assembly; for i = 0
                // that is MenuShopGoldPurchase1ButClick. Type.GetType gives null if no such type
                // exists.
                var pack = Obj("MenuShopGoldPurchase" + (i + 1) + "But", gt, typeof(Image), typeof(PurchaseClick),
                    Type.GetType("UI.Shop.Gold.MenuShopGoldPurchase" + (i + 1) + "ButClick, Game"));
                // The buy id and the price label id are both the zero-based i, while the names
                // count from 1.
                pack.GetComponent<PurchaseClick>().buyId = i;
                Label<ShopTextLabel>(pack.transform, "Price").GetComponent<ShopTextLabel>().id = i;
            }
            // The rewarded video button carries a Button, an ads button and two labels on one
            // object.
            var reward = But<RewardButClick>(gt);
            gold.rewardedVideoButton = reward.gameObject.AddComponent<Button>();
            gold.unityAdsButton = reward.gameObject.AddComponent<Ads.UnityAdsButton>();
            Label<GoldShopRewardedCount>(reward.transform, "RewardedCount");
            // The GetFree label is also listed in the view's activeObjects.
            gold.activeObjects.Add(Label<GetFreeText>(reward.transform, "GetFree"));
            Add<RestorePurchasesClick>(gt, "RestorePurchasesBut");
            Add<PurchaseDisabler>(gt, "NoAdsOffer");
            // Both alerts hang off the root canvas, not the gold shop, and the Alert builder names
            // their close buttons.
            Alert<NoInternetAlert, NoInternetAlertClose>(canvas);
            Alert<WaitAlert, WaitAlertClose>(canvas);

            // Boosters: one card per booster with its buy button, and the buy popup.
            var boosters = View<BoostersShopViewController>(canvas, "BoostersShop");
            // A fresh list, filled in enum order below.
            boosters.boosterViews = new List<BoosterViewController>();
            // Enum.GetValues returns the values sorted by numeric value, so Skip(1) leaves out the
            // lowest BoosterType.
            foreach (var type in ((BoosterType[])Enum.GetValues(typeof(BoosterType))).Skip(1))
            {
                var view = Add<BoosterViewController>(boosters.transform, "Booster" + type);
                // Each card's settings asset is loaded by the booster's enum name.
                view.boosterSettings = Resources.Load<BoosterItem>("Boosters/" + type);
                But<BoosterButClick>(view.transform, "BoosterBut" + type).boosterType = type;
                boosters.boosterViews.Add(view);
            }
            boosters.popup = Popup(boosters.transform, "BuyPopup", typeof(BoosterBuyOkButClick), typeof(BoosterBuyCancelButClick));
        }

        static void SettingsScreen(Transform canvas)
        {
            // The quality, sensitivity and language managers all sit on the settings panel itself.
            var settings = View<SettingsViewController>(canvas, "Settings").transform;
            Label<SettingsText>(settings);
            But<SettingsBackButClick>(settings, null, typeof(BackText));
            settings.gameObject.AddComponent<GraphicsQualityManager>();
            Label<GraphicsQualityText>(settings);
            // Each quality, sound and music button gets its on and off icon pair through Icons.
            Icons<LowQualityButtonImage>(But<LowQualityButClick>(settings, null, typeof(LowText)));
            Icons<MidQualityButtonImage>(But<MidQualityButClick>(settings, null, typeof(MediumText)));
            Icons<HighQualityButtonImage>(But<HighQualityButClick>(settings, null, typeof(HighText)));
            Icons<SoundButtonImage>(But<SoundButClick>(settings));
            Icons<MusicButtonImage>(But<MusicButClick>(settings, null, typeof(MusicText)));
            var sensitivity = settings.gameObject.AddComponent<SensitivityManager>();
            sensitivity.slider = Add<Slider>(settings, "SensitivitySlider");
            // The sensitivity slider runs from 0.1 to 2.
            sensitivity.slider.minValue = 0.1f;
            sensitivity.slider.maxValue = 2f;
            // The listener passes the slider itself, not the changed value v.
            sensitivity.slider.onValueChanged.AddListener(v => sensitivity.OnSensitivityChanged(sensitivity.slider));
            Add<ControlsSwitch>(settings, "ControlsSwitchBut");
            Label<ControlsText>(settings);
            Label<LanguageText>(settings);
            var language = settings.gameObject.AddComponent<LanguageManager>();
            // The language manager holds the view, and the previous and next buttons sit beside
            // it.
            language.langViewController = Add<LanguageViewController>(settings, "Language");
            But<PrevLangButClick>(settings);
            But<NextLangButClick>(settings);
        }

        /// <summary>
        /// A settings button's image with its on and off icons.
        /// </summary>
        static void Icons<T>(Component button) where T : ButtonImage
        {
            // Works only if the button has an Image, which the buttons But builds do.
            var icons = button.gameObject.AddComponent<T>();
            icons.image = button.GetComponent<Image>();
            // The sprite paths come from the button's object name plus On or Off. Resources.Load
            // leaves a sprite null when no matching asset exists.
            icons.enabledSprite = Resources.Load<Sprite>("Icons/" + button.name + "On");
            icons.disabledSprite = Resources.Load<Sprite>("Icons/" + button.name + "Off");
        }

        static void GameModes(Transform canvas)
        {
            var modes = View<GameModeViewController>(canvas, "GameMode").transform;
            var manager = modes.gameObject.AddComponent<GameModeManager>();
            // Read back from the panel, which View created with this controller on it.
            manager.viewController = modes.GetComponent<GameModeViewController>();
            Label<SelectGameModeText>(modes);
            But<GameModeBackButClick>(modes, null, typeof(BackText));
            But<GameModeNextButClick>(modes, null, typeof(NextText));
            // Scroll returns the list's content transform, and the mode buttons are placed there.
            var content = Scroll<GameModeEventSender>(modes, "GameModeList");
            foreach (var mode in (GameModeType[])Enum.GetValues(typeof(GameModeType)))
            {
                // Missions and Survival get their own label types, and every other mode gets
                // StoryText.
                var label = mode == GameModeType.Missions ? typeof(MissionsText) : mode == GameModeType.Survival ? typeof(SurvivalText) : typeof(StoryText);
                var but = But<GameModeSelectButClick>(content, "GameModeSelectBut" + mode, label);
                but.gameMode = mode;
                var locked = but.gameObject.AddComponent<GameModeLockViewController>();
                locked.gameModeType = mode;
                // Each mode button has its own lock group, and the lock text points back to that
                // lock controller.
                locked.lockRoot = Group("Lock", but.transform);
                Label<GameModeLockText>(locked.lockRoot.transform).GetComponent<GameModeLockText>().gameModeLock = locked;
            }
        }

        static void LocationSelect(Transform canvas)
        {
            // Same layout as GameModes: a manager on the view, back and next buttons, and a
            // snapping list.
            var view = View<LocationSelectViewController>(canvas, "LocationSelect");
            var manager = view.gameObject.AddComponent<LocationSelectManager>();
            manager.viewController = view;
            var lt = view.transform;
            Label<SelectLocationText>(lt);
            But<LocationSelectBackButClick>(lt, null, typeof(BackText));
            // The next button is kept as a CanvasGroup, not as the click component.
            view.startButton = But<LocationSelectNextButClick>(lt, null, typeof(NextText)).gameObject.AddComponent<CanvasGroup>();
            var content = Scroll<LocationSelectEventSender>(lt, "LocationList");
            // Five locations, ids 1 to 5. Location i uses the label type UI.Location{i}Text from
            // the Game assembly.
            for (int i = 1; i <= 5; i++)
            {
                var but = But<LocationSelectButClick>(content, "LocationSelectBut" + i, Type.GetType("UI.Location" + i + "Text, Game"));
                but.locationId = i;
                // The content's parent is the object Scroll made, which carries the
                // ScrollRectSnap.
                but.scrollView = content.parent.GetComponent<ScrollRectSnap>();
                var locked = but.gameObject.AddComponent<LocationLockViewController>();
                // The lock type is the loop index cast to LocationType, the same cast the map
                // parts use.
                locked.locationType = (LocationType)i;
                locked.lockRoot = Group("Lock", but.transform);
                Label<LocationLocktext>(locked.lockRoot.transform).GetComponent<LocationLocktext>().locationLock = locked;
            }
        }

        static void MapSelect(Transform canvas, Camera mapCam)
        {
            var view = View<MapSelectViewController>(canvas, "MapSelect");
            var manager = view.gameObject.AddComponent<MapSelectManager>();
            manager.viewController = view;
            view.mapCamera = mapCam;
            But<MapBackButClick>(view.transform, null, typeof(BackText));
            // The drag area is an Image, so it has a graphic to receive pointer events, and its
            // map camera is the rig's camera.
            var drag = Obj("MapDrag", view.transform, typeof(Image), typeof(UIMapDrag)).GetComponent<UIMapDrag>();
            drag.cam = mapCam;
            var scroller = drag.gameObject.AddComponent<MapScroller3D>();
            // Passing true lets the search include inactive objects. It finds the controller
            // MapRig added, which exists because Menu calls MapRig before this method.
            scroller.mapCameraController = UnityEngine.Object.FindObjectOfType<MapCameraController>(true);
            drag.mapScrollersList = new List<MapScrollerBase> { scroller };

            var card = View<MissionCardViewController>(view.transform, "MissionCard").transform;
            Label<MissionInfoText>(card);
            But<MissionCardStartButClick>(card, null, typeof(StartText));
            But<MissionCardCloseButClick>(card);

            // The 3D map: one part per location with marker points, and one marker per mission card.
            var map = new GameObject("Map").AddComponent<MapMarkersController>();
            // The view and the markers controller are linked here; the part materials are two
            // plain Standard materials named Unlocked and Locked.
            view.mapMarkersController = map;
            map.enabledPartMaterial = new Material(Shader.Find("Standard")) { name = "Unlocked" };
            map.disabledPartMaterial = new Material(Shader.Find("Standard")) { name = "Locked" };
            // The ground that the drag's raycasts hit.
            Obj3("MapGround", map.transform, Vector3.zero, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(400, 1, 400);
            // ~0 sets every bit, so the scroller's raycasts test all layers.
            scroller.raycastMask = ~0;
            map.mapParts = new List<MapMarkersController.MapPart>();
            // Five parts at x -80, -40, 0, 40 and 80, one per LocationType 1 to 5.
            for (int i = 1; i <= 5; i++)
            {
                var part = Obj3("Part" + i, map.transform, new Vector3(40 * (i - 3), 0, 0), typeof(MeshRenderer));
                map.mapParts.Add(new MapMarkersController.MapPart
                {
                    type = (LocationType)i,
                    transform = part.transform,
                    points = Points("Point", part.transform, 2, Vector3.zero, 10f),
                });
            }
            map.missionsRoot = Obj3("Missions", map.transform, Vector3.zero).transform;
            // Every MissionCard under Missions, except the Tutorial and SurvivalMode types, gets a
            // marker named after its type, all at the origin of the missions root.
            foreach (var missionCard in Resources.LoadAll<MissionCard>("Missions")
                .Where(c => c.type != MissionType.Tutorial && c.type != MissionType.SurvivalMode))
                Obj3("MapMarker" + missionCard.type, map.missionsRoot, Vector3.zero, typeof(MapMarker)).GetComponent<MapMarker>().missionCard = missionCard;
        }

        /// <summary>
        /// The map camera on its rig: root (moved and turned), elevator (height), train (offset).
        /// </summary>
        static Camera MapRig()
        {
            // The rig's controller sits on its own object, separate from the transforms it moves.
            var rig = new GameObject("MapCameraController").AddComponent<MapCameraController>();
            rig.root = Obj3("MapRoot", null, Vector3.zero).transform;
            // The elevator starts 230 up and 60 back from the root, and the train and camera
            // inherit that offset.
            rig.elevator = Obj3("Elevator", rig.root, new Vector3(0, 230, -60)).transform;
            rig.cameraTrain = Obj3("CameraTrain", rig.elevator, Vector3.zero).transform;
            rig.camera3D = Camera("MissionsMapCamera", rig.cameraTrain, false);
            // The corners are unparented and 200 apart on each axis, inside the 400-unit ground
            // collider MapSelect adds.
            rig.corners = new MapCameraController.BorderCorners
            {
                leftTop = Obj3("LeftTop", null, new Vector3(-100, 0, 100)).transform,
                rightBottom = Obj3("RightBottom", null, new Vector3(100, 0, -100)).transform,
            };
            return rig.camera3D;
        }

        static void Popups(Transform canvas)
        {
            var level = View<NewLevelViewController>(canvas, "NewLevel");
            // Both the level-up and achievement popups keep their button's CanvasGroup.
            level.button = But<NewLevelOkButClick>(level.transform).gameObject.AddComponent<CanvasGroup>();
            Label<RewardText>(level.transform);

            var achievement = View<UI.Achievement.AchievementViewController>(canvas, "Achievement");
            achievement.okButClick = But<AchievementOkButClick>(achievement.transform);
            achievement.okButtonCG = achievement.okButClick.gameObject.AddComponent<CanvasGroup>();

            // The same offer popup builder is used by the location HUD.
            OfferPopup(canvas);

            var enterName = View<EnterNameViewController>(canvas, "EnterName");
            enterName.input = Obj("NameInput", enterName.transform, typeof(Image), typeof(InputField)).GetComponent<InputField>();
            // The input field's text is a Text child, created before the OK button.
            enterName.input.textComponent = Add<Text>(enterName.input.transform, "Text");
            But<EnterNameOkButClick>(enterName.transform);
        }

        /// <summary>
        /// Sounds, and the music players on their own root object since MusicManager keeps itself
        /// across scenes: menu music first, then game music.
        /// </summary>
        static void Audio()
        {
            // SoundManager and MediaController share one object.
            new GameObject("SoundManager", typeof(SoundManager), typeof(MediaController));
            var music = new GameObject("MusicManager").AddComponent<MusicManager>();
            // The order of the array is fixed: index 0 is the menu music and index 1 is the game
            // music, each a child of the MusicManager.
            music.audioSources = new[] { "MenuMusic", "GameMusic" }
                .Select(n => Obj3(n, music.transform, Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>()).ToArray();
            foreach (var source in music.audioSources)
                source.clip = new AudioClip { name = source.name };
        }

        /// <summary>
        /// A buy popup: its object holds the texts and the OK and Cancel buttons.
        /// </summary>
        static PopupUI Popup(Transform parent, string name, Type ok, Type cancel)
        {
            // The popup's object is a panel under the given parent, and both buttons are its
            // children.
            var popup = new PopupUI { obj = Panel(name, parent).gameObject };
            Obj(NameOf(ok), popup.obj.transform, typeof(Image), ok);
            Obj(NameOf(cancel), popup.obj.transform, typeof(Image), cancel);
            // Fill gets the popup and its root only after both buttons exist.
            Fill(popup, popup.obj.transform);
            return popup;
        }

        /// <summary>
        /// A store alert whose root is scaled to nothing while closed, with its close button.
        /// </summary>
        static void Alert<TAlert, TClose>(Transform canvas) where TAlert : Component where TClose : Component
        {
            // The alert is added with its default name, and the close button is its child.
            var alert = Add<TAlert>(canvas);
            // Only the first Close changes here: NoInternetAlertClose becomes
            // NoInternetAlertCloseBut and WaitAlertClose becomes WaitAlertCloseBut.
            But<TClose>(alert.transform, typeof(TClose).Name.Replace("Close", "CloseBut"));
        }

        /// <summary>
        /// A snapping horizontal list whose sender reports the focused element; returns the content
        /// to put the elements in.
        /// </summary>
        static Transform Scroll<TSender>(Transform parent, string name) where TSender : ScrollRectEventSender
        {
            // The list, its snap and the sender share one object, and Content is its child.
            var go = Obj(name, parent, typeof(ScrollRect), typeof(ScrollRectSnap), typeof(TSender));
            var content = Obj("Content", go.transform);
            go.GetComponent<ScrollRect>().content = (RectTransform)content.transform;
            // The sender is linked to the snap on the same object, and the callers read that snap
            // from content.parent.
            go.GetComponent<TSender>().scrollRectSnap = go.GetComponent<ScrollRectSnap>();
            return content.transform;
        }

        /// <summary>
        /// A panel (CanvasGroup) carrying the view T.
        /// </summary>
        static T View<T>(Transform parent, string name) where T : Component
        {
            // The view is added while the panel is created, so the panel and the view are one
            // object.
            return Panel(name, parent, typeof(T)).GetComponent<T>();
        }

        /// <summary>
        /// A tappable button: an Image with T, named after T unless named, and label children.
        /// </summary>
        static T But<T>(Transform parent, string name = null, params Type[] labels) where T : Component
        {
            // The default name is NameOf of T, so two unnamed buttons of one type get the same
            // name.
            var button = Obj(name ?? NameOf(typeof(T)), parent, typeof(Image), typeof(T));
            foreach (var label in labels)
                Obj(label.Name, button.transform, typeof(Text), label);
            return button.GetComponent<T>();
        }

        /// <summary>
        /// A plain scene object (no RectTransform) at a local position.
        /// </summary>
        static GameObject Obj3(string name, Transform parent, Vector3 position, params Type[] components)
        {
            var go = new GameObject(name, components);
            // Passing false keeps the local values as set, and a null parent leaves the object at
            // the scene root, so the position is then in world space.
            go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            return go;
        }

        /// <summary>
        /// count points around a centre, spread apart by step.
        /// </summary>
        static List<Transform> Points(string name, Transform parent, int count, Vector3 centre, float step)
        {
            // Each point is offset by step times (i minus count/2) in x, using integer division,
            // and by step times (i mod 2) in z. Count 5 gives x -2 to 2 steps, symmetric; count 4
            // gives -2 to 1, one step more on the negative side.
            return Enumerable.Range(0, count)
                .Select(i => Obj3(name + i, parent, centre + new Vector3(step * (i - count / 2), 0, step * (i % 2)), new Type[0]).transform)
                .ToList();
        }
    }
}
