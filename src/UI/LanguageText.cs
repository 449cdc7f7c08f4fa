/*
 * Sets its Text to Words.language on enable and on each text refresh.
 */
namespace UI {

    public class LanguageText : BaseText {

        protected override void SetText() {
            _text.text = Words.language;
        }
    }
}
