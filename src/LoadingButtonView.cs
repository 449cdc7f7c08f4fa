/*
 * Shows a percentage as an image fill clamped to 0–1 (45 gives 0.45) and as the upper-cased
 * loading word with the number.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingButtonView : MonoBehaviour
{
    public Image buttonImage;
    public Text loadingText;

    private void Awake()
    {

    }

    public void SetValue(int percent)
    {
        buttonImage.fillAmount = Mathf.Clamp01((float)percent / 100);
        loadingText.text = string.Format("{0}...{1}%", Words.loading.ToUpper(), percent.ToString());
    }
}
