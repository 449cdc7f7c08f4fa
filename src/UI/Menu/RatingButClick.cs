/*
 * Rating button in the menu; clicking raises the rating event.
 */
using UnityEngine;

namespace UI.Menu
{
    public class RatingButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuRatingButtonClick();
        }
    }
}
