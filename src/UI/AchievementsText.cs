/*
 * Sets its Text to Words.achievements on enable and on each text refresh.
 */
namespace UI {

    public class AchievementsText : BaseText {
        protected override void SetText() {
            _text.text = Words.achievements;
        }
    }
}
