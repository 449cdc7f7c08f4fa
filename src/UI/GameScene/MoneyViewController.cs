/*
 * Money counter, which also receives the silver from achievement rewards. It binds the shared
 * counting display to AppData's money total and to the money add and spend events, listening only
 * while enabled.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameScene
{
    public class MoneyViewController : CurrencyViewController
    {
        protected override void AddCurrency(int value)
        {
            AppData.AddMoneyCount(value);
        }

        protected override int GetCurrency()
        {
            return AppData.GetMoneyCount();
        }

        private void OnEnable()
        {
            EventManager.addMoneyCurrency += AddValue;
            EventManager.spendMoneyCurrency += SpendValue;
        }

        private void OnDisable()
        {
            EventManager.addMoneyCurrency -= AddValue;
            EventManager.spendMoneyCurrency -= SpendValue;
        }
    }
}
