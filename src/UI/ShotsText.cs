/*
 * Sets its Text to Words.total_shots on enable and on each text refresh.
 */
namespace UI {

    public class ShotsText : BaseText {
        protected override void SetText() {
            _text.text = Words.total_shots;
        }
    }
}
