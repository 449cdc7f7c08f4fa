/*
 * Swaps the high quality button's sprite on the high quality enable and disable events,
 * subscribing only while the component is enabled.
 */
namespace UI.Settings
{
    public class HighQualityButtonImage : ButtonImage
    {
        protected override void OnEnable()
        {
            EventManager.menuSettingsQualityHighButEnable += SetEnabled;
            EventManager.menuSettingsQualityHighButDisable += SetDisabled;
        }

        protected override void OnDisable()
        {
            EventManager.menuSettingsQualityHighButEnable -= SetEnabled;
            EventManager.menuSettingsQualityHighButDisable -= SetDisabled;
        }
    }
}
