/*
 * Base for labels that take their Text from Words. Awake caches the Text component; while enabled,
 * the label subscribes to updateAllText and refreshes immediately.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI {

    public abstract class BaseText : MonoBehaviour {
        protected Text _text;

        protected abstract void SetText();

        protected void Awake() {
            _text = GetComponent<Text>();
        }

        protected virtual void OnEnable() {
            EventManager.updateAllText += SetText;
            SetText();
        }

        protected virtual void OnDisable() {
            EventManager.updateAllText -= SetText;
        }
    }
}
