/*
 * Sets its Text to Words.select_game_mode on enable and on each text refresh.
 */
namespace UI {

    public class SelectGameModeText : BaseText {
        protected override void SetText() {
            _text.text = Words.select_game_mode;
        }
    }
}
