/*
 * Each frame, shows the store's localized price for product index id. The text is empty while
 * offline or before the purchaser is initialized.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Shop.Gold
{
    public class ShopTextLabel : MonoBehaviour
    {
        public int id;

        private Text label;

        // Use this for initialization
        void Start()
        {
            label = GetComponent<Text>();
        }

        // Update is called once per frame
        void Update()
        {
            // Both checks guard the product lookup; the order of the product list decides which
            // price an id shows.
            if (InternetChecker.internetOn && Purchaser.isInitialized)
            {
                label.text = Purchaser.m_Controller.products.all[id].metadata.localizedPriceString;
            }
            else
            {
                label.text = string.Empty;
            }
        }
    }
}
