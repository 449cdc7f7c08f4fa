/*
 * Sends the third gold purchase button's click to the event manager.
 */
using UnityEngine;

namespace UI.Shop.Gold{
public class MenuShopGoldPurchase3ButClick : ButtonClick
{
    public override void OnClick()
    {
        EventManager.SendShopGoldPurchase3ButtonClick();
    }
}
}
