/*
 * Spins this object about its local Z axis by speed/100 degrees every frame.
 */
using UnityEngine;


namespace PixelCombat2Coop.UI.Animations
{
    public class ImageRotator : MonoBehaviour
    {
        public float speed;

        private void Update()
        {
            transform.Rotate(0, 0, speed / 100, Space.Self);
        }
    }
}
