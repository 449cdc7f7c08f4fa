/*
 * Switches the material on child renderers between a normal, a detector and an x-ray view in
 * response to EventManager booster events. Init must run before the object is first enabled,
 * because OnEnable at once applies the current BoosterFXController state by looping over the
 * cached renderer array. While enabled it stays subscribed to the detector, x-ray and none events,
 * and disabling removes those handlers so they stop touching the renderers.
 */
using UnityEngine;

namespace Game.Effects
{
    public class BoosterFXMaterialSwitcher : MonoBehaviour
    {

        [System.Serializable]
        public class SwitcherItem
        {
            [HideInInspector]
            public Renderer[] renderers;
            public Material normal;
            public Material detector;
            public Material xray;
            [HideInInspector]
            public Material switchToMaterial;
        }

        public SwitcherItem switcherItem;

        public void Init()
        {
            // Passing true includes inactive children, so renderers that are hidden now are still
            // switched.
            switcherItem.renderers = GetComponentsInChildren<Renderer>(true);
        }

        /// <summary>
        /// Only stores the material, and the renderers keep what they show until the normal view is
        /// next applied.
        /// </summary>
        public void SetNormalMaterial(Material mat)
        {
            switcherItem.normal = mat;
        }

        void OnEnable()
        {
            LoadView();
            EventManager.boosterFXDetector += SetDetectorView;
            EventManager.boosterFXXRay += SetXRayView;
            EventManager.boosterFXNone += SetNormalView;
        }

        void OnDisable()
        {
            EventManager.boosterFXDetector -= SetDetectorView;
            EventManager.boosterFXXRay -= SetXRayView;
            EventManager.boosterFXNone -= SetNormalView;
        }

        void LoadView()
        {
            // Brings a newly enabled object in line with a booster that is already running; any
            // state other than ZombieDetect or XRay falls back to normal.
            switch (BoosterFXController.instance.currentState)
            {
                case BoosterType.ZombieDetect:
                    SetDetectorView();
                    break;
                case BoosterType.XRay:
                    SetXRayView();
                    break;
                default:
                    SetNormalView();
                    break;
            }
        }

        void SetNormalView()
        {
            foreach (var item in switcherItem.renderers)
            {
                // Assigning material rather than sharedMaterial gives each renderer its own
                // material instance.
                item.material = switcherItem.normal;
            }
        }

        void SetDetectorView()
        {
            foreach (var item in switcherItem.renderers)
            {
                item.material = switcherItem.detector;
            }
        }

        void SetXRayView()
        {
            foreach (var item in switcherItem.renderers)
            {
                item.material = switcherItem.xray;
            }
        }
    }
}
