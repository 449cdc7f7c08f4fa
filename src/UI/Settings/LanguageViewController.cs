/*
 * Shows the flag sprite whose name in the atlas equals the language string passed in.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

namespace UI.Settings
{
    public class LanguageViewController : MonoBehaviour
    {
        public Image flagImage;
        public SpriteAtlas atlas;

        public void SetLangIcon(string spriteName)
        {
            flagImage.sprite = atlas.GetSprite(spriteName);
        }
    }
}
