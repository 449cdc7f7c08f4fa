/*
 * Sets its Text to Words.mid on enable and on each text refresh.
 */
namespace UI {

    public class MediumText : BaseText {

        protected override void SetText() {
            _text.text = Words.mid;
        }
    }
}
