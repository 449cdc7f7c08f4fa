/*
 * Lazily found singleton that hides or shows the logo overlay by setting the main canvas group's
 * alpha.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShowLogo : MonoBehaviour
{
    private static ShowLogo _instance;
    public static ShowLogo instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ShowLogo>();
                // The overlay is made invisible on the first lookup, so it stays hidden until Show
                // is called.
                if(_instance != null)
                {
                    _instance.mainCG.alpha = 0f;
                }
            }
            return _instance;
        }
    }

    public CanvasGroup mainCG;
    public CanvasGroup logoCG;


    public void Show()
    {
        mainCG.alpha = 1f;
    }
    public void Hide()
    {
        mainCG.alpha = 0f;
    }
}
