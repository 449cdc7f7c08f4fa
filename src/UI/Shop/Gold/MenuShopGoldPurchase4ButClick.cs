/*
 * Sends the fourth gold purchase button's click to the event manager.
 */
using UnityEngine;

namespace UI.Shop.Gold{
public class MenuShopGoldPurchase4ButClick : ButtonClick
{
    public override void OnClick()
    {
        EventManager.SendShopGoldPurchase4ButtonClick();
    }
}
}
