/*
 * Forwards a click on the gold shop tab to the event manager.
 */
using UnityEngine;

namespace UI.Shop
{
    public class GoldButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuShopGoldButtonClick();
        }
    }
}
