/*
 * Forwards a click on the gold reward button to the event manager.
 */
namespace UI.Shop.Gold
{
    public class RewardButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendShopGoldRewardButtonClick();
        }
    }
}
