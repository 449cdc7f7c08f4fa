/*
 * Shop button in the menu; clicking raises the shop event.
 */
using UnityEngine;

namespace UI.Menu
{
    public class ShopButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuShopButtonClick();
        }
    }
}
