/*
 * Forwards a click on the shop's back button to the event manager.
 */
using UnityEngine;

namespace UI.Shop
{
    public class ShopBackButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuShopBackButtonClick();
        }
    }
}
