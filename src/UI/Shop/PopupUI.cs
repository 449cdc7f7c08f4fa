/*
 * Holds the references of a shop confirmation popup and sets its texts and visibility. It is a
 * serializable plain class, so the not-enough warning coroutine runs on a MonoBehaviour passed in
 * by the caller. The warning is shown by setting its text alpha to 1 and hidden by setting alpha
 * to 0. Hiding the popup also hides the warning.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Shop
{
    [Serializable]
    public class PopupUI
    {
        public GameObject obj;

        public Text question;
        public Text description;
        public GameObject costGoldRoot;
        public Text costGold;
        public GameObject costMoneyRoot;
        public Text costMoney;
        public Text notEnough;
        private Coroutine notEnoughCor;

        public void Show()
        {
            obj.SetActive(true);
        }

        public void Hide()
        {
            obj.SetActive(false);
            HideNotEnough();
        }

        public void SetQuestionText(string text)
        {
            question.text = text;
        }

        public void SetDescriptionText(string text)
        {
            description.text = text;
        }

        public void SetCostGoldText(int value)
        {
            // A cost of zero or less hides its root; for example, a popup priced only in gold
            // shows no money row.
            costGoldRoot.SetActive(value > 0);
            costGold.text = value.ToString();
        }

        public void SetCostMoneyText(int value)
        {
            costMoneyRoot.SetActive(value > 0);
            costMoney.text = value.ToString();
        }

        public void SetNotEnoughText(string text)
        {
            notEnough.text = text;
        }

        public void HideNotEnough()
        {
            Color color = notEnough.color;
            color.a = 0;
            notEnough.color = color;
        }

        public void AnimateNotEnough(MonoBehaviour mb)
        {
            // Stopping the previous run first keeps two warnings from overlapping on a repeated
            // tap within the delay; the same MonoBehaviour must be passed each time.
            KillNotEnoughCoroutine(mb);
            notEnoughCor = mb.StartCoroutine(IEAnimateNotEnough());
        }

        private void KillNotEnoughCoroutine(MonoBehaviour mb)
        {
            if (notEnoughCor != null)
                mb.StopCoroutine(notEnoughCor);
        }

        private IEnumerator IEAnimateNotEnough()
        {
            float time = 1f;
            float delayTime = 1f;

            Color color = notEnough.color;
            color.a = 1;
            notEnough.color = color;

            // Uses real time, so the one-second delay still passes while the time scale is zero.
            yield return new WaitForSecondsRealtime(delayTime);

            AppUtilities.AnimateAlpha(notEnough, 1, 0, time);
            HideNotEnough();
        }
    }
}
