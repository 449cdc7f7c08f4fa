/*
 * Base class for a counter that shows a stored currency and counts the displayed number up toward
 * a target instead of jumping. Subclasses supply the storage read and write. AddValue and
 * SpendValue move the target, write the change to storage at once, and float a coloured +n or -n
 * label. Update steps _currentValue by _delta as unscaled time passes, and ShowValue rewrites the
 * text only when the number changed.
 */
using UnityEngine;
using Game;

namespace UI
{
    public abstract class CurrencyViewController : MonoBehaviour
    {
        public UnityEngine.UI.Text text;

        [Header("[optional]")] 
        public UnityEngine.UI.Text changeFXText;

        protected int _prevShowValue;
        protected int _currentValue = -1;
        protected int _delta;
        protected int _targetValue;
        protected float _time;

        protected virtual void Start()
        {
            ShowValue();            
            _targetValue = GetCurrency();
            _currentValue = _targetValue;
            SetDelta();
        }

        protected virtual void Update()
        {
            ShowValue();
            // Spending puts the target below the shown value, and this branch snaps straight down
            // to it. Only increases count up.
            if(_currentValue >= _targetValue)
            {
                _currentValue = _targetValue;
            }
            else
            {
                _time += Time.unscaledDeltaTime;
                // Unscaled time keeps the counter running while timeScale is 0. At most one step
                // is taken per frame, and only after more than one fixed timestep has gone by.
                // With a delta of 1 and a 0.02 s step, about 50 are added per second.
                if (_time > Time.fixedUnscaledDeltaTime)
                {
                    _time = 0;
                }
                else
                {
                    return;
                }

                _currentValue += _delta;
            }
        }

        protected virtual void ShowValue()
        {
            if(_prevShowValue!=_currentValue)
            {
                text.text = _currentValue.ToString();
                _prevShowValue = _currentValue;            
            }
        }

        protected virtual void SetDelta()
        {
            _delta = 1;
        }

        protected virtual void AddValue(int value)
        {
            // Negative amounts are ignored here; decreases go through SpendValue.
            if(value < 0)
            {
                return;
            }
            _targetValue = _targetValue+value;
            SetDelta();                            
            AddCurrency(value);
            ShowChangeFX(value);
        }

        protected virtual void SpendValue(int value)
        {
            // Storage changes at once, while the display catches up in Update.
            _targetValue = _targetValue - value;
            ShowValue();
            AddCurrency(-value);
            ShowChangeFX(-value);
        }

        protected virtual void ShowChangeFX(int value)
        {
            float time = 1;
            if (changeFXText == null || value == 0)
                return;

            if(value > 0)
            {
                changeFXText.color = Color.green;
                changeFXText.text = "+" + value.ToString();
            } else
            {
                changeFXText.color = Color.red;
                changeFXText.text = value.ToString();
            }

            LeanTween.cancel(changeFXText.gameObject);
            // The label restarts at local y -50 and moves to -70 over one second while fading out.
            // Cancelling first lets a quick second change restart the effect.
            changeFXText.transform.localPosition = new Vector3(changeFXText.transform.localPosition.x, -50, 0);
            LeanTween.moveLocalY(changeFXText.gameObject, -70, time);
            AppUtilities.AnimateAlpha(changeFXText, 1, 0, time, 0, LeanTweenType.easeInOutSine);
        }

        protected abstract void AddCurrency(int value);

        protected abstract int GetCurrency();

        
    }
}
