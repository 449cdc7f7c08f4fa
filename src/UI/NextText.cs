/*
 * Sets its Text to Words.next on enable and on each text refresh.
 */
namespace UI {

    public class NextText : BaseText {
        protected override void SetText() {
            _text.text = Words.next;
        }
    }
}
