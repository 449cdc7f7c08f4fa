/*
 * Keeps the scope image matched to the current weapon. It sets the image from the equipped weapon
 * at Start, then on each switchGun event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UI.Shop.Weapons;

namespace UI.GameScene
{
    public class ScopeViewController : MonoBehaviour
    {
        public Image scopeImage;

        private void Start()
        {
            SetScope(AppData.GetEquippedWeapon());
        }
        private void OnEnable()
        {
            Game.EventManager.switchGun += SetScope;
        }
        private void OnDisable()
        {
            Game.EventManager.switchGun -= SetScope;
        }

        private void SetScope(WeaponType type)
        {
            // The sprite comes from the weapon's parameters in AppData.
            WeaponItem weaponItem = AppData.GetWeaponParams(type);

            scopeImage.sprite = weaponItem.scopeImage;
        }
    }
}
