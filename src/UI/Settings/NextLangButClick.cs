/*
 * Turns a click on the next language button into the matching settings event.
 */
namespace UI.Settings
{
    public class NextLangButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuSettingsNextLanguage();
        }
    }
}
