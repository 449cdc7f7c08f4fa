/*
 * Announces a click on the shop's weapons button through EventManager.
 */
namespace UI.Shop
{
    public class WeaponsButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuShopWeaponsButtonClick();
        }
    }
}
