/*
 * On a left click, raycasts from the main camera and moves this object to the hit point, offset
 * along the surface normal. If setTargetOn is assigned, it then receives SetTarget with this
 * transform.
 */
using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public GameObject setTargetOn;
        public float surfaceOffset = 1.5f;


        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // On a floor with an upward normal and offset 1.5, the object sits 1.5 units
                    // above the hit.
                    transform.position = hit.point + hit.normal*surfaceOffset;
                    if (setTargetOn != null)
                    {
                        // Delivered by method name; ActionCamera.SetTarget(Transform) matches this
                        // signature.
                        setTargetOn.SendMessage("SetTarget", transform);
                    }
                }
            }
        }
    }
}
