/*
 * Sets its Text to Words.missions_completed on enable and on each text refresh.
 */
namespace UI {

    public class MissionsCompletedText : BaseText {
        protected override void SetText() {
            _text.text = Words.missions_completed;
        }
    }
}
