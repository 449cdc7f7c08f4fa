/*
 * Switches between menu cameras in response to UI events, with each handler setting all three
 * cameras' enabled flags together so no earlier state lingers. The gun-shop view keeps the
 * menu-room camera on alongside the shop camera. Closing the gun-shop popup gives the same state
 * as the menu room. Handlers are attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;
using UI;

namespace Game.CameraFeatures
{
	public class MenuCameraSwitcher : MonoBehaviour
	{
        public Camera menuRoomCamera;
        public Camera gunShopCamera;
        public Camera missionsMapCamera;

        private void Start()
        {

        }

        private void OnEnable()
        {
            UI.EventManager.menuRoomCameraEnable += MenuRoom;
            UI.EventManager.gunShopCameraEnable += GunShop;
            UI.EventManager.menuMissionsMapCameraEnable += MissionsMap;
            UI.EventManager.gunShopPopupCameraDisable += GunShopPopup;
        }

        private void OnDisable()
        {
            UI.EventManager.menuRoomCameraEnable -= MenuRoom;
            UI.EventManager.gunShopCameraEnable -= GunShop;
            UI.EventManager.menuMissionsMapCameraEnable -= MissionsMap;
            UI.EventManager.gunShopPopupCameraDisable -= GunShopPopup;
        }

        private void MenuRoom()
        {
            menuRoomCamera.enabled = true;
            gunShopCamera.enabled = false;
            missionsMapCamera.enabled = false;
        }

        private void GunShop()
        {
            menuRoomCamera.enabled = true;
            gunShopCamera.enabled = true;
            missionsMapCamera.enabled = false;
        }

        private void GunShopPopup()
        {
            menuRoomCamera.enabled = true;
            gunShopCamera.enabled = false;
            missionsMapCamera.enabled = false;
        }

        private void MissionsMap()
        {
            // The missions map is the only view that turns the menu-room camera off.
            menuRoomCamera.enabled = false;
            gunShopCamera.enabled = false;
            missionsMapCamera.enabled = true;
        }
	}

}
