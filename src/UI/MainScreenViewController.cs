/*
 * Slides the game HUD pieces in from off-screen positions: look pad, top bar, aim bar, shot and
 * reload buttons, and voice bar. Start snaps every piece to its hidden position and places the
 * voice label. The mission-start event then shows all of them, and separate EventManager events
 * show or hide single pieces. AppData's right-hand-controls setting picks each piece's left or
 * right layout: the look pad and voice bar use left under right-hand controls, the other four
 * right, mirrored otherwise. Hiding is an instant jump; showing tweens one axis over one second.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI {
    public class MainScreenViewController : MonoBehaviour {

        [Serializable]
        public class UIItem {
            public RectTransform rectTransform;
            public Vector3 defaultAnchoredPositionLeft;
            public Vector3 defaultAnchoredPositionRight;
            public Vector3 hiddenAnchoredPositionLeft;
            public Vector3 hiddenAnchoredPositionRight;
            public CanvasGroup canvasGroup;

            public void HideLeft() {
                // An instant jump with no tween; if a show tween is still running, its later
                // updates overwrite the animated axis until it ends.
                rectTransform.anchoredPosition = hiddenAnchoredPositionLeft;
            }
        
            public void HideRight() {
                rectTransform.anchoredPosition = hiddenAnchoredPositionRight;
            }
        
            public void ShowLeft(AnimDirection direction) {
                switch (direction) {
                    case AnimDirection.Horizontal:
                        // Tweens only x from the hidden to the shown value over one second,
                        // keeping the current y each step; e.g. hidden x -300 to default x 100
                        // moves the piece 400 units right.
                        LeanTween.value(rectTransform.gameObject, (x) => {
                            rectTransform.anchoredPosition = new Vector3(x, rectTransform.anchoredPosition.y);
                        }, hiddenAnchoredPositionLeft.x, defaultAnchoredPositionLeft.x, 1)
                            .setEase(LeanTweenType.easeInOutSine);
                        break;
                    case AnimDirection.Vertical:
                        // Same as the horizontal case but on y; x stays where it already is, which
                        // after a hide is the hidden x.
                        LeanTween.value(rectTransform.gameObject, (y) => {
                            rectTransform.anchoredPosition = new Vector3(rectTransform.anchoredPosition.x, y);
                        }, hiddenAnchoredPositionLeft.y, defaultAnchoredPositionLeft.y, 1)
                            .setEase(LeanTweenType.easeInOutSine);
                        break;
                }
            }
        
            /// <summary>
            /// Mirror of ShowLeft using the right-side positions; the tween always starts from the
            /// hidden value, whatever the current position.
            /// </summary>
            public void ShowRight(AnimDirection direction) {
                switch (direction) {
                    case AnimDirection.Horizontal:
                        LeanTween.value(rectTransform.gameObject, (x) => {
                            rectTransform.anchoredPosition = new Vector3(x, rectTransform.anchoredPosition.y);
                        }, hiddenAnchoredPositionRight.x, defaultAnchoredPositionRight.x, 1)
                            .setEase(LeanTweenType.easeInOutSine);
                        break;
                    case AnimDirection.Vertical:
                        LeanTween.value(rectTransform.gameObject, (y) => {
                            rectTransform.anchoredPosition = new Vector3(rectTransform.anchoredPosition.x, y);
                        }, hiddenAnchoredPositionRight.y, defaultAnchoredPositionRight.y, 1)
                            .setEase(LeanTweenType.easeInOutSine);
                        break;
                }
            }
        }

        [Serializable]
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

        public UITextItem voiceText;
        public UIItem lookPad;
        public UIItem topBar;
        public UIItem aimBar;
        public UIItem shotButton;
        public UIItem reloadButton;
        public UIItem voiceBar;
        
        private void Start() {
            HideLookPad();
            HideTopBar();
            HideAimBar();
            HideShotBut();
            HideReloadBut();
            HideVoiceBar();
            // The voice label goes left under right-hand controls, on the same side as the voice
            // bar.
            SetVoiceTextPosition();
        }

        private void OnEnable() {
            // Mission start is the only event that shows every piece, and the only way the look
            // pad is shown, since it has no separate show or hide event.
            Game.EventManager.missionStart += ShowAll;
            EventManager.showTopBar += ShowTopBar;
            EventManager.hideTopBar += HideTopBar;
            EventManager.showAimBar += ShowAimBar;
            EventManager.hideAimBar += HideAimBar;
            EventManager.showShotBut += ShowShotBut;
            EventManager.hideShotBut += HideShotBut;
            EventManager.showReloadBut += ShowReloadBut;
            EventManager.hideReloadBut += HideReloadBut;
            EventManager.showVoiceBar += ShowVoiceBar;
            EventManager.hideVoiceBar += HideVoiceBar;
        }

        private void OnDisable() {
            Game.EventManager.missionStart -= ShowAll;
            EventManager.showTopBar -= ShowTopBar;
            EventManager.hideTopBar -= HideTopBar;
            EventManager.showAimBar -= ShowAimBar;
            EventManager.hideAimBar -= HideAimBar;
            EventManager.showShotBut -= ShowShotBut;
            EventManager.hideShotBut -= HideShotBut;
            EventManager.showReloadBut -= ShowReloadBut;
            EventManager.hideReloadBut -= HideReloadBut;
            EventManager.showVoiceBar -= ShowVoiceBar;
            EventManager.hideVoiceBar -= HideVoiceBar;
        }
        
        /// <summary>
        /// Each piece starts its own one-second tween, so all six slide in together.
        /// </summary>
        void ShowAll() {
            ShowLookPad();
            ShowTopBar();
            ShowAimBar();
            ShowShotBut();
            ShowReloadBut();
            ShowVoiceBar();
        }

        private void SetVoiceTextPosition() {
            if (AppData.IsRightHandControls()) {
                voiceText.SetLeft();
            }
            else {
                voiceText.SetRight();
            }
        }

        private void HideLookPad() {
            // The look pad uses the left layout under right-hand controls, mirroring the top bar,
            // aim bar and buttons.
            if (AppData.IsRightHandControls()) {
                lookPad.HideLeft();
            }
            else {
                lookPad.HideRight();
            }
        }

        private void ShowLookPad() {
            if (AppData.IsRightHandControls()) {
                lookPad.ShowLeft(AnimDirection.Horizontal);
            }
            else {
                lookPad.ShowRight(AnimDirection.Horizontal);
            }
        }

        private void HideTopBar() {
            // The setting is read on every call, so if it changes between a hide and a show the
            // piece moves from one side's layout to the other.
            if (AppData.IsRightHandControls()) {
                topBar.HideRight();
            }
            else {
                topBar.HideLeft();
            }
        }

        private void ShowTopBar() {
            if (AppData.IsRightHandControls()) {
                // The top bar and the shot and reload buttons slide vertically; the look pad, aim
                // bar and voice bar slide horizontally.
                topBar.ShowRight(AnimDirection.Vertical);
            }
            else {
                topBar.ShowLeft(AnimDirection.Vertical);
            }
        }

        private void HideAimBar() {
            if (AppData.IsRightHandControls()) {
                aimBar.HideRight();
            }
            else {
                aimBar.HideLeft();
            }
        }

        private void ShowAimBar() {
            if (AppData.IsRightHandControls()) {
                aimBar.ShowRight(AnimDirection.Horizontal);
            }
            else {
                aimBar.ShowLeft(AnimDirection.Horizontal);
            }
        }

        private void HideVoiceBar() {
            // The voice bar follows the look pad: left layout under right-hand controls.
            if (AppData.IsRightHandControls()) {
                voiceBar.HideLeft();
            }
            else {
                voiceBar.HideRight();
            }
        }

        private void ShowVoiceBar() {
            if (AppData.IsRightHandControls()) {
                voiceBar.ShowLeft(AnimDirection.Horizontal);
            }
            else {
                voiceBar.ShowRight(AnimDirection.Horizontal);
            }
        }

        private void HideShotBut() {
            if (AppData.IsRightHandControls()) {
                shotButton.HideRight();
            }
            else {
                shotButton.HideLeft();
            }
        }

        private void ShowShotBut() {
            if (AppData.IsRightHandControls()) {
                shotButton.ShowRight(AnimDirection.Vertical);
            }
            else {
                shotButton.ShowLeft(AnimDirection.Vertical);
            }
        }

        private void HideReloadBut() {
            if (AppData.IsRightHandControls()) {
                reloadButton.HideRight();
            }
            else {
                reloadButton.HideLeft();
            }
        }

        private void ShowReloadBut() {
            if (AppData.IsRightHandControls()) {
                reloadButton.ShowRight(AnimDirection.Vertical);
            }
            else {
                reloadButton.ShowLeft(AnimDirection.Vertical);
            }
        }
    }
}
