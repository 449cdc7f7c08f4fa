/*
 * Raises a static restore event when clicked. The object is scaled to zero on Start, so it stays
 * hidden unless its scale is changed elsewhere.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI.Shop.Gold
{
    public class RestorePurchasesClick : MonoBehaviour, IPointerClickHandler
    {
        public delegate void RestoreClick();

        public static event RestoreClick restoreClick;

        private void Start()
        {
            transform.localScale = Vector3.zero;
        }

        #region IPointerClickHandler implementation

        public void OnPointerClick(PointerEventData eventData)
        {
            if (restoreClick != null)
                restoreClick();
        }

        #endregion
    }
}
