/*
 * Sets its Text to Words.advertisement on enable and on each text refresh.
 */
namespace UI {

    public class AdvertisementText : BaseText {
        protected override void SetText() {
            _text.text = Words.advertisement;
        }
    }
}
