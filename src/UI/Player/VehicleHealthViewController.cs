/*
 * Mirrors a CharacterDamage health value into an image fill through a listener registered once at
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Player
{
    public class VehicleHealthViewController : MonoBehaviour
    {
        public CharacterDamage characterDamage;
        public Image healthImage;

        private void Start()
        {
            characterDamage.currentHealth.AddListener((value) => 
            {
                // Image clamps fillAmount to the range 0 to 1, so health arrives here as a
                // fraction.
                healthImage.fillAmount = value;

                if (value <= 0f)
                {
                    Kill();
                }
            });
        }
        private void Kill()
        {

        }
    }
}
