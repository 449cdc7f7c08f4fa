/*
 * Sends the booster shop click event, carrying the booster type set on this button.
 */
namespace UI.Shop.Boosters
{
    public class BoosterButClick : ButtonClick
    {
        public BoosterType boosterType;

        public override void OnClick()
        {
            EventManager.SendShopBoosterButtonClick(boosterType);
        }
    }
}
