/*
 * Raises zoomMinus on press, which AimController turns into one zoom step down.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public class ZoomMinusButClick : ButtonClick
    {
        public override void OnPress()
        {
            EventManager.SendZoomMinus();
        }
    }
}
