/*
 * Sends the first gold purchase button's click to the event manager.
 */
using UnityEngine;

namespace UI.Shop.Gold
{
    public class MenuShopGoldPurchase1ButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendShopGoldPurchase1ButtonClick();
        }
    }
}
