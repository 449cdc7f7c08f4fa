/*
 * Sets its Text to Words.start on enable and on each text refresh.
 */
namespace UI {

    public class StartText : BaseText {
        protected override void SetText() {
            _text.text = Words.start;
        }
    }
}
