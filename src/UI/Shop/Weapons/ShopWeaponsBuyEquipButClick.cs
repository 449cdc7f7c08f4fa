namespace UI.Shop.Weapons
{
    /// <summary>
    /// Raises the click of the weapon shop's Buy/Equip button.
    /// </summary>
    public class ShopWeaponsBuyEquipButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendShopWeaponsBuyEquipButtonClick();
        }
    }
}
