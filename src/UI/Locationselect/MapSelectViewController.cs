/*
 * Shows and hides the location map, and enables its camera only while it is shown. It plays the
 * intro animation on the first Show after each enable, and it clicks the used map marker once that
 * first Show has happened.
 */
using UnityEngine;

namespace UI.Locationselect
{
    public class MapSelectViewController : BaseViewController
    {
        public Camera mapCamera;
        
        // Animation
        public UnityEngine.Animation animation;
        public MapMarkersController mapMarkersController;

        private bool _pinSelected = false;
        private bool _showAnimation = true;

        private void OnEnable()
        {
            _showAnimation = true;
        }

        public override void Show()
        {
            base.Show();
            mapCamera.enabled = true;
            if (_showAnimation)
            {
                animation.Play();
                _showAnimation = false;
            }

            if (_pinSelected)
            {
                mapMarkersController.GetUsedMarker().Click();
            }
        }

        protected override void Update()
        {
            base.Update();
            // Runs once. After the first Show clears _showAnimation, the next frame auto-clicks
            // the used marker and sets _pinSelected so later frames skip this step. Later Shows
            // click the marker directly instead.
            if (!_showAnimation && !_pinSelected)
            {
                _pinSelected = true;
                mapMarkersController.GetUsedMarker().Click();
            }
        }
        
        public override void Hide()
        {
            base.Hide();
            mapCamera.enabled = false;
        }
    }
}
