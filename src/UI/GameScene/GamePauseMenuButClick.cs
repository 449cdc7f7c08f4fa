/*
 * Pause menu's menu button; each click only raises the pause-menu event.
 */
using UnityEngine;

namespace UI.GameScene {
    public class GamePauseMenuButClick : ButtonClick {

        public override void OnClick() {
            EventManager.SendGamePauseMenuButtonClick();
        }
    }
}
