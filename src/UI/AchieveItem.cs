/*
 * One tile in the achievements grid. It shows an achievement card's icon, progress fill, name and
 * description, and toggles between a compact layout in a scroll list and an enlarged layout under
 * another parent. Start records the compact layout of every part into _closed. OnClick flips
 * _opened and tweens every part toward either the inspector-set opened layout or that recorded
 * one. UpdateView sums progress across the card's targets and then refreshes the text. It runs on
 * the global updateView event and from LoadData, which the dashboard calls after assigning card.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class AchieveItem : ButtonClick
    {
        /// <summary>
        /// Size and local position for one RectTransform in a layout snapshot.
        /// </summary>
        [System.Serializable]
        public class GeometryItem
        {
            public Vector2 size;
            public Vector3 localPosition;
        }
        /// <summary>
        /// A full layout snapshot: one geometry per animated part, plus the description's target
        /// alpha.
        /// </summary>
        [System.Serializable]
        public class AchieveViewParams
        {
            public GeometryItem root;
            public GeometryItem sub;
            public GeometryItem icon;
            public GeometryItem progress;
            public GeometryItem name;
            public GeometryItem description;

            public float descriptionAlpha;

            /// <summary>
            /// Creates every part so Start can fill them without null checks.
            /// </summary>
            public AchieveViewParams()
            {
                root = new GeometryItem();
                sub = new GeometryItem();
                icon = new GeometryItem();
                progress = new GeometryItem();
                name = new GeometryItem();
                description = new GeometryItem();
            }
        }

        public AchievementCard card;

        public Image sub;
        public Image icon;
        public Image progress;
        public Text name;
        public Text description;

        public Transform scrollRoot;
        public Transform openedRoot;

        [Header("Animation")]
        public AchieveViewParams opened;
        /// <summary>
        /// Built from the scene layout in Start. Its descriptionAlpha is 0, so the description
        /// fades out on close.
        /// </summary>
        private AchieveViewParams _closed;

        private RectTransform _rootRect;
        private RectTransform _subRect;
        private RectTransform _iconRect;
        private RectTransform _progressRect;
        private RectTransform _nameRect;
        private RectTransform _descriptionRect;

        /// <summary>
        /// Starts false, which matches the layout that Start records as closed.
        /// </summary>
        private bool _opened;

        /// <summary>
        /// Must run before the first click, because Animate(_closed) reads the snapshot built here.
        /// </summary>
        private void Start()
        {
            _rootRect = GetComponent<RectTransform>();
            _subRect = sub.GetComponent<RectTransform>();
            _iconRect = icon.GetComponent<RectTransform>();
            _progressRect = progress.GetComponent<RectTransform>();
            _nameRect = name.GetComponent<RectTransform>();
            _descriptionRect = description.GetComponent<RectTransform>();

            _closed = new AchieveViewParams();

            // Positions are captured in the coordinates of the tile's parent at Start.
            _closed.root.localPosition = _rootRect.localPosition;
            _closed.root.size = _rootRect.sizeDelta;

            _closed.sub.localPosition = _subRect.localPosition;
            _closed.sub.size = _subRect.sizeDelta;

            _closed.icon.localPosition = _iconRect.localPosition;
            _closed.icon.size = _iconRect.sizeDelta;

            _closed.progress.localPosition = _progressRect.localPosition;
            _closed.progress.size = _progressRect.sizeDelta;

            _closed.name.localPosition = _nameRect.localPosition;
            _closed.name.size = _nameRect.sizeDelta;

            _closed.description.localPosition = _descriptionRect.localPosition;
            _closed.description.size = _descriptionRect.sizeDelta;

            _closed.descriptionAlpha = 0f;
        }

        private void OnEnable()
        {
            EventManager.updateView += UpdateView;
            EventManager.updateAllText += UpdateText;
        }
        private void OnDisable()
        {
            EventManager.updateView -= UpdateView;
            EventManager.updateAllText -= UpdateText;
        }

        public override void OnClick()
        {
            _opened = !_opened;

            if(_opened)
            {
                OpenAchieve();
            }
            else
            {
                CloseAchieve();
            }
        }

        public void UpdateView()
        {
            int value = 0;
            int target = 0;

            // Without a card, the fill, icon and text are left untouched.
            if (card == null)
            {
                return;
            }

            // Values and targets are summed across all targets. For example, targets 5 and 10 with
            // values 3 and 10 give 13/15, about 0.87 fill.
            foreach (var param in card.targets)
            {
                value += AppData.GetAchievementValue(card.type, param.param);
                target += param.value;
            }

            progress.fillAmount = (float)value / target;

            var grayScaleFX = icon.GetComponent<_2dxFX_GrayScale>();
            // Grayscale stays on while the achievement is incomplete. Once value reaches target,
            // the effect is turned off and the icon material is cleared.
            if (!(grayScaleFX.enabled = value < target))
            {
                icon.material = null;
            }

            UpdateText();
        }
        private void UpdateText()
        {
            if (card != null)
            {
                name.text = AppUtilities.GetAchievementNameByType(card.type);
                description.text = AppUtilities.GetAchievementDescriptionByCard(card);
            }
        }

        public void LoadData()
        {
            icon.sprite = card.image;

            UpdateView();
        }

        private void OpenAchieve()
        {
            // Reparented before tweening. Setting Transform.parent keeps the world position, so
            // the move starts from where the tile currently sits.
            _rootRect.parent = openedRoot;

            Animate(opened);
        }
        private void CloseAchieve()
        {
            _rootRect.parent = scrollRoot;

            Animate(_closed);
        }
        private void Animate(AchieveViewParams targetParams)
        {
            // All parts share one half-second duration so they move in step.
            float time = 0.5f;

            // Stops tweens from an interrupted toggle so opposing moves don't overlap.
            LeanTween.cancel(_rootRect);
            LeanTween.cancel(_subRect);
            LeanTween.cancel(_iconRect);
            LeanTween.cancel(_progressRect);
            LeanTween.cancel(_nameRect);
            LeanTween.cancel(_descriptionRect);

            // The root snaps to its new size at once; only its children animate their size.
            _rootRect.sizeDelta = targetParams.root.size;

            LeanTween.size(_subRect, targetParams.sub.size, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.size(_iconRect, targetParams.icon.size, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.size(_progressRect, targetParams.progress.size, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.size(_nameRect, targetParams.name.size, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.size(_descriptionRect, targetParams.description.size, time).setEase(LeanTweenType.easeInOutSine);

            LeanTween.move(_rootRect, targetParams.root.localPosition, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(_subRect, targetParams.sub.localPosition, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(_iconRect, targetParams.icon.localPosition, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(_progressRect, targetParams.progress.localPosition, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(_nameRect, targetParams.name.localPosition, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(_descriptionRect, targetParams.description.localPosition, time).setEase(LeanTweenType.easeInOutSine);

            var descriptionCG = _descriptionRect.GetComponent<CanvasGroup>();
            // The fade starts from the current alpha, so a toggle made mid-fade continues
            // smoothly.
            descriptionCG.AnimateAlpha(descriptionCG.alpha,  targetParams.descriptionAlpha, time, 0f, LeanTweenType.easeInOutQuart, false);
        }
    }
}
