/*
 * Shows and hides control hints for aiming, shooting, reloading and zooming in response to
 * EventManager events. Each hint pairs a graphic with stored left and right placements and a label
 * with left and right positions and alignments. The side is picked from AppData's
 * right-hand-controls setting. Under right-hand controls the aim hint goes left and the other
 * three go right; left-hand controls mirror this. Start hides all four once so none shows until
 * its show event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI {
    public class HintViewController : MonoBehaviour {
        
        [System.Serializable]
        public class UIItem {
            public RectTransform rectTransform;
            public TransformItem left;
            public TransformItem right;
            public CanvasGroup canvasGroup;

            public void Hide() {
                canvasGroup.alpha = 0;
                canvasGroup.interactable = false;
                canvasGroup.blocksRaycasts = false;
            }

            public void ShowLeft() {
                rectTransform.anchoredPosition = left.anchoredPosition;
                rectTransform.transform.localEulerAngles = left.rotation;
                // Only alpha is restored here; interactable and blocksRaycasts stay as Hide left
                // them.
                canvasGroup.alpha = 1;
            }

            public void ShowRight() {
                rectTransform.anchoredPosition = right.anchoredPosition;
                rectTransform.transform.localEulerAngles = right.rotation;
                canvasGroup.alpha = 1;
            }

            [System.Serializable]
            public class TransformItem {
                public Vector3 anchoredPosition;
                public Vector3 rotation;
                public Vector3 scale;
            }
        }
        
        [System.Serializable]
        public class UITextItem {
            public Text text;
            public RectTransform rectTransform;
            public Vector3 anchoredPositionLeft;
            public Vector3 anchoredPositionRight;

            public void SetLeft() {
                rectTransform.anchoredPosition = anchoredPositionLeft;
                text.alignment = TextAnchor.MiddleLeft;
            }
        
            public void SetRight() {
                rectTransform.anchoredPosition = anchoredPositionRight;
                text.alignment = TextAnchor.MiddleRight;
            }
        }
        
        [Header("Aiming")]
        public UITextItem aimText;
        public UIItem aimHint;
        
        [Header("Shooting")]
        public UITextItem shootText;
        public UIItem shootHint;
        
        [Header("Reloading")]
        public UITextItem reloadText;
        public UIItem reloadHint;
        
        [Header("Zooming")]
        public UITextItem zoomText;
        public UIItem zoomHint;
        
        /// <summary>
        /// Runs as a coroutine: the four hides happen on the first frame, then it yields once and
        /// ends. OnEnable subscribes before Start, so a show event raised before the first frame is
        /// undone here.
        /// </summary>
        private IEnumerator Start() {
            HideAimHint();
            HideShootHint();
            HideReloadHint();
            HideZoomHint();
            yield return null;
        }
        
        private void OnEnable() {
            // Each subscription is paired with a removal in OnDisable, so a disabled view receives
            // no hint events.
            EventManager.showAimHint += ShowAimHint;
            EventManager.hideAimHint += HideAimHint;
            EventManager.showShootHint += ShowShootHint;
            EventManager.hideShootHint += HideShootHint;
            EventManager.showReloadHint += ShowReloadHint;
            EventManager.hideReloadHint += HideReloadHint;
            EventManager.showZoomHint += ShowZoomHint;
            EventManager.hideZoomHint += HideZoomHint;
        }

        private void OnDisable() {
            EventManager.showAimHint -= ShowAimHint;
            EventManager.hideAimHint -= HideAimHint;
            EventManager.showShootHint -= ShowShootHint;
            EventManager.hideShootHint -= HideShootHint;
            EventManager.showReloadHint -= ShowReloadHint;
            EventManager.hideReloadHint -= HideReloadHint;
            EventManager.showZoomHint -= ShowZoomHint;
            EventManager.hideZoomHint -= HideZoomHint;
        }

        private void HideAimHint() {
            aimHint.Hide();
        }
        
        private void ShowAimHint() {
            // Aim uses the left side under right-hand controls, the opposite of shoot, reload and
            // zoom.
            if (AppData.IsRightHandControls()) {
                aimHint.ShowLeft();
                aimText.SetLeft();
            }
            else {
                aimHint.ShowRight();
                aimText.SetRight();
            }
        }
        
        private void HideShootHint() {
            shootHint.Hide();
        }
        
        private void ShowShootHint() {
            // Shoot, reload and zoom share this mapping: right side under right-hand controls,
            // left otherwise.
            if (AppData.IsRightHandControls()) {
                shootHint.ShowRight();
                shootText.SetRight();
            }
            else {
                shootHint.ShowLeft();
                shootText.SetLeft();
            }
        }
        
        private void HideReloadHint() {
            reloadHint.Hide();
        }
        
        private void ShowReloadHint() {
            // The setting is read on every show, so a change takes effect the next time a hint
            // appears.
            if (AppData.IsRightHandControls()) {
                reloadHint.ShowRight();
                reloadText.SetRight();
            }
            else {
                reloadHint.ShowLeft();
                reloadText.SetLeft();
            }
        }
        
        private void HideZoomHint() {
            zoomHint.Hide();
        }
        
        private void ShowZoomHint() {
            if (AppData.IsRightHandControls()) {
                zoomHint.ShowRight();
                zoomText.SetRight();
            }
            else {
                zoomHint.ShowLeft();
                zoomText.SetLeft();
            }
        }
    }
}
