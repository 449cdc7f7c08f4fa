/*
 * Base for fading panels. Show and Hide set a target alpha and switch raycast blocking and
 * interactivity at once. Update then eases the CanvasGroup alpha toward that target using unscaled
 * time, so fades still run when the time scale is zero. Awake starts the panel fully transparent.
 */
using UnityEngine;

namespace UI
{
	public abstract class BaseViewController : MonoBehaviour
	{
		public CanvasGroup canvasGroup;

		public bool isShowing { get { return _isShowing; } }
		private bool _isShowing = false;


		protected float _targetAlpha = 0.0f;
		protected float _lerpSpeed = 10f;

		protected virtual void Awake()
		{
			canvasGroup.alpha = _targetAlpha;
		}

		protected virtual void Update()
		{
			canvasGroup.alpha = Mathf.Lerp(canvasGroup.alpha, _targetAlpha, _lerpSpeed * Time.unscaledDeltaTime);
		}



		public virtual void Show()
		{
			_targetAlpha = 1f;

			canvasGroup.blocksRaycasts = true;
			canvasGroup.interactable = true;

			_isShowing = true;
		}

		public virtual void Hide()
		{
			_targetAlpha = 0f;

			canvasGroup.blocksRaycasts = false;
			canvasGroup.interactable = false;

			_isShowing = false;
		}
	}
}
