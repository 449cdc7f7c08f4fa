/*
 * Turns a click on the medium quality button into the matching settings event.
 */
namespace UI.Settings
{
    public class MidQualityButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuSettingsQualityMidButtonClick();
        }
    }
}
