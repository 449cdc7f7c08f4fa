/*
 * Shows or hides a wait overlay by scaling its root to one or zero. The purchaser's show and close
 * wait events and the wait close button drive it.
 */
using UnityEngine;

public class WaitAlert : MonoBehaviour
{
    public Transform root;

    void Start()
    {
        // Starts hidden even if the root was saved at full scale.
        Close();
    }

    void OnEnable()
    {
        Purchaser.showWait += Show;
        Purchaser.closeWait += Close;
        WaitAlertClose.closeClick += Close;
    }

    void OnDisable()
    {
        Purchaser.showWait -= Show;
        Purchaser.closeWait -= Close;

        WaitAlertClose.closeClick -= Close;
    }

    void Show()
    {
        root.localScale = Vector3.one;
        Debug.Log("Show wait");
    }


    void Close()
    {
        root.localScale = Vector3.zero;
        Debug.Log("Close wait");
    }
}
