/*
 * On click, reports the configured offer type's showing as complete, which closes that offer
 * without a reward.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI {

    public class OfferCloseButClick : ButtonClick {
        public OfferType offerType;

        public override void OnClick() {
            Game.EventManager.SendOfferShowingComplete(offerType);
        }
    }
}
