/*
 * Sets its Text to Words.day_city on enable and on each text refresh.
 */
namespace UI {

    public class Location5Text : BaseText {
        protected override void SetText() {
            _text.text = Words.day_city;
        }
    }
}
