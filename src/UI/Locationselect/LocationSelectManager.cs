/*
 * Stores the chosen location here and in AppData, and toggles the start button. The button methods
 * cast viewController to LocationSelectViewController, so any other controller type there throws
 * InvalidCastException.
 */
using UnityEngine;

namespace UI.Locationselect
{
    public class LocationSelectManager : BaseManager
    {
        public LocationType currentLocation;

        public void SetLocation(LocationType location)
        {
            currentLocation = location;
            AppData.SetLocation(location);
        }

        public void ShowNextBut()
        {
            ((LocationSelectViewController)viewController).ShowStartButton();
        }

        public void HideNextBut()
        {
            ((LocationSelectViewController)viewController).HideStartButton();
        }
    }
}
