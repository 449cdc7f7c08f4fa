/*
 * Slows global time to one tenth on the rage booster event and returns it to normal speed on the
 * booster-none event.
 */
using UnityEngine;
using System.Collections;

namespace Game.Effects
{
    public class RageController : MonoBehaviour
    {

        void Start()
        {
            StartCoroutine(IEUpdate());
        }

        void OnEnable()
        {
            EventManager.boosterFXRage += Activate;
            EventManager.boosterFXNone += Deactivate;
        }

        void OnDisable()
        {
            EventManager.boosterFXRage -= Activate;
            EventManager.boosterFXNone -= Deactivate;
        }

        void Activate()
        {
            // timeScale is global, so a one-second scaled WaitForSeconds elsewhere takes ten real
            // seconds while this is active.
            Time.timeScale = .1f;
            Debug.Log("activated rage");
        }

        void Deactivate()
        {
            Time.timeScale = 1f;
        }

        IEnumerator IEUpdate()
        {
            while (true)
            {
                yield return new WaitForSecondsRealtime(1f);
            }
        }
    }
}
