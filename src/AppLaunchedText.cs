/*
 * Drives a UI label that shows a launch text followed by a seconds count. It also holds a banner
 * flag that Awake sets and a separate method clears.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AppLaunchedText : MonoBehaviour
{
    public Text label;
    private bool showBannerInTheEnd;

    // Use this for initialization
    private void Awake()
    {
        showBannerInTheEnd = true;
    }

    private void DisableShowBannerInTheEnd()
    {
        showBannerInTheEnd = false;
    }

    private IEnumerator MyUpdate()
    {
        int secondsLeft = 10;
        while (true)
        {
            label.text = Words_Template.app_launch + " " + secondsLeft;
            // Stops after showing 1, so the label reads 10 down to 1, one second apart.
            if (secondsLeft < 2)
                break;

            secondsLeft--;
            yield return new WaitForSeconds(1);
        }
    }

    private void StartGameScene(bool showBanner)
    {
    }
}
