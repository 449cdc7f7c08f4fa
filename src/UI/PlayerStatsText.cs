/*
 * Sets its Text to Words.player_stats on enable and on each text refresh.
 */
namespace UI {

    public class PlayerStatsText : BaseText {
        protected override void SetText() {
            _text.text = Words.player_stats;
        }
    }
}
