/*
 * Pause menu's resume button; each click only raises the resume event.
 */
using UnityEngine;

namespace UI.GameScene {
    public class GamePauseResumeButClick : ButtonClick {

        public override void OnClick() {
            EventManager.SendGamePauseResumeButtonClick();
        }
    }
}
