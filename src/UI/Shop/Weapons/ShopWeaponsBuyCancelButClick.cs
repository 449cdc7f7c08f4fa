namespace UI.Shop.Weapons
{
    /// <summary>
    /// Raises the click of the weapon shop's buy popup cancel button.
    /// </summary>
    public class ShopWeaponsBuyCancelButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendShopWeaponsBuyCancelButtonClick();
        }
    }
}
