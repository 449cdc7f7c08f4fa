/*
 * Shows an alert by scaling its root to one and hides it by scaling to zero. The purchaser's
 * no-internet event and the close button's event drive it.
 */
using UnityEngine;

public class NoInternetAlert : MonoBehaviour
{
    public Transform root;

    // Use this for initialization
    private void Start()
    {
        root.localScale = Vector3.zero;
    }


    private void OnEnable()
    {
        // Handlers are attached only while the object is enabled, so a disabled alert ignores both
        // events.
        Purchaser.showNoInternet += Show;
        NoInternetAlertClose.closeClick += Close;
    }

    private void OnDisable()
    {
        Purchaser.showNoInternet -= Show;
        NoInternetAlertClose.closeClick -= Close;
    }

    private void Show()
    {
        root.localScale = Vector3.one;
    }

    private void Close()
    {
        root.localScale = Vector3.zero;
    }
}
