/*
 * Turns a click on the mission card's close button into the matching menu map event.
 */
namespace UI.Menu
{
    public class MissionCardCloseButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuMapMissionCardCloseButtonClick();
        }
    }
}
