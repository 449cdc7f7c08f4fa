/*
 * Slides its own RectTransform horizontally toward the target's x each frame and keeps its own y;
 * subclasses must set the target before the first Update.
 */
using UnityEngine;

namespace UI {

    public abstract class SelectorBase : MonoBehaviour {
        protected RectTransform _rectTransform;
        protected RectTransform _targetRectTransform;

        protected virtual void Start() {
            _rectTransform = GetComponent<RectTransform>();
        }

        protected virtual void Update() {
            // At 60 fps the factor is about 0.17, covering a sixth of the remaining gap per frame.
            _rectTransform.anchoredPosition = Vector2.Lerp(_rectTransform.anchoredPosition, new Vector2(_targetRectTransform.anchoredPosition.x, _rectTransform.anchoredPosition.y), 10 * Time.deltaTime);
        }
    }
}
