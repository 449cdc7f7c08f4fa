/*
 * Currency top bar panel using the base fading show and hide.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class CurrencyTopBarViewController : BaseViewController
    {

    }
}
