/*
 * OK button on the game description panel; its click raises the event that makes
 * DescriptionViewController hide.
 */
using Game;
using UI;
using UI.Achievement;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI.GameScene
{
    public class GameDescriptionOkButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendGameDescriptionOkButtonClick();
        }
    }
}
