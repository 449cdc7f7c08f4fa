/*
 * Highlights one of four upgrade blocks by animating scale and alpha. Enabling shows all four
 * highlighted with their upgrade lines on. Choosing one first dims and shrinks all four, hides
 * their lines and makes them clickable. It then brings the chosen block back up with its lines on
 * and clicking off. Highlighted blocks are set non-interactable in every path, so only dimmed ones
 * take clicks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI {

    public class UpgradeBlockSelector : MonoBehaviour {

        [System.Serializable]
        public class ViewItem {
            /// <summary>
            /// Fades and scales the block, and gates its clicks.
            /// </summary>
            public CanvasGroup cg;
            public List<GameObject> upgradeLines = new List<GameObject>();
        }

        [System.Serializable]
        public class SelectItem {
            /// <summary>
            /// Each pair gives the value for a dimmed block and for a highlighted one.
            /// </summary>
            public float unselected;
            public float selected;
        }

        public ViewItem bulletsBlock;
        public ViewItem foreendBlock;
        public ViewItem clipBlock;
        public ViewItem scopeBlock;

        public SelectItem scale;
        public SelectItem alpha;

        private void OnEnable() {
            SelectAll();
        }

        public void SelectBullets() {
            // Unselecting first resets all four, so the earlier choice is dimmed before this one
            // is raised.
            UnselectAll();
            // This second Animate on the same block cancels the shrink that UnselectAll just
            // started.
            Animate(bulletsBlock, scale.selected, alpha.selected, true);
            MakeInteractable(bulletsBlock, false);
        }

        public void SelectForeend() {
            UnselectAll();
            Animate(foreendBlock, scale.selected, alpha.selected, true);
            MakeInteractable(foreendBlock, false);
        }

        public void SelectClip() {
            UnselectAll();
            Animate(clipBlock, scale.selected, alpha.selected, true);
            MakeInteractable(clipBlock, false);
        }

        public void SelectScope() {
            UnselectAll();
            Animate(scopeBlock, scale.selected, alpha.selected, true);
            MakeInteractable(scopeBlock, false);
        }

        public void SelectAll() {
            Animate(bulletsBlock, scale.selected, alpha.selected, true);
            Animate(foreendBlock, scale.selected, alpha.selected, true);
            Animate(clipBlock, scale.selected, alpha.selected, true);
            Animate(scopeBlock, scale.selected, alpha.selected, true);

            MakeInteractable(bulletsBlock, false);
            MakeInteractable(foreendBlock, false);
            MakeInteractable(clipBlock, false);
            MakeInteractable(scopeBlock, false);
        }

        private void MakeInteractable(ViewItem item, bool interactable) {
            item.cg.interactable = interactable;
            item.cg.blocksRaycasts = interactable;
        }

        private void UnselectAll() {
            Animate(bulletsBlock, scale.unselected, alpha.unselected, false);
            Animate(foreendBlock, scale.unselected, alpha.unselected, false);
            Animate(clipBlock, scale.unselected, alpha.unselected, false);
            Animate(scopeBlock, scale.unselected, alpha.unselected, false);

            MakeInteractable(bulletsBlock, true);
            MakeInteractable(foreendBlock, true);
            MakeInteractable(clipBlock, true);
            MakeInteractable(scopeBlock, true);
        }

        private void Animate(ViewItem viewItem, float scaleTo, float alphaTo, bool upgradeLineEnabled) {
            // Cancelling tweens on the block's GameObject first, and starting from its current
            // scale and alpha, lets a new selection take over a running animation.
            LeanTween.cancel(viewItem.cg.gameObject);

            // Only localScale.x is read as the start value.
            AppUtilities.AnimateScale(viewItem.cg.gameObject, viewItem.cg.transform.localScale.x, scaleTo, 0.3f, 0f, LeanTweenType.easeOutSine);
            AppUtilities.AnimateAlpha(viewItem.cg, viewItem.cg.alpha, alphaTo, 0.3f, 0f, LeanTweenType.easeOutSine);

            foreach (GameObject upgradeLine in viewItem.upgradeLines) {
                upgradeLine.SetActive(upgradeLineEnabled);
            }
        }
    }
}
