/*
 * Sets its Text to Words.missions on enable and on each text refresh.
 */
namespace UI {

    public class MissionsText : BaseText {
        protected override void SetText() {
            _text.text = Words.missions;
        }
    }
}
