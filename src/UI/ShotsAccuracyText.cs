/*
 * Sets its Text to Words.shots_accuracy on enable and on each text refresh.
 */
namespace UI {

    public class ShotsAccuracyText : BaseText {
        protected override void SetText() {
            _text.text = Words.shots_accuracy;
        }
    }
}
