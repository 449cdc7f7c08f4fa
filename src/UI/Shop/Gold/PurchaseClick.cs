/*
 * Shows the gold amount for one purchase slot, and when clicked raises a static buy event that
 * carries that slot's id.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI.Shop.Gold
{
    public class PurchaseClick : MonoBehaviour, IPointerClickHandler
    {
        public int buyId;
        public Text countText;

        public delegate void BuyClick(int _id);

        public static event BuyClick buyClick;

        void Start()
        {
            // buyId indexes the purchase rewards list, so it must be within the list's bounds or
            // Start throws.
            countText.text = AppData.settings.goldShopSettings.purchasesGoldRewards[buyId].ToString();
        }

        #region IPointerClickHandler implementation

        public void OnPointerClick(PointerEventData eventData)
        {
            if (buyClick != null)
                buyClick(buyId);
        }

        #endregion
    }
}
