/*
 * Click handler for the get-free offer button, configured with an offer type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI {

    public class OfferGetFreeButClick : ButtonClick {
        public OfferType offerType;

        public override void OnClick() {
        }
    }
}
