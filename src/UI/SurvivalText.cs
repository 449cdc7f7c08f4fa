/*
 * Sets its Text to Words.survival on enable and on each text refresh.
 */
namespace UI {

    public class SurvivalText : BaseText {
        protected override void SetText() {
            _text.text = Words.survival;
        }
    }
}
