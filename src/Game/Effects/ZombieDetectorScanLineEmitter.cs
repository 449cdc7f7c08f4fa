/*
 * When a collider enters this trigger, looks up a BoosterFXMaterialSwitcher on the entering
 * object.
 */
using UnityEngine;

namespace Game.Effects
{
    public class ZombieDetectorScanLineEmitter : MonoBehaviour
    {
        void OnTriggerEnter(Collider col)
        {
            var item = col.GetComponent<BoosterFXMaterialSwitcher>();
            if (item != null)
            {
            }
        }
    }
}
