/*
 * Shows Words.reward, a space, then the configured ending string.
 */
namespace UI {

    public class RewardText : BaseText {
        public string ending = string.Empty;

        protected override void SetText() {
            _text.text = Words.reward + " " + ending;
        }
    }
}
