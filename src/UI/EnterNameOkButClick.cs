/*
 * Raises nameEnterComplete, which EnterNameViewController handles by saving and closing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public class EnterNameOkButClick : ButtonClick
    {
        
        public override void OnClick()
        {
            EventManager.SendNameEnterComplete();
        }
    }
}
