/*
 * Sets its Text to Words.zombies_killed on enable and on each text refresh.
 */
namespace UI {

    public class ZombieKillsText : BaseText {
        protected override void SetText() {
            _text.text = Words.zombies_killed;
        }
    }
}
