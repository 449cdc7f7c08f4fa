/*
 * Sets its Text to Words.select_location on enable and on each text refresh.
 */
namespace UI {

    public class SelectLocationText : BaseText {
        protected override void SetText() {
            _text.text = Words.select_location;
        }
    }
}
