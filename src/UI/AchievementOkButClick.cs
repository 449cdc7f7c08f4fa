/*
 * On click, tells Game.EventManager that showing the achievement of type achType is complete.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public class AchievementOkButClick : ButtonClick
    {
        public AchievementType achType;

        public override void OnClick()
        {
            Game.EventManager.SendAchievementShowingComplete(achType);
        }
    }
}
