/*
 * Sets its Text to Words.destroyed_quarter on enable and on each text refresh.
 */
namespace UI {

    public class Location4Text : BaseText {
        protected override void SetText() {
            _text.text = Words.destroyed_quarter;
        }
    }
}
