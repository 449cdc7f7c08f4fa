/*
 * Shows the sound button's on or off sprite. It reads the saved setting at Start, then follows the
 * sound enable and disable events while the component is enabled.
 */
namespace UI.Settings
{
    public class SoundButtonImage : ButtonImage
    {
        void Start()
        {
            if (AppData.IsSoundEnabled())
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
            EventManager.menuSettingsSoundButEnable += SetEnabled;
            EventManager.menuSettingsSoundButDisable += SetDisabled;
        }

        protected override void OnDisable()
        {
            EventManager.menuSettingsSoundButEnable -= SetEnabled;
            EventManager.menuSettingsSoundButDisable -= SetDisabled;
        }
    }
}
