/*
 * Turns a click on the high quality button into the matching settings event.
 */
namespace UI.Settings
{
    public class HighQualityButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuSettingsQualityHighButtonClick();
        }
    }
}
