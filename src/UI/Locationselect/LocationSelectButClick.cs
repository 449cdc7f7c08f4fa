/*
 * Sends the 1-based location id and scrolls to its 0-based element, so location 3 scrolls to
 * element 2.
 */
using UnityEngine;

namespace UI.Locationselect
{
    public class LocationSelectButClick : ButtonClick
    {
        public int locationId;
        public ScrollRectSnap scrollView;

        public override void OnClick()
        {
            EventManager.SendMenuLocationselectLocationButtonClick(locationId);
            scrollView.GoToElement(locationId-1);
        }
    }
}
