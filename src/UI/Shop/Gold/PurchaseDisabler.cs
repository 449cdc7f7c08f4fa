/*
 * Checks once a second whether ads are still on and deactivates its object for good once they are
 * not.
 */
using System.Collections;
using UnityEngine;

namespace UI.Shop.Gold
{
    public class PurchaseDisabler : MonoBehaviour
    {
        private void Start()
        {
            StartCoroutine(MyUpdate());
        }

        private IEnumerator MyUpdate()
        {
            while (true)
            {
                if (!AppData.HasAds())
                {
                    // Deactivating the object also stops this coroutine; the yield break ends it
                    // explicitly.
                    gameObject.SetActive(false);
                    yield break;
                }

                yield return new WaitForSeconds(1);
            }
        }
    }
}
