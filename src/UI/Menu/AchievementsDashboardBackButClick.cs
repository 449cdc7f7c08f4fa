/*
 * A click only raises the global achievements-dashboard back event.
 */
using UnityEngine;

namespace UI.Menu
{
    public class AchievementsDashboardBackButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuAchievementDashboardBackButClick();
        }
    }
}
