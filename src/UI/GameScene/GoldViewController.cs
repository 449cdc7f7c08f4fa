/*
 * Gold counter that binds the shared counting display to AppData's gold total and to the gold add
 * and spend events. It listens to those events only while enabled, and achievement gold rewards
 * arrive this way.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameScene
{
    public class GoldViewController : CurrencyViewController
    {
        protected override void AddCurrency(int value)
        {            
            AppData.AddGoldCount(value);
        }

        protected override int GetCurrency()
        {
            return AppData.GetGoldCount();
        }
        private void OnEnable()
        {
            EventManager.addGoldCurrency += AddValue;
            EventManager.spendGoldCurrency += SpendValue;
        }

        private void OnDisable()
        {
            EventManager.addGoldCurrency -= AddValue;
            EventManager.spendGoldCurrency -= SpendValue;
        }
    }
}
