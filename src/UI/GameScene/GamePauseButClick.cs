/*
 * Pause button that hides itself in tutorial missions and otherwise raises the pause event when
 * clicked.
 */
using UnityEngine;

namespace UI.GameScene {
    public class GamePauseButClick : ButtonClick {

        void Start() {
            gameObject.SetActive(AppData.GetCurrentMissionCard().type != MissionType.Tutorial);
        }
        
        public override void OnClick() {
            EventManager.SendGamePauseButtonClick();
        }
    }
}
