/*
 * Turns a click on this object into a static close event, which the wait alert listens to.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WaitAlertClose : MonoBehaviour, IPointerClickHandler
{
    public static WaitAlertClose instance;

    public delegate void CloseClick();

    public static event CloseClick closeClick;

    void Awake()
    {
        // Keeps the most recently awakened instance in the static field.
        instance = this;
    }

    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        if (closeClick != null)
            closeClick();
    }

    #endregion
}
