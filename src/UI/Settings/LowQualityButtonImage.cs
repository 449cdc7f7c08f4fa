/*
 * Swaps the low quality button's sprite on the low quality enable and disable events, subscribing
 * only while the component is enabled.
 */
namespace UI.Settings
{
    public class LowQualityButtonImage : ButtonImage
    {
        protected override void OnEnable()
        {
            EventManager.menuSettingsQualityLowButEnable += SetEnabled;
            EventManager.menuSettingsQualityLowButDisable += SetDisabled;
        }

        protected override void OnDisable()
        {
            EventManager.menuSettingsQualityLowButEnable -= SetEnabled;
            EventManager.menuSettingsQualityLowButDisable -= SetDisabled;
        }
    }
}
