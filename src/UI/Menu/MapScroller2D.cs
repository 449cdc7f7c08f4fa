/*
 * Pans and resizes a 2D map image. DoDrag stores the latest drag delta. Each Update eases the
 * map's size toward texWidth by texHeight, moves the map by the delta scaled to screen units, and
 * clamps it so its edges stay 5 units past the visible area. _speedX and _speedY serve both as the
 * drag scale and as the visible width and height in map units.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI.Menu
{
    public class MapScroller2D : MapScrollerBase
    {
        public RectTransform _mapTransform;
        private float _topYborder;
        private float _botYborder;
        private float _leftXborder;
        private float _rightXborder;

        public int texWidth = 1920;
        public int texHeight = 1920;

        private bool _landscape = true;


        private float _speedX = 1920;
        private float _speedY = 1920;

        private void Start()
        {
            // _landscape is always true here, so _speedY becomes 1920 scaled by the screen's
            // aspect; a 1920×1080 screen gives 1080.
            if (_landscape)
            {
                _speedY = Screen.height * _speedX / Screen.width;
            }
            else //portrait
            {
                _speedX = Screen.width * _speedY / Screen.height;
            }

            _mapTransform.sizeDelta = new Vector2(texWidth, texHeight);
        }


        public override void DoDrag(bool pressed, Vector3 delta)
        {
            _pressed = pressed;
            _delta = delta;
        }


        private void ZoomIn()
        {

        }

        private void Update()
        {
            SetWidget();
            // The stored delta is applied every frame until DoDrag replaces it.
            _mapTransform.anchoredPosition += new Vector2(_delta.x * _speedX,_delta.y * _speedY);

            CheckBorders();
        }

        private void CheckBorders()
        {
            // The allowed offset is half the map's excess over the view plus 5: a 1920-high map
            // with _speedY 1080 may move up to (1920 − 1080) / 2 + 5 = 425.
            _topYborder = ((_mapTransform.rect.height - _speedY) / 2f) + 5;
            _botYborder = -((_mapTransform.rect.height - _speedY) / 2f) - 5;
            _leftXborder = ((_mapTransform.rect.width - _speedX) / 2f) + 5;
            _rightXborder = -((_mapTransform.rect.width - _speedX) / 2f) - 5;

            float newXpos = _mapTransform.anchoredPosition.x;
            float newYpos = _mapTransform.anchoredPosition.y;

            if (newYpos > _topYborder)
            {
                newYpos = _topYborder;
            }

            if (newYpos < _botYborder)
            {
                newYpos = _botYborder;
            }

            if (newXpos < _rightXborder)
            {
                newXpos = _rightXborder;
            }

            if (newXpos > _leftXborder)
            {
                newXpos = _leftXborder;
            }

            _mapTransform.anchoredPosition = new Vector2(newXpos, newYpos);
        }

        private void SetWidget()
        {
            if(_landscape)
            {
                // Keeps both texture dimensions between _speedY and _speedX (1080 and 1920 in the
                // example); sizeDelta then eases toward them at rate deltaTime.
                texWidth = Mathf.Clamp(texWidth, (int)_speedY, (int)_speedX);
                texHeight = Mathf.Clamp(texHeight, (int)_speedY, (int)_speedX);
            }
            else //portrait
            {
                texWidth = Mathf.Clamp(texWidth, (int)_speedX, (int)_speedY);
                texHeight = Mathf.Clamp(texHeight, (int)_speedX, (int)_speedY);
            }

            _mapTransform.sizeDelta = Vector2.Lerp(_mapTransform.sizeDelta, new Vector2(texWidth, texHeight), Time.deltaTime);
        }
    }
}
