/*
 * Handles the result popup's OK button by raising the result-OK event, then reporting the assigned
 * popup as finished.
 */
using UnityEngine;

namespace UI {
    public class GameResultOkButClick : ButtonClick {

        public BaseViewController viewController;
        
        public override void OnClick() {
            EventManager.SendGameResultOkButtonClick();
            Game.EventManager.SendPopupShowingComplete(viewController);
        }
    }
}
