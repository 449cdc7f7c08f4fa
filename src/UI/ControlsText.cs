/*
 * Sets its Text to Words.controls on enable and on each text refresh.
 */
namespace UI {

    public class ControlsText : BaseText {
        
        protected override void SetText() {
            _text.text = Words.controls;
        }
    }
}
