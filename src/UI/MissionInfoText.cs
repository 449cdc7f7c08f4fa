/*
 * Sets its Text to Words.mission_objectives on enable and on each text refresh.
 */
namespace UI {

    public class MissionInfoText : BaseText {
        protected override void SetText() {
            _text.text = Words.mission_objectives;
        }
    }
}
