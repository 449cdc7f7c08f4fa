/*
 * Turns booster activation into broadcast events and on/off sounds, and tracks which booster is
 * active. Callers go through the lazily built instance, start a booster with EnableBooster or one
 * of its per-type wrappers, and end it with DisableBooster, which picks its off sound from
 * currentState. canAction reads false between those two calls and true otherwise.
 */
using UnityEngine;

namespace Game.Effects
{
    public class BoosterFXController : MonoBehaviour
    {
        private static BoosterFXController _instance;
        private bool _canAction = true;

        public BoosterType currentState;

        public static BoosterFXController instance
        {
            get
            {
                // Unity's overloaded null check also matches a destroyed component, so a new
                // GameObject and controller are built on first access or after the previous one
                // was destroyed.
                if (_instance == null)
                {
                    GameObject go = new GameObject("BoosterFXController");
                    _instance = go.AddComponent<BoosterFXController>();
                    _instance.currentState = BoosterType.None;
                }
                return _instance;
            }
        }

        public bool canAction {
			get
			{
				return _canAction;
			}
        }

        public void EnableDetector()
        {
            EnableBooster(BoosterType.ZombieDetect);
        }

		public void EnableDoubleBonus()
		{
			EnableBooster(BoosterType.DoubleBonus);
		}

        public void EnableXRAY()
		{
            EnableBooster(BoosterType.XRay);
		}

        public void EnableRage()
        {
            EnableBooster(BoosterType.Rage);
        }

        public void EnableUnlimitedAmmo()
        {
            EnableBooster(BoosterType.UnlimitedAmmo);
        }

        /// <summary>
        /// Every case except DoubleBonus also plays an on sound. A type with no case, such as None,
        /// fires no event and plays nothing, but it still becomes currentState and clears
        /// canAction.
        /// </summary>
        public void EnableBooster(BoosterType type)
        {
            switch (type)
            {
                case BoosterType.ZombieDetect:
                    EventManager.SendBoosterFXDetectorActive();
                    SoundBooster.instance.PlayZombieDetectorOn();
                    break;
                case BoosterType.DoubleBonus:
                    EventManager.SendBoosterFXDoubleBonusActive();
                    break;
                case BoosterType.XRay:
                    EventManager.SendBoosterFXXRayActive();
                    SoundBooster.instance.PlayXRayOn();
                    break;
                case BoosterType.Rage:
                    EventManager.SendBoosterFXRageActive();
                    SoundBooster.instance.PlayRageOn();
                    break;
                case BoosterType.UnlimitedAmmo:
                    EventManager.SendBoosterFXUnlimitedAmmoActive();
                    SoundBooster.instance.PlayUnlimitedAmmoOn();
                    break;
            }

            // Set only after the event has fired, so listeners running inside that event still
            // read the previous state.
            currentState = type;
            _canAction = false;
        }

		/// <summary>
		/// currentState goes back to None, so units enabled afterwards take the normal look.
		/// </summary>
		public void DisableBooster()
		{
            // Must run before the reset below, because the off sound comes from the booster being
            // ended; DoubleBonus has no off sound.
            switch (currentState)
            {
                case BoosterType.ZombieDetect:
                    SoundBooster.instance.PlayZombieDetectorOff();
                    break;
                case BoosterType.DoubleBonus:
                    break;
                case BoosterType.XRay:
                    SoundBooster.instance.PlayXRayOff();
                    break;
                case BoosterType.Rage:
                    SoundBooster.instance.PlayRageOff();
                    break;
                case BoosterType.UnlimitedAmmo:
                    SoundBooster.instance.PlayUnlimitedAmmoOff();
                    break;
            }

            // Reset before the None event is sent, so its listeners already read None.
            currentState = BoosterType.None;
			EventManager.SendBoosterFXNone();
            _canAction = true;
		}
	}
}
