/*
 * Turns a click on the booster purchase cancel button into the matching shop event.
 */
namespace UI.Shop.Boosters
{
    public class BoosterBuyCancelButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendShopBoostersBuyCancelButtonClick();
        }
    }
}
