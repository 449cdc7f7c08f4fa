/*
 * Turns a click on the low quality button into the matching settings event.
 */
namespace UI.Settings
{
    public class LowQualityButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuSettingsQualityLowButtonClick();
        }
    }
}
