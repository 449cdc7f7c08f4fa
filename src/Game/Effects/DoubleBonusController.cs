/*
 * Holds a multiplier that becomes 2 on the double-bonus booster event and 1 on the booster-none
 * event, and starts at 1.
 */
using UnityEngine;

namespace Game.Effects {
	public class DoubleBonusController : MonoBehaviour
    {
        private int _multiplier = 1;
        /// <summary>
        /// Callers can only read it; while the object is disabled, the handlers are unsubscribed,
        /// so it keeps its last value.
        /// </summary>
        public int multiplier
        {
            get
            {
                return _multiplier;
            }
        }

        void OnEnable()
        {
            EventManager.boosterFXDoubleBonus += Activate;
            EventManager.boosterFXNone += Deactivate;
        }

        void OnDisable()
        {
            EventManager.boosterFXDoubleBonus -= Activate;
            EventManager.boosterFXNone -= Deactivate;
        }

        void Activate()
        {
            _multiplier = 2;
        }

        void Deactivate()
        {
            _multiplier = 1;
        }
    }
}
