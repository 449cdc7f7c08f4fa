using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Snaps a horizontal ScrollRect to one of its content's evenly spaced children: after a drag
    /// to the nearest one, after GoToElement to the given one. Each snap raises elementSnapped
    /// with the element's 0-based index.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollRectSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        public float snapSpeed = 10f;

        public event Action<int> elementSnapped;

        private ScrollRect _scrollRect;
        private int _targetElement;
        private bool _dragging;

        /// <summary>
        /// Index of the last element, at least 1, so the normalized position of element i is
        /// i / lastIndex.
        /// </summary>
        private int lastIndex
        {
            get { return Mathf.Max(_scrollRect.content.childCount - 1, 1); }
        }

        private void Awake()
        {
            _scrollRect = GetComponent<ScrollRect>();
        }

        /// <summary>
        /// Eases toward the target on unscaled time while no finger drags the list.
        /// </summary>
        private void Update()
        {
            if (!_dragging)
            {
                _scrollRect.horizontalNormalizedPosition = Mathf.Lerp(_scrollRect.horizontalNormalizedPosition,
                    (float)_targetElement / lastIndex, snapSpeed * Time.unscaledDeltaTime);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            _dragging = true;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            _dragging = false;
            GoToElement(Mathf.RoundToInt(_scrollRect.horizontalNormalizedPosition * lastIndex));
        }

        /// <summary>
        /// The index is clamped to the content's children.
        /// </summary>
        public void GoToElement(int index)
        {
            _targetElement = Mathf.Clamp(index, 0, _scrollRect.content.childCount - 1);
            _scrollRect.StopMovement();

            if (elementSnapped != null)
                elementSnapped(_targetElement);
        }
    }
}
