using UnityEngine;

namespace UI.Shop.Weapons
{
    /// <summary>
    /// A weapon of the shop: its model, price in silver (money) and gold, and scope overlay.
    /// </summary>
    public class WeaponItem : ScriptableObject
    {
        public WeaponType type;
        public GameObject prefab;
        public int costMoney;
        public int costGold;
        public Sprite scopeImage;
    }
}
