/*
 * Floating health bar and damage number for an NPC or vehicle, placed over its head bone or root.
 * Init wires the damage object's health and damage events to the bar fill and to a rising, fading
 * damage text. A coroutine raycasts from the target toward the camera twice a second to decide
 * line of sight. Update projects the target into the viewport each frame and checks distance,
 * closeness to screen centre and whether the target is in front. It then shows or hides the view
 * through the CanvasGroup alpha.
 */
using System.Collections;
using System.Collections.Generic;
using NPC.Character;
using NPC.Vehicle;
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameScene {
    public class NPCHealthView : MonoBehaviour {
        public Image healthLine;
        public Text damageText;
        /// <summary>
        /// Local Y range the damage text rises through during each one-second animation.
        /// </summary>
        public float yFrom = 50;
        public float yTo = 150;
        public bool alwaysVisible = false;

        private float _health = 1;
        /// <summary>
        /// Scaled distance beyond which the bar hides; it also bounds the height-offset curve in
        /// Update.
        /// </summary>
        private float _maxViewDistance = 20;
        private CanvasGroup _canvasGroup;
        /// <summary>
        /// Written by Update; while it is false the visibility coroutine skips its raycast, so
        /// _isVisible keeps its last result.
        /// </summary>
        private bool _show = true;
        private RectTransform _rect;
        /// <summary>
        /// Last alpha written, so UpdateView touches the CanvasGroup only when the value changes.
        /// </summary>
        private float _prevAlpha;
        private AnimationController _animationController;
        private CharacterDamage _characterDamage;
        private LayerMask _collisionMask;
        private Transform _targetBone;
        
        private Coroutine _cor;
        private bool _isVisible;
        /// <summary>
        /// Added to both the target and camera positions, so the ray starts one unit above the
        /// target's origin.
        /// </summary>
        private Vector3 _correction = Vector3.up;
        private bool _initialized;

        private void Awake() {
            _canvasGroup = GetComponent<CanvasGroup>();
            // Starts invisible until Update decides the target is in view.
            _canvasGroup.alpha = 0f;
            _rect = GetComponent<RectTransform>();
        }

        public void Init(NPCCharacterDamage damage) {
            _characterDamage = damage;
            _animationController = damage.GetComponent<AnimationController>();
            _targetBone = _animationController?.animator.GetBoneTransform(HumanBodyBones.Head);
            // Ray mask for the Default and Ignore Raycast layers; only colliders on these layers
            // block line of sight.
            _collisionMask = 1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("Ignore Raycast");
            _initialized = true;
            _characterDamage.currentHealth.AddListener((value) => {
                healthLine.fillAmount = value;
            });
            _characterDamage.currentDamage.AddListener(value => {
                // Each damage event restarts the text at yFrom and fades it from full to zero
                // alpha over one second.
                damageText.text = $"-{value}";
                float time = 1f;
                LeanTween.cancel(gameObject);
                AppUtilities.AnimateLocalPositionY(damageText.GetComponent<RectTransform>(), yFrom, yTo, time);
                AppUtilities.AnimateAlpha(damageText, 1, 0, time);
            });
        }

        public void Init(VehicleDamage damage) {
            _characterDamage = damage;
            _animationController = damage.GetComponent<AnimationController>();
            // Vehicles anchor on their root transform rather than a head bone.
            _targetBone = damage.transform;
            _collisionMask = 1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("Ignore Raycast");
            _initialized = true;
            _characterDamage.currentHealth.AddListener((value) => {
                healthLine.fillAmount = value;
            });
            _characterDamage.currentDamage.AddListener(value => {
                damageText.text = $"-{value}";
                float time = 1f;
                LeanTween.cancel(gameObject);
                AppUtilities.AnimateLocalPositionY(damageText.GetComponent<RectTransform>(), yFrom, yTo, time);
                AppUtilities.AnimateAlpha(damageText, 1, 0, time);
            });
        }

        void OnEnable() {
            // Keeps the handle so OnDisable stops exactly this loop; re-enabling starts a fresh
            // one.
            _cor = StartCoroutine(IECheckVisibility());
        }

        void OnDisable() {
            if (_cor != null) {
                StopCoroutine(_cor);
                _cor = null;
            }
        }

        public void Show() {
            UpdateView(1);
        }
        
        public void Show(float alpha) {
            UpdateView(alpha);
        }

        public void Hide() {
            UpdateView(0);
        }

        /// <summary>
        /// Writes alpha directly and resets _prevAlpha, so a later Show with any non-zero alpha is
        /// applied again.
        /// </summary>
        public void HideForced() {
            if (_canvasGroup != null) {
                _canvasGroup.alpha = 0;
                _prevAlpha = 0;
            }
        }

        private void UpdateView(float alpha) {
            // Show and Hide are called every frame from Update, so this check skips redundant
            // writes.
            if (_prevAlpha != alpha) {
                _canvasGroup.alpha = alpha;
                _prevAlpha = alpha;
            }
        }

        private IEnumerator IECheckVisibility() {
            while (true) {
                if (_initialized && Camera.main && _show) {
                    var direction = (Camera.main.transform.position + _correction) -
                                    (_characterDamage.transform.position + _correction);
                    // Ray length is the separation minus one, clamped to at least 1, so the ray
                    // stops short of the camera; e.g. 10 units apart gives 9, 1.5 apart gives 1.
                    float distance = Mathf.Clamp(Vector3.Distance(Camera.main.transform.position + _correction,
                                                     _characterDamage.transform.position + _correction) - 1,
                        1,
                        float.MaxValue);
                    RaycastHit hit;
                    // Visible only while health is above zero and nothing on the mask lies between
                    // target and camera.
                    _isVisible = _characterDamage.currentHealthValue > 0 && !Physics.Raycast(
                                     _characterDamage.transform.position + _correction,
                                     direction, out hit, distance, _collisionMask);
                }
                // Line of sight refreshes twice a second, so the shown state can lag by up to half
                // a second.
                yield return new WaitForSeconds(0.5f);
            }
        }

        void Update() {
            if (!_initialized) {
                return;
            }
            var mainCam = Camera.main;
            if (!mainCam) {
                _show = false;
                Hide();
                return;
            }
            // Distance is scaled by field of view over 40, so a narrower view shows the bar from
            // farther away; e.g. 10 units at FOV 60 counts as 15, at FOV 20 as 5.
            float distance = Vector3.Distance(_characterDamage.transform.position, mainCam.transform.position) *
                             mainCam.fieldOfView / 40f;
            // The offset grows as the target nears: 260 at distance 0, 135 at 10, and 10 at 20 or
            // more.
            float heightCorrection = 10f + 250f * (1f - Mathf.Clamp01(distance / _maxViewDistance));
            var viewPos = mainCam.WorldToViewportPoint(_targetBone.position);
            // Shifts the viewport point so the screen centre becomes the origin.
            viewPos.x -= 0.5f;
            viewPos.y -= 0.5f;
            // A target behind the camera projects mirrored, so it is never near the centre.
            bool behind = viewPos.z < 0f;
            viewPos.z = 0f;

            // Maps centred viewport coordinates onto a 1920 by 1080 reference space used as the
            // local position.
            var anchoredPosition = new Vector3(viewPos.x * 1920f, viewPos.y * 1080f, 0f);
            // Shows only near screen centre: x 0.1 and y 0.1 gives magnitude about 0.14, which
            // passes, while 0.2 and 0.1 gives about 0.22, which fails.
            _show = distance < _maxViewDistance && viewPos.magnitude < 0.2f && _health > 0 && !behind;
            // alwaysVisible bypasses every check, including line of sight and distance.
            if (alwaysVisible || (_show && _isVisible)) {
                SetPosition(anchoredPosition + Vector3.up * heightCorrection);
                Show();
            }
            else {
                Hide();
            }
        }

        private void SetPosition(Vector3 anchoredPosition) {
            _rect.localPosition = anchoredPosition;
        }
    }
}
