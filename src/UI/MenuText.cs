/*
 * Sets its Text to Words.menu on enable and on each text refresh.
 */
namespace UI {

    public class MenuText : BaseText {
        protected override void SetText() {
            _text.text = Words.menu;
        }
    }
}
