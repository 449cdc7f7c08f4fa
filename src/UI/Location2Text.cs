/*
 * Sets its Text to Words.street on enable and on each text refresh.
 */
namespace UI {

    public class Location2Text : BaseText {
        protected override void SetText() {
            _text.text = Words.street;
        }
    }
}
