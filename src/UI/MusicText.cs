/*
 * Sets its Text to Words.music on enable and on each text refresh.
 */
namespace UI {

    public class MusicText : BaseText {

        protected override void SetText() {
            _text.text = Words.music;
        }
    }
}
