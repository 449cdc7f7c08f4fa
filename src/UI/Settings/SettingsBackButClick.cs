/*
 * Turns a click on the settings back button into the matching settings event.
 */
namespace UI.Settings
{
    public class SettingsBackButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuSettingsBackButtonClick();
        }
    }
}
