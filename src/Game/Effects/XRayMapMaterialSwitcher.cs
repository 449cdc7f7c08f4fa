/*
 * Replaces every material slot of each renderer under the XRayRootObject with one x-ray material
 * on the x-ray booster event, and puts the original shared materials back on the booster-none
 * event. Start takes a snapshot of the shared materials into a table indexed by renderer and slot,
 * and both views read that table, so the events have their effect only after Start has run.
 */
using UnityEngine;

namespace Game.Effects
{
    public class XRayMapMaterialSwitcher : MonoBehaviour
    {
        public Material xRayMaterial;

        private Renderer[] _renderers;

        /// <summary>
        /// Rows follow _renderers and columns are slot indices up to _matsMax; unused slots stay
        /// null.
        /// </summary>
        private Material[,] _sourceMats;

        private int _matsMax = 10;

        // Start is called before the first frame update
        void Start()
        {
            // The overload without includeInactive collects only renderers that are active at
            // Start.
            _renderers = XRayRootObject.instance.GetComponentsInChildren<Renderer>();

            _sourceMats = new Material[_renderers.Length, _matsMax];
            for (int i = 0; i < _sourceMats.GetLength(0); i++)
            {
                for (int j = 0; j < _renderers[i].sharedMaterials.Length; j++)
                {
                    _sourceMats[i, j] = _renderers[i].sharedMaterials[j];
                }
            }
        }

        void OnEnable()
        {
            EventManager.boosterFXXRay += SetXRayView;
            EventManager.boosterFXNone += SetNormalView;
        }

        void OnDisable()
        {
            EventManager.boosterFXXRay -= SetXRayView;
            EventManager.boosterFXNone -= SetNormalView;
        }

        void SetNormalView()
        {
            for (int i = 0; i < _sourceMats.GetLength(0); i++)
            {
                // Renderers destroyed since Start compare equal to null under Unity's overloaded
                // check and are skipped.
                if (_renderers[i] != null)
                {
                    // A new array is filled and assigned as a whole, because writing into the
                    // array that sharedMaterials returns would not change the renderer.
                    Material[] mats = new Material[_renderers[i].sharedMaterials.Length];
                    for (int j = 0; j < _renderers[i].sharedMaterials.Length; j++)
                    {
                        mats[j] = _sourceMats[i, j];
                    }
                    _renderers[i].sharedMaterials = mats;
                }
            }
            return;
        }

        void SetXRayView()
        {
            for (int i = 0; i < _sourceMats.GetLength(0); i++)
            {
                if (_renderers[i] != null)
                {
                    Material[] mats = new Material[_renderers[i].sharedMaterials.Length];
                    for (int j = 0; j < _renderers[i].sharedMaterials.Length; j++)
                    {
                        mats[j] = xRayMaterial;
                    }
                    _renderers[i].sharedMaterials = mats;
                }
            }
            return;
        }
    }
}
