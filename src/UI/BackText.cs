/*
 * Sets its Text to Words.back on enable and on each text refresh.
 */
namespace UI {

    public class BackText : BaseText {
        protected override void SetText() {
            _text.text = Words.back;
        }
    }
}
