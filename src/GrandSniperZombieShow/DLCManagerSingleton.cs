/*
 * Gives static access to a DLCManager that is found in the scene once and then cached.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace GrandSniperZombieShow
{
    [RequireComponent(typeof(DLCManager))]
    public class DLCManagerSingleton : MonoBehaviour
    {
        static DLCManager _instanse;
        public static DLCManager Instanse
        {
            get
            {
                // Unity's null check also treats a destroyed manager as missing, so the scene is
                // searched again in that case.
                if (!_instanse)
                    _instanse = FindObjectOfType<DLCManager>();
                return _instanse;
            }
        }
    }
}
