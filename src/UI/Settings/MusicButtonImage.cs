/*
 * Shows the music button's on or off sprite. It reads the saved setting at Start, then follows the
 * music enable and disable events while the component is enabled.
 */
namespace UI.Settings
{
    public class MusicButtonImage : ButtonImage
    {
        void Start()
        {
            if (AppData.IsMusicEnabled())
            {
                SetEnabled();
            }
            else
            {
                SetDisabled();
            }
        }

        protected override void OnEnable()
        {
            EventManager.menuSettingsMusicButEnable += SetEnabled;
            EventManager.menuSettingsMusicButDisable += SetDisabled;
        }

        protected override void OnDisable()
        {
            EventManager.menuSettingsMusicButEnable -= SetEnabled;
            EventManager.menuSettingsMusicButDisable -= SetDisabled;
        }
    }
}
