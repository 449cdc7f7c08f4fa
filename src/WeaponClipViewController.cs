/*
 * Ammo label that shows "bullets/clipSize", such as "7/30", on each weaponClipUpdate event while
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponClipViewController : MonoBehaviour
{
    public Text text;
    public GunHandle gunHandle;

    private void OnEnable()
    {
        Game.EventManager.weaponClipUpdate += UpdateView;
    }
    private void OnDisable()
    {
        Game.EventManager.weaponClipUpdate -= UpdateView;
    }

    private void UpdateView(int bullets, int clipSize)
    {
        text.text = bullets.ToString() + "/" + clipSize.ToString();
    }
}
