/*
 * Shows popups one at a time. Each showPopup event queues the popup if it is absent and, if none
 * is on screen, shows the front one. Each popupShowingComplete event drops the front entry, hides
 * the popup it names and shows the next.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI {
    public class PopupWindowsViewController : MonoBehaviour {
        
        private bool isShowing;

        private BaseViewController _showingPopup;

        /// <summary>
        /// True while any popup is queued, including the one on screen.
        /// </summary>
        public bool isShowingPopupNow {
            get {
                return showQueue.Count > 0;
            }
        }

        public List<BaseViewController> showQueue = new List<BaseViewController>();

        private void Start() {
            
        }

        private void ShowPopup(BaseViewController popup) {
            if (!showQueue.Contains(popup)) {
                AddToQueue(popup);
            }

            ShowPopupUI();
        }

        private void OnEnable() {
            Game.EventManager.showPopup += ShowPopup;
            Game.EventManager.popupShowingComplete += ShowingComplete;
        }

        private void OnDisable() {
            Game.EventManager.showPopup -= ShowPopup;
            Game.EventManager.popupShowingComplete -= ShowingComplete;
        }

        private void ShowingComplete(BaseViewController popup) {
            if (showQueue.Count > 0) {
                // Removes the front entry, whichever popup was reported.
                showQueue.RemoveAt(0);
                isShowing = false;
            }

            popup.Hide();

            if (showQueue.Count > 0) {
                ShowPopupUI();
            }
        }

        private void ShowPopupUI() {
            // Stops a second request from calling Show on the popup already displayed.
            if (!isShowing) {
                isShowing = true;
                showQueue[0].Show();
            }
        }

        private void AddToQueue(BaseViewController popup) {
            showQueue.Add(popup);
        }
    }
}
