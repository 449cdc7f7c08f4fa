/*
 * Sets its Text to Words.high on enable and on each text refresh.
 */
namespace UI {

    public class HighText : BaseText {

        protected override void SetText() {
            _text.text = Words.high;
        }
    }
}
