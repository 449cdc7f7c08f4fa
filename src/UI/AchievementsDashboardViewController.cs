/*
 * Achievements panel using the base fade show and hide unchanged.
 */
using UnityEngine;

namespace UI
{
    public class AchievementsDashboardViewController : BaseViewController
    {
    }
}
