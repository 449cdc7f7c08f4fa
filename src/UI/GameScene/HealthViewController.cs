/*
 * Mirrors a CharacterDamage's health into a fill image and damage effects, and shows this view on
 * the survival vehicle health event.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace UI.GameScene
{
    public class HealthViewController : BaseViewController
    {
        public CharacterDamage characterDamage;
        public Image healthImage;
        public PlayerDamageViewController playerDamageView;

        void Start()
        {
            // Without a CharacterDamage assigned, no listeners are added and the image never
            // changes.
            if (characterDamage != null)
            {
                // Each health change sets the fill, flashes the damage overlay and, at 0 or below,
                // keeps the overlay on through Kill. fillAmount works in the 0 to 1 range, so the
                // value is read as a fraction.
                characterDamage.currentHealth.AddListener((value) =>
                {
                    healthImage.fillAmount = value;
                    playerDamageView.ShowDamage();

                    if(value<=0)
                    {
                        Kill();
                    }
                });

                characterDamage.currentAttacker.AddListener(() =>
                {
                    playerDamageView.SetClaws(gameObject);
                });
            }
        }

        private void OnEnable()
        {
            EventManager.showSurvivalVehicleHealth += Show;
        }

        private void OnDisable()
        {
            EventManager.showSurvivalVehicleHealth -= Show;
        }
        private void Kill()
        {
            playerDamageView.Kill();
        }
        
    }
}
