/*
 * Turns a click on the mission card's start button into the matching menu map event.
 */
namespace UI.Menu
{
    public class MissionCardStartButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuMapMissionCardStartButtonClick();
        }
    }
}
