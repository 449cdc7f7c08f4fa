/*
 * Turns a click on the music button into the matching settings event.
 */
namespace UI.Settings
{
    public class MusicButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuSettingsMusicButtonClick();
        }
    }
}
