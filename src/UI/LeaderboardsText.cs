/*
 * Sets its Text to Words.leaderboards on enable and on each text refresh.
 */
namespace UI {

    public class LeaderboardsText : BaseText {
        protected override void SetText() {
            _text.text = Words.leaderboards;
        }
    }
}
