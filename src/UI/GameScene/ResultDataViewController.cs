/*
 * Shows one integer result followed by the ending suffix; for example, 85 with ending "%" shows
 * "85%". The text is blank from Start until a value is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameScene
{
    public class ResultDataViewController : MonoBehaviour
    {
        public Text text;
        public string ending = string.Empty;

		void Start ()
        {
            text.text = string.Empty;
		}

        public void SetValue(int value)
        {
            text.text = value.ToString() + ending;
        }
    }
}
