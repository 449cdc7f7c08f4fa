/*
 * Turns this object toward the assigned target every frame.
 */
using UnityEngine;

namespace Game.CameraFeatures
{
    public class CameraLookAt : MonoBehaviour
    {
        public Transform target;

        void Start()
        {

        }

        void Update()
        {
            transform.LookAt(target);
        }
    }
}
