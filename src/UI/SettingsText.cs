/*
 * Sets its Text to Words.settings on enable and on each text refresh.
 */
namespace UI {

    public class SettingsText : BaseText {
        protected override void SetText() {
            _text.text = Words.settings;
        }
    }
}
