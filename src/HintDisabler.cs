/*
 * Turns a pointer press on this object into the EventManager hide event that matches hintType. A
 * hintType value with no case below sends nothing.
 */
using UI;
using UI.Tutorial;
using UnityEngine;
using UnityEngine.EventSystems;

public class HintDisabler : MonoBehaviour, IPointerDownHandler
{
    public HintType hintType;
    /// <summary>
    /// This fires on press, not on release, because it implements IPointerDownHandler. Every press
    /// sends the event again.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        switch(hintType)
        {
            case HintType.Aiming:
                EventManager.SendHideAimHint();
                break;
            case HintType.Reloading:
                EventManager.SendHideReloadHint();
                break;
            case HintType.Shooting:
                EventManager.SendHideShootHint();
                break;
            case HintType.Zooming:
                EventManager.SendHideZoomHint();
                break;
        }
    }
}
