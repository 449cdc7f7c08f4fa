/*
 * Raises zoomPlus on press, which AimController turns into one zoom step up.
 */
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public class ZoomPlusButClick : ButtonClick
    {
        public override void OnPress()
        {
            EventManager.SendZoomPlus();
        }
    }
}
