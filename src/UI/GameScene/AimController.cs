/*
 * Links the zoom slider, the plus and minus events and the zoom label to the current gun's zoom
 * index. Each path rereads GunHandle.instance and resets the slider range to the gun's
 * magnification count, so a gun switch is picked up on the next input. The index is clamped to the
 * list, and Zooming is true for any index above 0. Start waits half a second before its first
 * read.
 */
using System.Collections;
using System.Collections.Generic;
using UI;
using UI.Achievement;
using UI.GameScene;
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameScene
{
    public class AimController : MonoBehaviour
    {
        public Slider aimSlider;
        public Text zoomText;

        private GunHandle _gunHandle;
       
        IEnumerator Start()
        {
        
            yield return new WaitForSeconds(0.5f);
            SetAimSliderMaxValue();
            SetZoomText();
        }

        private void OnEnable()
        {
            EventManager.hideScope += HideScope;
            EventManager.zoomPlus += ZoomPlus;
            EventManager.zoomMinus += ZoomMinus;
        }

        private void OnDisable()
        {
            EventManager.hideScope -= HideScope;
            EventManager.zoomPlus -= ZoomPlus;
            EventManager.zoomMinus -= ZoomMinus;
        }

        private void HideScope()
        {
            // Setting the value and then calling the handler directly takes the gun out of zoom
            // even when the slider was already at 0 and would raise no change.
            aimSlider.value = 0;
            OnSliderChanged(aimSlider);
        }

        private void ZoomPlus()
        {
            Zoom(+1);
        }

        private void ZoomMinus()
        {
            Zoom(-1);
        }

        private void Zoom(int d)
        {
            // This call assigns _gunHandle, so it has to come before the gun is touched.
            SetAimSliderMaxValue();
            // With 4 magnifications the index is clamped to 0 through 3, so Zoom(+1) at 3 stays at
            // 3.
            _gunHandle.CurrentGun.IndexZoom = Mathf.Clamp(_gunHandle.CurrentGun.IndexZoom+d, 0, _gunHandle.CurrentGun.ZoomMagnificationsList.Length - 1);
            _gunHandle.CurrentGun.Zooming = _gunHandle.CurrentGun.IndexZoom > 0;
            SetZoomText();
        }

        private void SetZoomText()
        {
            _gunHandle = GunHandle.instance;
            zoomText.text = _gunHandle.CurrentGun.ZoomMagnificationsList[_gunHandle.CurrentGun.IndexZoom].ToString() + "x";
        }

        private void SetAimSliderMaxValue()
        {
            _gunHandle = GunHandle.instance;
            aimSlider.maxValue = _gunHandle.CurrentGun.ZoomMagnificationsList.Length - 1;
        }

        public void OnSliderChanged(Slider slider)
        {
            SetAimSliderMaxValue();
            _gunHandle.CurrentGun.IndexZoom = Mathf.Clamp((int)slider.value, 0, (int)slider.maxValue); 
            _gunHandle.CurrentGun.Zooming = _gunHandle.CurrentGun.IndexZoom > 0;
            SetZoomText();
        }
    }
}
