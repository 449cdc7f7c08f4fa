/*
 * Sets its Text to Words.graphics_quality on enable and on each text refresh.
 */
namespace UI {

    public class GraphicsQualityText : BaseText {

        protected override void SetText() {
            _text.text = Words.graphics_quality;
        }
    }
}
