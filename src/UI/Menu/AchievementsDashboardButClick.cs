/*
 * A click only raises the global event to open the achievements dashboard.
 */
using UnityEngine;

namespace UI.Menu
{
    public class AchievementsDashboardButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuAchievementDashboardButClick();
        }
    }
}
