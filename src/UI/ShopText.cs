/*
 * Sets its Text to Words.shop on enable and on each text refresh.
 */
namespace UI {

    public class ShopText : BaseText {
        protected override void SetText() {
            _text.text = Words.shop;
        }
    }
}
