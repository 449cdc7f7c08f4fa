/*
 * Turns a click on the sound button into the matching settings event.
 */
namespace UI.Settings
{
    public class SoundButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuSettingsSoundButtonClick();
        }
    }
}
