/*
 * New-level popup's OK button; clicking raises the hide-new-level-window event.
 */
using UnityEngine;

namespace UI {
    public class NewLevelOkButClick : ButtonClick {
        
        public override void OnClick() {
            EventManager.SendHideNewLevelWindow();
        }
    }
}
