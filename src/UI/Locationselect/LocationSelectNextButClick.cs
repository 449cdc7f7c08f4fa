/*
 * Next button of location select; clicking raises the location select next-button event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI.Locationselect
{
    public class LocationSelectNextButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuLocationselectNextButtonClick();
        }
    }
}
