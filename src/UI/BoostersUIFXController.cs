/*
 * Shows or clears screen overlays for active boosters as EventManager raises their events. The
 * detector and X-ray overlays are objects switched on and off. The rage and double-bonus overlays
 * are images faded in over two seconds and out over one. Handlers are bound only while the
 * component is enabled, and Start clears everything immediately.
 */
using Game;
using UI;
using UnityEngine;
using UnityEngine.XR.WSA;
using UnityStandardAssets.ImageEffects;

namespace UI
{
    public class BoostersUIFXController : MonoBehaviour
    {
        public GameObject zombieDetector;
        public GameObject xRay;
        public UnityEngine.UI.Image rage;
        public UnityEngine.UI.Image doublex2;


        private float _targetLensDirt;
        private float _targetCloseTintStrength;
        
        void Start()
        {
            DisableAll(true);
        }

        private void OnEnable()
        {
            Game.EventManager.boosterFXDetector += ShowZombieDetector;
            Game.EventManager.boosterFXDoubleBonus += ShowDoubleBonus;
            Game.EventManager.boosterFXXRay += ShowXRay;
            Game.EventManager.boosterFXRage += ShowRage;
            Game.EventManager.boosterFXUnlimitedAmmo +=  ShowUnlimitedAmmo;
            // boosterFXNone binds the parameterless DisableAll, which takes the animated path.
            Game.EventManager.boosterFXNone += DisableAll;
        }

        private void OnDisable()
        {
            Game.EventManager.boosterFXDetector -= ShowZombieDetector;
            Game.EventManager.boosterFXDoubleBonus -= ShowDoubleBonus;
            Game.EventManager.boosterFXXRay -= ShowXRay;
            Game.EventManager.boosterFXRage -= ShowRage;
            Game.EventManager.boosterFXUnlimitedAmmo -= ShowUnlimitedAmmo;
            Game.EventManager.boosterFXNone -= DisableAll;
        }

        private void ShowZombieDetector()
        {
            zombieDetector.SetActive(true);
        }

        private void ShowDoubleBonus()
        {
            // Fading from the current alpha lets a repeated event, or one arriving during a
            // fade-out, continue from where it is instead of jumping to 0.
            AppUtilities.AnimateAlpha(doublex2, doublex2.color.a, 1, 2, 0, LeanTweenType.easeInOutQuad);
        }

        private void ShowXRay()
        {
            xRay.SetActive(true);
        }

        private void ShowRage()
        {
            AppUtilities.AnimateAlpha(rage, rage.color.a, 1, 2, 0, LeanTweenType.easeInOutQuad);
        }

        private void ShowUnlimitedAmmo()
        {
        }

        private void DisableAll()
        {
            DisableAll(false);
        }

        /// <summary>
        /// When forced is true, alpha drops to 0 immediately, as Start needs. Otherwise rage and
        /// double-bonus fade out over one second. Each colour is copied, edited and assigned back
        /// because Graphic.color is a struct.
        /// </summary>
        private void DisableAll(bool forced)
        {
            zombieDetector.SetActive(false);
            xRay.SetActive(false);
            if (forced)
            {
                var rageColor = rage.color;
                rageColor.a = 0;
                rage.color = rageColor;
                var doublex2Color = doublex2.color;
                doublex2Color.a = 0;
                doublex2.color = doublex2Color;
            }
            else
            {
                AppUtilities.AnimateAlpha(rage, rage.color.a, 0, 1, 0, LeanTweenType.easeInOutQuad);
                AppUtilities.AnimateAlpha(doublex2, doublex2.color.a, 0, 1, 0, LeanTweenType.easeInOutQuad);
            }
        }
    }
}
