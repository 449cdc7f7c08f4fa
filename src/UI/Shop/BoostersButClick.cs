/*
 * Forwards a click on the boosters shop tab to the event manager.
 */
using UnityEngine;

namespace UI.Shop
{
    public class BoostersButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuShopBoostersButtonClick();
        }
    }
}
