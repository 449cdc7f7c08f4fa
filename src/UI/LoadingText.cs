/*
 * Sets its Text to Words.loading on enable and on each text refresh.
 */
namespace UI {

    public class LoadingText : BaseText {
        protected override void SetText() {
            _text.text = Words.loading;
        }
    }
}
