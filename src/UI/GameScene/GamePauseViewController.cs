/*
 * Drives the pause popup from the three pause button events. Pausing asks the popup flow to show
 * it and freezes time. Resuming reports it finished and restores time. The menu path resumes
 * first, then waits for popups to clear before loading the menu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameScene {
    public class GamePauseViewController : BaseViewController {

        public PopupWindowsViewController popupWindowsViewController;
        
        private float _curTimeScale = 1;

        void OnEnable() {
            Hide();
            EventManager.gamePauseButClick += Pause;
            EventManager.gamePauseResumeButClick += Resume;
            EventManager.gamePauseMenuButClick += Menu;
        }

        void OnDisable() {
            EventManager.gamePauseButClick -= Pause;
            EventManager.gamePauseResumeButClick -= Resume;
            EventManager.gamePauseMenuButClick -= Menu;
        }

        private void Pause() {
            Game.EventManager.SendShowPopup(this);
            // Saves the scale before zeroing, so Resume restores whatever was in effect (for
            // example 0.5) rather than always 1.
            _curTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }

        private void Resume() {
            Game.EventManager.SendPopupShowingComplete(this);
            Time.timeScale = _curTimeScale;
        }

        private void Menu() {
            Resume();
            StartCoroutine(IEExitToMenu());
        }

        IEnumerator IEExitToMenu() {
            // Polls once per frame until the popup controller reports no popup showing, so the
            // scene load starts only after the close has finished.
            while (popupWindowsViewController.isShowingPopupNow) {
                yield return null;
            }
            AppData.LoadSceneAsync(SceneType.Menu);
            yield return null;
        }
    }
}
