/*
 * Turns the 0-based scroll index into a 1-based location id, so index 0 sends 1.
 */
using UnityEngine;

namespace UI.Locationselect
{
    public class LocationSelectEventSender : ScrollRectEventSender
    {
        public override void SendEvent(int index)
        {
            EventManager.SendMenuLocationselectSelect(index + 1);
        }
    }
}
