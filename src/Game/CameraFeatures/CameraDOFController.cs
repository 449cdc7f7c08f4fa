/*
 * Singleton that eases an FxPro depth-of-field multiplier toward 1 on Enable or 0 on Disable, and
 * sets its close tint to match. The easing runs in unscaled time, so it keeps pace during slow
 * motion.
 */
using UnityEngine;

namespace Game.CameraFeatures
{
    public class CameraDOFController : MonoBehaviour
    {
        public static CameraDOFController instance;

        private FxPro _fxPro;
        private float _targetDOF;
        private float _targetCloseTint;

        private void Awake()
        {
            instance = this;
            _fxPro = GetComponent<FxPro>();

            // _targetDOF is still 0 here, so depth of field starts off.
            _fxPro.DOFParams.FocalLengthMultiplier = _targetDOF;
        }

        public void Enable()
        {
            _targetDOF = 1;
            SetTint(.6f);
        }

        public void Disable()
        {
            _targetDOF = 0;
            SetTint(0);
        }

        private void SetTint(float value)
        {
            _fxPro.CloseTintStrength = value;
            _fxPro.OnValidate();
        }

        private void Update()
        {
            // Each frame closes 7 times the frame time of the remaining gap, about 12% per frame
            // at 60 fps.
            _fxPro.DOFParams.FocalLengthMultiplier = Mathf.Lerp(_fxPro.DOFParams.FocalLengthMultiplier, _targetDOF, 7f * Time.unscaledDeltaTime);
        }
    }
}
