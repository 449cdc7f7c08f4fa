/*
 * Turns a click on the booster purchase confirm button into the matching shop event.
 */
namespace UI.Shop.Boosters
{
    public class BoosterBuyOkButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendShopBoostersBuyOkButtonClick();
        }
    }
}
