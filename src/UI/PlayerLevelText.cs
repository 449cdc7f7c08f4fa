/*
 * Sets its Text to Words.level on enable and on each text refresh.
 */
namespace UI {

    public class PlayerLevelText : BaseText {
        protected override void SetText() {
            _text.text = Words.level;
        }
    }
}
