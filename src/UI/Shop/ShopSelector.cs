/*
 * Picks which shop tab button the base selector targets and resets to the weapons button each time
 * it is enabled. The three select methods switch the target to weapons, gold or boosters.
 */
using UnityEngine;

namespace UI.Shop
{
    public class ShopSelector : SelectorBase
    {
        public RectTransform weaponsButton;
        public RectTransform goldButton;
        public RectTransform boostersButton;

        private void OnEnable()
        {
            _targetRectTransform = weaponsButton;
        }

        public void SelectWeapons()
        {
            _targetRectTransform = weaponsButton;
        }

        public void SelectGold()
        {
            _targetRectTransform = goldButton;
        }

        public void SelectBoosters()
        {
            _targetRectTransform = boostersButton;
        }
    }
}
