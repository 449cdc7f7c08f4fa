/*
 * Sets its Text to Words.story on enable and on each text refresh.
 */
namespace UI {

    public class StoryText : BaseText {
        protected override void SetText() {
            _text.text = Words.story;
        }
    }
}
