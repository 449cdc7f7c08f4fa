/*
 * Sets its Text to Words.skyscrapers on enable and on each text refresh.
 */
namespace UI {

    public class Location3Text : BaseText {
        protected override void SetText() {
            _text.text = Words.skyscrapers;
        }
    }
}
