/*
 * Turns a click on the previous language button into the matching settings event.
 */
namespace UI.Settings
{
    public class PrevLangButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuSettingsPrevLanguage();
        }
    }
}
