/*
 * Sets its Text to Words.low on enable and on each text refresh.
 */
namespace UI {

    public class LowText : BaseText {

        protected override void SetText() {
            _text.text = Words.low;
        }
    }
}
