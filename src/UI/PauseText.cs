/*
 * Sets its Text to Words.pause on enable and on each text refresh.
 */
namespace UI {

    public class PauseText : BaseText {
        protected override void SetText() {
            _text.text = Words.pause;
        }
    }
}
