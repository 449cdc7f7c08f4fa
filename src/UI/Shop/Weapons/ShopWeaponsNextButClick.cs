namespace UI.Shop.Weapons
{
    /// <summary>
    /// Raises the click of the weapon shop's next-weapon button.
    /// </summary>
    public class ShopWeaponsNextButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendShopWeaponsNextButtonClick();
        }
    }
}
