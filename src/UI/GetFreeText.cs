/*
 * Sets its Text to Words.getFree on enable and on each text refresh.
 */
namespace UI {

    public class GetFreeText : BaseText {
        protected override void SetText() {
            _text.text = Words.getFree;
        }
    }
}
