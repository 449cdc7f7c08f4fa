/*
 * Sets its Text to Words.resume on enable and on each text refresh.
 */
namespace UI {

    public class ResumeText : BaseText {
        protected override void SetText() {
            _text.text = Words.resume;
        }
    }
}
