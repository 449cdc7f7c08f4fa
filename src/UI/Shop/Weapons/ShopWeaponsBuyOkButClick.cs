namespace UI.Shop.Weapons
{
    /// <summary>
    /// Raises the click of the weapon shop's buy popup OK button.
    /// </summary>
    public class ShopWeaponsBuyOkButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendShopWeaponsBuyOkButtonClick();
        }
    }
}
