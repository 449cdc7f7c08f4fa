/*
 * Game description panel that shows itself each time it is enabled and hides on the description OK
 * event.
 */
using Game;
using UnityEngine;

namespace UI.GameScene
{
    public class DescriptionViewController : BaseViewController
    {
        private void OnEnable()
        {
            Show();
            EventManager.gameDescriptionOkButClick += Hide;
        }

        private void OnDisable()
        {
            EventManager.gameDescriptionOkButClick -= Hide;
        }

    }
}
