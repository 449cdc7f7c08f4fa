/*
 * Sends the second gold purchase button's click to the event manager.
 */
using UnityEngine;

namespace UI.Shop.Gold{
public class MenuShopGoldPurchase2ButClick : ButtonClick
{
    public override void OnClick()
    {
        EventManager.SendShopGoldPurchase2ButtonClick();
    }
}
}
