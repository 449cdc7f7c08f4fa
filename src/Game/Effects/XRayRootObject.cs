using UnityEngine;

namespace Game.Effects
{
    // *
    //Attach this class to the parent object which you want to check for x-ray texture swaps
    //All the renderers inside this object will have the xray shader added
    // *
    public class XRayRootObject : MonoBehaviour
    {
        /// <summary>
        /// Cached lookup; found once by scene search, then again only if the cached one is
        /// destroyed.
        /// </summary>
        private static XRayRootObject _instance;

        public static XRayRootObject instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<XRayRootObject>();
                }
                return _instance;
            }
        }
    }
}
