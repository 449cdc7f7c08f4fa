/*
 * Swaps the medium quality button's sprite on the medium quality enable and disable events,
 * subscribing only while the component is enabled.
 */
namespace UI.Settings
{
    public class MidQualityButtonImage : ButtonImage
    {
        protected override void OnEnable()
        {
            EventManager.menuSettingsQualityMidButEnable += SetEnabled;
            EventManager.menuSettingsQualityMidButDisable += SetDisabled;
        }

        protected override void OnDisable()
        {
            EventManager.menuSettingsQualityMidButEnable -= SetEnabled;
            EventManager.menuSettingsQualityMidButDisable -= SetDisabled;
        }
    }
}
