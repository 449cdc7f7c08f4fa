/*
 * A shop view controller that adds nothing to the base view controller's behaviour.
 */
using UnityEngine;

namespace UI.Shop
{
    public class ShopMainViewController : BaseViewController
    {
    }
}
