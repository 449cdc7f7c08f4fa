/*
 * Back button for the map; clicking raises the map select back event.
 */
using UnityEngine;

namespace UI.Locationselect
{
    public class MapBackButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuMapselectBackButtonClick();
        }
    }
}
