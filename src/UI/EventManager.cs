/*
 * Passes UI notices between components that hold no reference to each other. Each notice is a
 * static event paired with a Send method. The Send method hands the event's current delegate to
 * one of five private helpers, which skip the call when nobody listens and otherwise run every
 * listener at once on the caller's thread. Nothing is queued or remembered, so a listener that
 * subscribes after a notice is sent never receives it. The class keeps no instance state, and
 * subscriptions outlive scene loads until listeners remove them.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Static hub of UI notices, shaped like Game.EventManager: senders call the Send methods and
    /// listeners subscribe to the static events. A field xxxButClick is raised by
    /// SendXxxButtonClick(), xxxButEnable/Disable by SendXxxButtonEnable/Disable().
    /// </summary>
    public class EventManager : MonoBehaviour
    {
        /// <summary>
        /// Five payload shapes serve every event here: none, an int, a string, a Transform or a
        /// BoosterType. Each shape has its own null-checking sender at the bottom of the class, so
        /// a new event needs only one of these types.
        /// </summary>
        public delegate void Alert();
        public delegate void IntegerEvent(int value);
        public delegate void StringEvent(string text);
        public delegate void TransformEvent(Transform target);
        public delegate void BoosterTypeEvent(BoosterType type);

        // App start and the loading screen

        public static event Alert startApp;
        /// <summary>
        /// An event declared with the event keyword can be raised only inside this class. Other
        /// classes can only add or remove handlers, which is why every raise goes through a public
        /// Send method.
        /// </summary>
        public static void SendStartApp()
        {
            // A handler added twice runs twice per send, and one removal takes away one copy.
            // Listeners that subscribe on enable must therefore unsubscribe on disable to stay
            // single.
            SendAlert(startApp);
        }

        /// <summary>
        /// The loader's notices are independent bare events. Whatever order they must come in is
        /// kept by their senders, since nothing here records which one was sent last.
        /// </summary>
        public static event Alert asyncLoaderComplete;
        public static void SendAsyncLoaderComplete()
        {
            SendAlert(asyncLoaderComplete);
        }

        public static event Alert asyncLoaderOpenScene;
        public static void SendAsyncLoaderOpenScene()
        {
            SendAlert(asyncLoaderOpenScene);
        }

        /// <summary>
        /// Raised once per click with no payload; repeated clicks raise it again, and this class
        /// does nothing to merge them.
        /// </summary>
        public static event Alert asyncLoaderProceedButClick;
        public static void SendAsyncLoaderProceedButtonClick()
        {
            SendAlert(asyncLoaderProceedButClick);
        }

        public static event Alert asyncLoaderStart;
        public static void SendAsyncLoaderStart()
        {
            SendAlert(asyncLoaderStart);
        }

        /// <summary>
        /// Opening the scene automatically and opening it on a proceed click are separate notices,
        /// and one does not raise the other.
        /// </summary>
        public static event Alert asyncLoaderStartAutoOpenScene;
        public static void SendAsyncLoaderStartAutoOpenScene()
        {
            SendAlert(asyncLoaderStartAutoOpenScene);
        }

        // Menu cameras

        public static event Alert menuRoomCameraEnable;
        public static void SendMenuRoomCameraEnable()
        {
            SendAlert(menuRoomCameraEnable);
        }

        /// <summary>
        /// Each camera notice stands alone: sending one raises no other camera event, so any
        /// switching of the remaining cameras is left to listeners.
        /// </summary>
        public static event Alert gunShopCameraEnable;
        public static void SendGunShopCameraEnable()
        {
            SendAlert(gunShopCameraEnable);
        }

        public static event Alert gunShopPopupCameraDisable;
        public static void SendGunShopPopupCameraDisable()
        {
            SendAlert(gunShopPopupCameraDisable);
        }

        public static event Alert menuMissionsMapCameraEnable;
        public static void SendMenuMissionsMapCameraEnable()
        {
            SendAlert(menuMissionsMapCameraEnable);
        }

        // Menu navigation buttons

        public static event Alert menuPlayButClick;
        /// <summary>
        /// Navigation clicks carry only the fact of the click; the screen that results is decided
        /// by whoever subscribes.
        /// </summary>
        public static void SendMenuPlayButtonClick()
        {
            SendAlert(menuPlayButClick);
        }

        public static event Alert menuShopBackButClick;
        public static void SendMenuShopBackButtonClick()
        {
            SendAlert(menuShopBackButClick);
        }

        public static event Alert menuShopBoostersButClick;
        public static void SendMenuShopBoostersButtonClick()
        {
            SendAlert(menuShopBoostersButClick);
        }

        public static event Alert menuShopButClick;
        public static void SendMenuShopButtonClick()
        {
            SendAlert(menuShopButClick);
        }

        public static event Alert menuShopGoldButClick;
        public static void SendMenuShopGoldButtonClick()
        {
            SendAlert(menuShopGoldButClick);
        }

        public static event Alert menuShopWeaponsButClick;
        public static void SendMenuShopWeaponsButtonClick()
        {
            SendAlert(menuShopWeaponsButClick);
        }

        public static event Alert menuSettingsButClick;
        public static void SendMenuSettingsButtonClick()
        {
            SendAlert(menuSettingsButClick);
        }

        public static event Alert menuRatingButClick;
        public static void SendMenuRatingButtonClick()
        {
            SendAlert(menuRatingButClick);
        }

        /// <summary>
        /// This event and the next dashboard event break the ButtonClick naming: their Send methods
        /// keep the ButClick spelling.
        /// </summary>
        public static event Alert menuAchievementDashboardBackButClick;
        public static void SendMenuAchievementDashboardBackButClick()
        {
            SendAlert(menuAchievementDashboardBackButClick);
        }

        public static event Alert menuAchievementDashboardButClick;
        public static void SendMenuAchievementDashboardButClick()
        {
            SendAlert(menuAchievementDashboardButClick);
        }

        public static event Alert menuUpgradeBackButClick;
        public static void SendMenuUpgradeBackButtonClick()
        {
            SendAlert(menuUpgradeBackButClick);
        }

        /// <summary>
        /// Each upgrade part has its own click event rather than one event with a part argument.
        /// </summary>
        public static event Alert menuUpgradeBulletsButClick;
        public static void SendMenuUpgradeBulletsButtonClick()
        {
            SendAlert(menuUpgradeBulletsButClick);
        }

        public static event Alert menuUpgradeClipButClick;
        public static void SendMenuUpgradeClipButtonClick()
        {
            SendAlert(menuUpgradeClipButClick);
        }

        public static event Alert menuUpgradeForeendButClick;
        public static void SendMenuUpgradeForeendButtonClick()
        {
            SendAlert(menuUpgradeForeendButClick);
        }

        public static event Alert menuUpgradeScopeButClick;
        public static void SendMenuUpgradeScopeButtonClick()
        {
            SendAlert(menuUpgradeScopeButClick);
        }

        // Settings and language

        public static event Alert menuSettingsBackButClick;
        public static void SendMenuSettingsBackButtonClick()
        {
            SendAlert(menuSettingsBackButClick);
        }

        /// <summary>
        /// Click reports the press. The Enable and Disable events below are separate notices, and
        /// sending one does not raise the others.
        /// </summary>
        public static event Alert menuSettingsMusicButClick;
        public static void SendMenuSettingsMusicButtonClick()
        {
            SendAlert(menuSettingsMusicButClick);
        }

        public static event Alert menuSettingsMusicButDisable;
        public static void SendMenuSettingsMusicButtonDisable()
        {
            SendAlert(menuSettingsMusicButDisable);
        }

        public static event Alert menuSettingsMusicButEnable;
        public static void SendMenuSettingsMusicButtonEnable()
        {
            SendAlert(menuSettingsMusicButEnable);
        }

        /// <summary>
        /// Next and previous carry no index, so the current language is tracked by the listener,
        /// not here.
        /// </summary>
        public static event Alert menuSettingsNextLanguage;
        public static void SendMenuSettingsNextLanguage()
        {
            SendAlert(menuSettingsNextLanguage);
        }

        public static event Alert menuSettingsPrevLanguage;
        public static void SendMenuSettingsPrevLanguage()
        {
            SendAlert(menuSettingsPrevLanguage);
        }

        /// <summary>
        /// Each of the three quality levels has its own click, enable and disable events. Nothing
        /// here ties the levels together, so marking one active and the others inactive takes a
        /// Send per button.
        /// </summary>
        public static event Alert menuSettingsQualityHighButClick;
        public static void SendMenuSettingsQualityHighButtonClick()
        {
            SendAlert(menuSettingsQualityHighButClick);
        }

        public static event Alert menuSettingsQualityHighButDisable;
        public static void SendMenuSettingsQualityHighButtonDisable()
        {
            SendAlert(menuSettingsQualityHighButDisable);
        }

        public static event Alert menuSettingsQualityHighButEnable;
        public static void SendMenuSettingsQualityHighButtonEnable()
        {
            SendAlert(menuSettingsQualityHighButEnable);
        }

        public static event Alert menuSettingsQualityLowButClick;
        public static void SendMenuSettingsQualityLowButtonClick()
        {
            SendAlert(menuSettingsQualityLowButClick);
        }

        public static event Alert menuSettingsQualityLowButDisable;
        public static void SendMenuSettingsQualityLowButtonDisable()
        {
            SendAlert(menuSettingsQualityLowButDisable);
        }

        public static event Alert menuSettingsQualityLowButEnable;
        public static void SendMenuSettingsQualityLowButtonEnable()
        {
            SendAlert(menuSettingsQualityLowButEnable);
        }

        public static event Alert menuSettingsQualityMidButClick;
        public static void SendMenuSettingsQualityMidButtonClick()
        {
            SendAlert(menuSettingsQualityMidButClick);
        }

        public static event Alert menuSettingsQualityMidButDisable;
        public static void SendMenuSettingsQualityMidButtonDisable()
        {
            SendAlert(menuSettingsQualityMidButDisable);
        }

        public static event Alert menuSettingsQualityMidButEnable;
        public static void SendMenuSettingsQualityMidButtonEnable()
        {
            SendAlert(menuSettingsQualityMidButEnable);
        }

        public static event Alert menuSettingsSoundButClick;
        public static void SendMenuSettingsSoundButtonClick()
        {
            SendAlert(menuSettingsSoundButClick);
        }

        public static event Alert menuSettingsSoundButDisable;
        public static void SendMenuSettingsSoundButtonDisable()
        {
            SendAlert(menuSettingsSoundButDisable);
        }

        public static event Alert menuSettingsSoundButEnable;
        public static void SendMenuSettingsSoundButtonEnable()
        {
            SendAlert(menuSettingsSoundButEnable);
        }

        /// <summary>
        /// The string reaches listeners exactly as sent. Sending it does not raise updateAllText,
        /// so a sender that needs texts refreshed sends that notice as well.
        /// </summary>
        public static event StringEvent appLanguage;
        public static void SendAppLanguage(string text)
        {
            SendStringEvent(appLanguage, text);
        }

        public static event Alert updateAllText;
        public static void SendUpdateAllText()
        {
            SendAlert(updateAllText);
        }

        // Game mode, location and missions map

        public static event Alert menuGamemodeBackButClick;
        public static void SendMenuGamemodeBackButtonClick()
        {
            SendAlert(menuGamemodeBackButClick);
        }

        public static event Alert menuGamemodeNextButClick;
        public static void SendMenuGamemodeNextButtonClick()
        {
            SendAlert(menuGamemodeNextButClick);
        }

        /// <summary>
        /// The int is passed through unchecked; any range it must lie in is up to the sender and
        /// the listener.
        /// </summary>
        public static event IntegerEvent menuGamemodeSelect;
        public static void SendMenuGamemodeSelect(int value)
        {
            SendIntegerEvent(menuGamemodeSelect, value);
        }

        public static event Alert menuLocationselectBackButClick;
        public static void SendMenuLocationselectBackButtonClick()
        {
            SendAlert(menuLocationselectBackButClick);
        }

        /// <summary>
        /// This is separate from menuLocationselectSelect below: both carry an int, but sending one
        /// does not raise the other.
        /// </summary>
        public static event IntegerEvent menuLocationselectLocationButtonClick;
        public static void SendMenuLocationselectLocationButtonClick(int value)
        {
            SendIntegerEvent(menuLocationselectLocationButtonClick, value);
        }

        public static event Alert menuLocationselectNextButClick;
        public static void SendMenuLocationselectNextButtonClick()
        {
            SendAlert(menuLocationselectNextButClick);
        }

        public static event IntegerEvent menuLocationselectSelect;
        public static void SendMenuLocationselectSelect(int value)
        {
            SendIntegerEvent(menuLocationselectSelect, value);
        }

        /// <summary>
        /// MapMarker.Click sends its own transform first, before the card and selection notices.
        /// Listeners get the live Transform, so reading it later gives where the marker is then,
        /// not where it was at the send.
        /// </summary>
        public static event TransformEvent menuMapGoToPosition;
        public static void SendMenuMapGoToPosition(Transform target)
        {
            SendTransformEvent(menuMapGoToPosition, target);
        }

        /// <summary>
        /// Carries no card: MapMarker.Click stores the card with AppData.SetCurrentMissionCard
        /// before sending, so listeners read the current card from AppData.
        /// </summary>
        public static event Alert menuMapMissionCard;
        public static void SendMenuMapMissionCard()
        {
            SendAlert(menuMapMissionCard);
        }

        public static event Alert menuMapMissionCardCloseButClick;
        public static void SendMenuMapMissionCardCloseButtonClick()
        {
            SendAlert(menuMapMissionCardCloseButClick);
        }

        public static event Alert menuMapMissionCardStartButClick;
        public static void SendMenuMapMissionCardStartButtonClick()
        {
            SendAlert(menuMapMissionCardStartButClick);
        }

        public static event Alert menuMapselectBackButClick;
        public static void SendMenuMapselectBackButtonClick()
        {
            SendAlert(menuMapselectBackButClick);
        }

        /// <summary>
        /// MapMarker.Click sends its LocationType cast to int, after storing the same location with
        /// AppData.SetLocation. A listener casting back must use LocationType; for example, its
        /// third member arrives as 2 unless the enum sets its own numbers.
        /// </summary>
        public static event IntegerEvent menuMapselectSelect;
        public static void SendMenuMapselectSelect(int value)
        {
            SendIntegerEvent(menuMapselectSelect, value);
        }

        // Shops

        public static event BoosterTypeEvent shopBoosterButClick;
        /// <summary>
        /// Carries the chosen BoosterType, so one event serves every booster button. The buy OK and
        /// cancel clicks that follow carry nothing, so a listener must keep the choice.
        /// </summary>
        public static void SendShopBoosterButtonClick(BoosterType type)
        {
            SendBoosterTypeEvent(shopBoosterButClick, type);
        }

        public static event Alert shopBoostersBuyCancelButClick;
        public static void SendShopBoostersBuyCancelButtonClick()
        {
            SendAlert(shopBoostersBuyCancelButClick);
        }

        public static event Alert shopBoostersBuyOkButClick;
        public static void SendShopBoostersBuyOkButtonClick()
        {
            SendAlert(shopBoostersBuyOkButClick);
        }

        /// <summary>
        /// Each gold pack has its own numbered event, 1 to 4, with no payload; the pack's price and
        /// size are not passed here.
        /// </summary>
        public static event Alert shopGoldPurchase1ButClick;
        public static void SendShopGoldPurchase1ButtonClick()
        {
            SendAlert(shopGoldPurchase1ButClick);
        }

        public static event Alert shopGoldPurchase2ButClick;
        public static void SendShopGoldPurchase2ButtonClick()
        {
            SendAlert(shopGoldPurchase2ButClick);
        }

        public static event Alert shopGoldPurchase3ButClick;
        public static void SendShopGoldPurchase3ButtonClick()
        {
            SendAlert(shopGoldPurchase3ButClick);
        }

        public static event Alert shopGoldPurchase4ButClick;
        public static void SendShopGoldPurchase4ButtonClick()
        {
            SendAlert(shopGoldPurchase4ButClick);
        }

        public static event Alert shopGoldRewardButClick;
        public static void SendShopGoldRewardButtonClick()
        {
            SendAlert(shopGoldRewardButClick);
        }

        public static event Alert shopWeaponsBuyCancelButClick;
        public static void SendShopWeaponsBuyCancelButtonClick()
        {
            SendAlert(shopWeaponsBuyCancelButClick);
        }

        /// <summary>
        /// Equip, OK and cancel are bare notices. The weapon they apply to is not passed, so the
        /// listener must already know it.
        /// </summary>
        public static event Alert shopWeaponsBuyEquipButClick;
        public static void SendShopWeaponsBuyEquipButtonClick()
        {
            SendAlert(shopWeaponsBuyEquipButClick);
        }

        public static event Alert shopWeaponsBuyOkButClick;
        public static void SendShopWeaponsBuyOkButtonClick()
        {
            SendAlert(shopWeaponsBuyOkButClick);
        }

        public static event Alert shopWeaponsNextButClick;
        public static void SendShopWeaponsNextButtonClick()
        {
            SendAlert(shopWeaponsNextButClick);
        }

        public static event Alert shopWeaponsPrevButClick;
        public static void SendShopWeaponsPrevButtonClick()
        {
            SendAlert(shopWeaponsPrevButClick);
        }

        // Currency and views

        public static event IntegerEvent addGoldCurrency;
        /// <summary>
        /// Adding and spending travel on separate events with only the amount, so a listener tells
        /// them apart by which event fired. Nothing here checks the sign or whether enough is held.
        /// </summary>
        public static void SendAddGoldCurrency(int value)
        {
            SendIntegerEvent(addGoldCurrency, value);
        }

        public static event IntegerEvent addMoneyCurrency;
        public static void SendAddMoneyCurrency(int value)
        {
            SendIntegerEvent(addMoneyCurrency, value);
        }

        public static event IntegerEvent spendGoldCurrency;
        public static void SendSpendGoldCurrency(int value)
        {
            SendIntegerEvent(spendGoldCurrency, value);
        }

        public static event IntegerEvent spendMoneyCurrency;
        public static void SendSpendMoneyCurrency(int value)
        {
            SendIntegerEvent(spendMoneyCurrency, value);
        }

        /// <summary>
        /// Carries no values, so listeners redraw from wherever they keep their data.
        /// </summary>
        public static event Alert updateView;
        public static void SendUpdateView()
        {
            SendAlert(updateView);
        }

        // Purchases and ads

        public static event Alert isPurchasingNow;
        /// <summary>
        /// Purchase state travels as a pair of bare notices instead of one event with a flag. A
        /// listener tracking it must subscribe to both, and nothing here stops two starts in a row.
        /// </summary>
        public static void SendIsPurchasingNow()
        {
            SendAlert(isPurchasingNow);
        }

        public static event Alert isNOTPurchasingNow;
        public static void SendIsNOTPurchasingNow()
        {
            SendAlert(isNOTPurchasingNow);
        }

        public static event Alert showFSBanner;
        public static void SendShowFSBanner()
        {
            SendAlert(showFSBanner);
        }

        // Popups

        public static event Alert showNewLevelWindow;
        /// <summary>
        /// Show and hide are separate events. Sending show twice raises it twice, as nothing here
        /// remembers whether the window is open.
        /// </summary>
        public static void SendShowNewLevelWindow()
        {
            SendAlert(showNewLevelWindow);
        }

        public static event Alert hideNewLevelWindow;
        public static void SendHideNewLevelWindow()
        {
            SendAlert(hideNewLevelWindow);
        }

        /// <summary>
        /// Name entry has a show notice and a completion notice; the entered name itself is not
        /// passed.
        /// </summary>
        public static event Alert showNameEnterWindow;
        public static void SendShowNameEnterWindow()
        {
            SendAlert(showNameEnterWindow);
        }

        public static event Alert nameEnterComplete;
        public static void SendNameEnterComplete()
        {
            SendAlert(nameEnterComplete);
        }

        // Game scene

        public static event Alert gamePauseButClick;
        /// <summary>
        /// Pause, resume and menu clicks are bare notices; this class itself changes no game time
        /// and no scene.
        /// </summary>
        public static void SendGamePauseButtonClick()
        {
            SendAlert(gamePauseButClick);
        }

        public static event Alert gamePauseMenuButClick;
        public static void SendGamePauseMenuButtonClick()
        {
            SendAlert(gamePauseMenuButClick);
        }

        public static event Alert gamePauseResumeButClick;
        public static void SendGamePauseResumeButtonClick()
        {
            SendAlert(gamePauseResumeButClick);
        }

        public static event Alert gameResultOkButClick;
        public static void SendGameResultOkButtonClick()
        {
            SendAlert(gameResultOkButClick);
        }

        public static event Alert gameDescriptionOkButClick;
        public static void SendGameDescriptionOkButtonClick()
        {
            SendAlert(gameDescriptionOkButClick);
        }

        public static event Alert hideScope;
        public static void SendHideScope()
        {
            SendAlert(hideScope);
        }

        /// <summary>
        /// Zoom steps come as separate minus and plus notices with no amount, so step size and
        /// limits are not passed.
        /// </summary>
        public static event Alert zoomMinus;
        public static void SendZoomMinus()
        {
            SendAlert(zoomMinus);
        }

        public static event Alert zoomPlus;
        public static void SendZoomPlus()
        {
            SendAlert(zoomPlus);
        }

        /// <summary>
        /// Survival.Start sends this after base.Start and before it subscribes to the vehicle's
        /// health. Listeners therefore run before any vehicle health change can reach the mission.
        /// </summary>
        public static event Alert showSurvivalVehicleHealth;
        public static void SendShowSurvivalVehicleHealth()
        {
            SendAlert(showSurvivalVehicleHealth);
        }

        // Tutorial

        public static event Alert showAimHint;
        /// <summary>
        /// Each tutorial hint has its own show and hide events, and showing one hides none of the
        /// others. A sender switching hints sends the hide as well.
        /// </summary>
        public static void SendShowAimHint()
        {
            SendAlert(showAimHint);
        }

        public static event Alert showShootHint;
        public static void SendShowShootHint()
        {
            SendAlert(showShootHint);
        }

        public static event Alert showReloadHint;
        public static void SendShowReloadHint()
        {
            SendAlert(showReloadHint);
        }

        public static event Alert showZoomHint;
        public static void SendShowZoomHint()
        {
            SendAlert(showZoomHint);
        }

        public static event Alert hideAimHint;
        public static void SendHideAimHint()
        {
            SendAlert(hideAimHint);
        }

        public static event Alert hideShootHint;
        public static void SendHideShootHint()
        {
            SendAlert(hideShootHint);
        }

        public static event Alert hideReloadHint;
        public static void SendHideReloadHint()
        {
            SendAlert(hideReloadHint);
        }

        public static event Alert hideZoomHint;
        public static void SendHideZoomHint()
        {
            SendAlert(hideZoomHint);
        }

        /// <summary>
        /// Enter and exit each come as an Action notice and a Show notice, four events in all, none
        /// of which raises another.
        /// </summary>
        public static event Alert tutorialEnterTriggerAction;
        public static void SendTutorialEnterTriggerAction()
        {
            SendAlert(tutorialEnterTriggerAction);
        }

        public static event Alert tutorialEnterTriggerShow;
        public static void SendTutorialEnterTriggerShow()
        {
            SendAlert(tutorialEnterTriggerShow);
        }

        public static event Alert tutorialExitTriggerAction;
        public static void SendTutorialExitTriggerAction()
        {
            SendAlert(tutorialExitTriggerAction);
        }

        public static event Alert tutorialExitTriggerShow;
        public static void SendTutorialExitTriggerShow()
        {
            SendAlert(tutorialExitTriggerShow);
        }

        /// <summary>
        /// The ready button's show request and its click report are separate events with no link
        /// here.
        /// </summary>
        public static event Alert tutorialReadyButClick;
        public static void SendTutorialReadyButClick()
        {
            SendAlert(tutorialReadyButClick);
        }

        public static event Alert tutorialShowReadyBut;
        public static void SendTutorialShowReadyBut()
        {
            SendAlert(tutorialShowReadyBut);
        }

        // Game scene HUD

        public static event Alert showTopBar;

        public static event Alert hideTopBar;
        public static void SendHideTopBar()
        {
            SendAlert(hideTopBar);
        }

        public static event Alert showAimBar;

        public static event Alert hideAimBar;
        public static void SendHideAimBar()
        {
            SendAlert(hideAimBar);
        }

        public static event Alert showShotBut;

        public static event Alert hideShotBut;
        public static void SendHideShotBut()
        {
            SendAlert(hideShotBut);
        }

        public static event Alert showReloadBut;

        public static event Alert hideReloadBut;
        public static void SendHideReloadBut()
        {
            SendAlert(hideReloadBut);
        }

        public static event Alert showVoiceBar;
        public static void SendShowVoiceBar()
        {
            SendAlert(showVoiceBar);
        }

        public static event Alert hideVoiceBar;
        public static void SendHideVoiceBar()
        {
            SendAlert(hideVoiceBar);
        }

        /// <summary>
        /// The text goes to listeners as sent, null included; sending it raises neither
        /// showVoiceBar nor hideVoiceBar.
        /// </summary>
        public static event StringEvent voiceText;
        public static void SendVoiceText(string text)
        {
            SendStringEvent(voiceText, text);
        }

        /// <summary>
        /// With no subscribers the event is null and nothing happens.
        /// </summary>
        private static void SendAlert(Alert e)
        {
            // e is the delegate value taken when Send was called. Delegates cannot change once
            // made, so a listener added or removed during this call does not alter which ones run
            // now.
            if (e != null)
            {
                // Listeners run one after another on this thread in the order they subscribed. If
                // one throws, the later ones are skipped and the exception reaches the Send
                // caller.
                e();
            }
        }

        /// <summary>
        /// Same guard with an int, and every listener gets the same value: SendAddGoldCurrency(50)
        /// hands 50 to each subscriber of addGoldCurrency.
        /// </summary>
        private static void SendIntegerEvent(IntegerEvent e, int value)
        {
            if (e != null)
            {
                e(value);
            }
        }

        /// <summary>
        /// Same guard with a string, which reaches every listener as the same reference.
        /// </summary>
        private static void SendStringEvent(StringEvent e, string text)
        {
            if (e != null)
            {
                e(text);
            }
        }

        /// <summary>
        /// Same guard with a Transform; a null target is still passed on, as only a null event is
        /// skipped.
        /// </summary>
        private static void SendTransformEvent(TransformEvent e, Transform target)
        {
            if (e != null)
            {
                e(target);
            }
        }

        /// <summary>
        /// Same guard with a BoosterType; the value is not checked against the enum's named
        /// members.
        /// </summary>
        private static void SendBoosterTypeEvent(BoosterTypeEvent e, BoosterType type)
        {
            if (e != null)
            {
                e(type);
            }
        }
    }
}
