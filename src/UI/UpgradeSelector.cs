/*
 * Points the SelectorBase slider at one of four upgrade buttons. Enabling resets the target to the
 * bullets button, and since OnEnable runs before Start and Update, the target is set before it is
 * read.
 */
using UnityEngine;

namespace UI {

    public class UpgradeSelector : SelectorBase {
        public RectTransform bulletsButton;
        public RectTransform foreendButton;
        public RectTransform clipButton;
        public RectTransform scopeButton;

        private void OnEnable() {
            SelectBullets();
        }

        public void SelectBullets() {
            _targetRectTransform = bulletsButton;
        }

        public void SelectForeend() {
            _targetRectTransform = foreendButton;
        }

        public void SelectClip() {
            _targetRectTransform = clipButton;
        }

        public void SelectScope() {
            _targetRectTransform = scopeButton;
        }
    }
}
