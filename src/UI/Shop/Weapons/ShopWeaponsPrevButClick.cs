namespace UI.Shop.Weapons
{
    /// <summary>
    /// Raises the click of the weapon shop's previous-weapon button.
    /// </summary>
    public class ShopWeaponsPrevButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendShopWeaponsPrevButtonClick();
        }
    }
}
