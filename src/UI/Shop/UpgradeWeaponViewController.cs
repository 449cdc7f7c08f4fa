/*
 * Shop view controller adding no members to BaseViewController.
 */
using UI.Upgrade;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Shop {

    public class UpgradeWeaponViewController: BaseViewController {
        
    }
}
