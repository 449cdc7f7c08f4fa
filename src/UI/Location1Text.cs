/*
 * Sets its Text to Words.night_city on enable and on each text refresh.
 */
namespace UI {

    public class Location1Text : BaseText {
        protected override void SetText() {
            _text.text = Words.night_city;
        }
    }
}
