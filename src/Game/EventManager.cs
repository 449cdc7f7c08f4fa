/*
 * Provides a static, game-wide broadcast hub. Each notification has a subscriber slot and a public
 * Send method, which forwards its arguments to a private helper that invokes the slot only if it
 * has subscribers. Delivery is synchronous, in subscription order and on the caller's thread, so a
 * Send returns only after every handler has run. No instance is needed: every member is static
 * even though the class derives from MonoBehaviour.
 */
using UnityEngine;
using UI;
using TapticPlugin;

namespace Game
{
    public class EventManager : MonoBehaviour
    {
        public delegate void Alert();
        public delegate void IntegerEvent(int value);
        public delegate void IntIntEvent(int value1, int value2);
        public delegate void IntIntTimerEvent(int time, int freq, TimerType type);
        public delegate void GameResultEvent(AppData.GameResult result);
        public delegate void GameObjectEvent(GameObject obj);
        public delegate void AtpIntEvent(AchievementTargetParam param, int value);
        public delegate void AtEvent (AchievementType type);
        public delegate void OfferEvent (OfferType type);
        public delegate void BaseViewControllerEvent (BaseViewController viewController);
        public delegate void WeaponTypeEvent (WeaponType type);


		/// <summary>
		/// The booster slots are plain public fields, not events. Any code may invoke them
		/// directly, or replace every subscriber with a single = assignment, so handlers should be
		/// added and removed only with += and -=.
		/// </summary>
		public static Alert    boosterFXNone;
		/// <summary>
		/// Called by BoosterFXController.DisableBooster after its currentState has been reset to
		/// None.
		/// </summary>
		public static void SendBoosterFXNone()
		{
			SendAlert(boosterFXNone);
		}

		public static Alert    boosterFXDetector;
		/// <summary>
		/// Raised by EnableBooster for ZombieDetect before currentState changes to that booster.
		/// </summary>
		public static void SendBoosterFXDetectorActive()
		{
			SendAlert(boosterFXDetector);
		}

		public static Alert    boosterFXDoubleBonus;
		public static void SendBoosterFXDoubleBonusActive()
		{
			SendAlert(boosterFXDoubleBonus);
		}

		public static Alert    boosterFXXRay;
		public static void SendBoosterFXXRayActive()
		{
			SendAlert(boosterFXXRay);
		}

		public static Alert    boosterFXRage;
		public static void SendBoosterFXRageActive()
		{
			SendAlert(boosterFXRage);
		}

		public static Alert    boosterFXUnlimitedAmmo;
		public static void SendBoosterFXUnlimitedAmmoActive()
		{
			SendAlert(boosterFXUnlimitedAmmo);
		}

		/// <summary>
		/// Slots declared with event can only be added to or removed from outside this class, so
		/// the Send methods here are the only way to raise them.
		/// </summary>
		public static event Alert    stopZombies;
		public static void SendStopZombies()
		{
			SendAlert(stopZombies);
		}

        public static event Alert playerMoverMoveNext;
        public static void SendPlayerMoverMoveNext()
        {
            SendAlert(playerMoverMoveNext);
        }

        public static Alert    showGun;
        public static void SendShowGun()
        {
            SendAlert(showGun);
        }

        public static Alert    hideGun;
        public static void SendHideGun()
        {
            SendAlert(hideGun);
        }

        public static WeaponTypeEvent switchGun;
        public static void SendSwitchGun(WeaponType type)
        {
            SendWeaponTypeEvent(switchGun, type);
        }

        public static Alert    reloadGun;
        public static void SendReloadGun()
        {
            SendAlert(reloadGun);
        }

        public static Alert    missionStart;
		public static void SendMissionStart()
		{
			SendAlert(missionStart);
		}

		public static Alert startSpawnZombies;
		public static void SendStartSpawnZombies()
		{
            // Logs to the Unity console on every call, before any handler runs.
            Debug.Log("start spawn zombies event");
			SendAlert(startSpawnZombies);
		}

        public static Alert startSpawnCivilians;
        public static void SendStartSpawnCivilians()
        {
            SendAlert(startSpawnCivilians);
        }

        public static Alert civilianKillAlert;
        public static void SendCivilianKillAlert()
        {
            SendAlert(civilianKillAlert);
        }

        /// <summary>
        /// The GameObject is forwarded as given, including a null reference, because only the
        /// delegate is checked.
        /// </summary>
        public static GameObjectEvent zombieKillObject;
		public static void SendZombieKillObject(GameObject obj)
		{
			SendGameObjectEvent(zombieKillObject, obj);
		}

        public static GameObjectEvent civilianKillObject;
        public static void SendCivilianKillObject(GameObject obj)
        {
            SendGameObjectEvent(civilianKillObject, obj);
        }

        public static Alert headShotAlert;
        public static void SendHeadShotAlert()
        {
            SendAlert(headShotAlert);
        }
        
        /// <summary>
        /// The bullet count comes first and the clip size second. Both are ints, so the compiler
        /// would not catch a swap in callers or handlers.
        /// </summary>
        public static IntIntEvent weaponClipUpdate;
        public static void SendWeaponClipUpdate(int bulletsCount, int clipSize)
        {
            SendIntIntEvent(weaponClipUpdate, bulletsCount, clipSize);
        }

		public static event IntegerEvent    zombieKillsCount;
		public static void SendZombieKillsCount(int current)
		{
			SendIntegerEvent(zombieKillsCount, current);
		}
		public static event IntIntTimerEvent    missionTimeCount;
		/// <summary>
		/// The arguments keep the order of IntIntTimerEvent: time, then freq, then the timer type.
		/// </summary>
		public static void SendMissionTimeCount(int time, int freq, TimerType type)
		{
			SendIntIntTimerEvent(missionTimeCount, time, freq, type);
		}

		public static event Alert    areaCleared;
		public static void SendAreaCleared()
		{
			SendAlert(areaCleared);
		}

        public static event Alert    waveCompleted;
        public static void SendWaveCompleted()
        {
            SendAlert(waveCompleted);
        }

        public static event Alert    missionCompleted;
		public static void SendMissionCompleted()
		{
			SendAlert(missionCompleted);
		}

		public static event Alert    missionFailed;
		public static void SendMissionFailed()
		{
			SendAlert(missionFailed);
		}


		public static event IntegerEvent    shotsValue;
		public static void SendShotsValue(int value)
		{
			SendIntegerEvent(shotsValue, value);
		}

		public static event IntegerEvent    shotsLeftValue;
		public static void SendShotsLeftValue(int value)
		{
			SendIntegerEvent(shotsLeftValue, value);
		}

		public static event Alert    playerShot;
		public static void SendPlayerShot()
		{
			SendAlert(playerShot);
		}

		public static event Alert    playerShotOnTarget;
		public static void SendPlayerShotOnTarget()
		{
			SendAlert(playerShotOnTarget);
		}

		public static event GameResultEvent    gameResult;
		public static void SendGameResult(AppData.GameResult result)
		{
			SendGameResultEvent(gameResult, result);
		}

		/// <summary>
		/// Forwards the target parameter and its new value in that order.
		/// </summary>
		public static event AtpIntEvent    achievementProgress;
		public static void SendAchievementProgress(AchievementTargetParam param, int newValue)
		{
			SendAtpIntEvent(achievementProgress, param, newValue);
		}

		public static event AtEvent achievementShowingComplete;
		public static void SendAchievementShowingComplete(AchievementType type)
		{
			SendAtEvent(achievementShowingComplete, type);
		}

		public static event OfferEvent offerShowingComplete;
		public static void SendOfferShowingComplete(OfferType type)
		{
			SendOfferEvent(offerShowingComplete, type);
		}


		/// <summary>
		/// Uses the same delegate type as popupShowingComplete below and passes the
		/// BaseViewController through unchanged.
		/// </summary>
		public static event BaseViewControllerEvent showPopup;
		public static void SendShowPopup(BaseViewController popup)
		{
			SendBaseViewControllerEvent(showPopup, popup);
		}

		public static event BaseViewControllerEvent popupShowingComplete;
		public static void SendPopupShowingComplete(BaseViewController popup)
		{
			SendBaseViewControllerEvent(popupShowingComplete, popup);
		}

		/// <summary>
		/// The delegate arrives as a parameter, so the null check and the call act on one snapshot.
		/// A handler unsubscribing between the check and the call cannot make it null. With no
		/// subscribers nothing happens. If a handler throws, the exception reaches the Send caller
		/// and the later handlers in the list do not run.
		/// </summary>
		private static void SendAlert(Alert alert)
		{
			if (alert != null)
			{
				alert();
			}
		}

		/// <summary>
		/// Follows the same check-then-invoke pattern as SendAlert. Each helper below differs only
		/// in the arguments it forwards.
		/// </summary>
		private static void SendIntegerEvent(IntegerEvent intEvent, int value)
		{
			if (intEvent != null)
			{
				intEvent(value);
			}
		}

        private static void SendIntIntEvent(IntIntEvent intIntEvent, int value1, int value2)
        {
            if (intIntEvent != null)
            {
                intIntEvent(value1, value2);
            }
        }

        private static void SendIntIntTimerEvent(IntIntTimerEvent intEvent, int time, int freq, TimerType type)
		{
			if (intEvent != null)
			{
				intEvent(time, freq, type);
			}
		}

		private static void SendGameResultEvent(GameResultEvent gameResultEvent, AppData.GameResult value)
		{
			if (gameResultEvent != null)
			{
				gameResultEvent(value);
			}
		}

		private static void SendGameObjectEvent(GameObjectEvent gameObjectEvent, GameObject value)
		{
			if (gameObjectEvent != null)
			{
				gameObjectEvent(value);
			}
		}

		private static void SendAtpIntEvent(AtpIntEvent atpIntEvent, AchievementTargetParam param, int value)
		{
			if (atpIntEvent != null)
			{
				atpIntEvent(param, value);
			}
		}

		private static void SendAtEvent (AtEvent atEvent, AchievementType type)
		{
			if (atEvent != null)
			{
				atEvent(type);
			}
		}

		private static void SendOfferEvent(OfferEvent offerEvent, OfferType type)
		{
			if (offerEvent != null)
			{
				offerEvent(type);
			}
		}

		private static void SendBaseViewControllerEvent(BaseViewControllerEvent bvcEvent, BaseViewController viewController)
		{
			if (bvcEvent != null)
			{
				bvcEvent(viewController);
			}
		}

        /// <summary>
        /// Like the other helpers it is private, so each new notification needs both a slot and a
        /// public Send wrapper in this class.
        /// </summary>
        private static void SendWeaponTypeEvent(WeaponTypeEvent weaponTypeEvent, WeaponType type)
        {
            if(weaponTypeEvent != null)
            {
                weaponTypeEvent(type);
            }
        }
    }
}
