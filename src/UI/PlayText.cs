/*
 * Sets its Text to Words.play on enable and on each text refresh.
 */
namespace UI {

    public class PlayText : BaseText {
        protected override void SetText() {
            _text.text = Words.play;
        }
    }
}
