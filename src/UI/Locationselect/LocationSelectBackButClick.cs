/*
 * Back button of location select; clicking raises the location select back event.
 */
using UnityEngine;

namespace UI.Locationselect
{
    public class LocationSelectBackButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuLocationselectBackButtonClick();
        }
    }
}
