using System;
using System.Collections.Generic;
using UI.Upgrade;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Shop.Weapons
{
    /// <summary>
    /// The weapon shop panel: name, price, Buy button label and part stats of the shown weapon,
    /// the buy/upgrade popup, and the weapon camera, which circles the weapon or looks at the part
    /// being upgraded.
    /// </summary>
    public class WeaponShopViewController : BaseViewController
    {
        /// <summary>
        /// One stat of a weapon part. Level 0 is the weapon as bought; each further level's costs
        /// buy it from the level below.
        /// </summary>
        [Serializable]
        public class UpgradePart
        {
            public UpgradeType type;
            public WeaponParamViewController paramView;
            public List<UpgradeLevel> levels = new List<UpgradeLevel>();
        }

        [Serializable]
        public class UpgradeLevel
        {
            public float value;
            public int costMoney;
            public int costGold;
        }

        public Text weaponName;
        public GameObject costGoldRoot;
        public Text costGold;
        public GameObject costMoneyRoot;
        public Text costMoney;

        [Header("Buy button labels")]
        public GameObject buyLabel;
        public GameObject equipLabel;
        public GameObject upgradeLabel;

        public PopupUI popup;
        public List<UpgradePart> upgradeParts = new List<UpgradePart>();

        [Header("Weapon camera")]
        public Transform weaponCamera;
        /// <summary>
        /// One stand per MenuWeaponCameraState, in the enum's order; the Rotating one should sit
        /// under rotatingPivot.
        /// </summary>
        public Transform[] cameraPoints;
        public Transform rotatingPivot;
        public float rotationSpeed = 20f;
        public float cameraSpeed = 5f;

        private ShopMode _shopMode = ShopMode.Shop;
        private UpgradeType _upgradeType = UpgradeType.Bullets;
        private MenuWeaponCameraState _cameraState = MenuWeaponCameraState.Rotating;
        private WeaponItem _weapon;

        public ShopMode shopMode
        {
            get { return _shopMode; }
        }

        /// <summary>
        /// The part of the last upgrade camera state.
        /// </summary>
        public UpgradeType upgradeType
        {
            get { return _upgradeType; }
        }

        private void Start()
        {
            popup.Hide();
        }

        /// <summary>
        /// Eases the camera toward its stand on unscaled time; the Rotating stand circles the
        /// weapon.
        /// </summary>
        protected override void Update()
        {
            base.Update();

            if (_cameraState == MenuWeaponCameraState.Rotating)
                rotatingPivot.Rotate(0, rotationSpeed * Time.unscaledDeltaTime, 0);

            Transform point = cameraPoints[(int)_cameraState];
            float t = cameraSpeed * Time.unscaledDeltaTime;
            weaponCamera.position = Vector3.Lerp(weaponCamera.position, point.position, t);
            weaponCamera.rotation = Quaternion.Slerp(weaponCamera.rotation, point.rotation, t);
        }

        public override void Hide()
        {
            base.Hide();
            popup.Hide();
        }

        public void SetShopMode(ShopMode mode)
        {
            _shopMode = mode;
        }

        /// <summary>
        /// An upgrade state also selects its part as the one to upgrade.
        /// </summary>
        public void SetCameraState(MenuWeaponCameraState state)
        {
            _cameraState = state;
            if (state != MenuWeaponCameraState.Rotating)
                _upgradeType = (UpgradeType)((int)state - 1);
        }

        /// <summary>
        /// Shop mode shows the price of a weapon not bought yet; upgrade mode shows the next
        /// level's cost of the selected part and its stat after the upgrade.
        /// </summary>
        public void UpdateWeaponData(WeaponItem weapon)
        {
            _weapon = weapon;
            bool bought = AppData.IsWeaponBought(weapon.type);
            bool equipped = AppData.IsWeaponEquipped(weapon.type);

            weaponName.text = weapon.type.ToString();
            buyLabel.SetActive(!bought);
            equipLabel.SetActive(bought && !equipped);
            upgradeLabel.SetActive(bought && equipped);

            if (_shopMode == ShopMode.Upgrade)
                SetCost(GetCurrentUpgradeCostGold(weapon), GetCurrentUpgradeCostMoney(weapon));
            else
                SetCost(bought ? 0 : weapon.costGold, bought ? 0 : weapon.costMoney);

            foreach (UpgradePart part in upgradeParts)
            {
                int level = AppData.GetWeaponUpgradeLevel(weapon.type, part.type);
                bool upgrading = _shopMode == ShopMode.Upgrade && part.type == _upgradeType;
                part.paramView.SetParams(GetLevel(part, level).value, GetLevel(part, upgrading ? level + 1 : level).value);
            }
        }

        public void UpdatePopupData(WeaponItem weapon)
        {
            _weapon = weapon;
            popup.SetQuestionText(Words.do_you_want_buy_this_item);

            if (_shopMode == ShopMode.Upgrade)
            {
                popup.SetDescriptionText(weapon.type + " " + _upgradeType);
                popup.SetCostGoldText(GetCurrentUpgradeCostGold(weapon));
                popup.SetCostMoneyText(GetCurrentUpgradeCostMoney(weapon));
            }
            else
            {
                popup.SetDescriptionText(weapon.type.ToString());
                popup.SetCostGoldText(weapon.costGold);
                popup.SetCostMoneyText(weapon.costMoney);
            }
        }

        /// <summary>
        /// A part at its last level has nothing left to buy, so no upgrade popup opens. The weapon
        /// camera is off while the popup shows.
        /// </summary>
        public void ShowBuyPopup()
        {
            if (_shopMode == ShopMode.Upgrade && IsLastLevel(_weapon))
                return;

            popup.Show();
            EventManager.SendGunShopPopupCameraDisable();
        }

        public void HideBuyPopup()
        {
            if (popup.obj.activeSelf)
            {
                popup.Hide();
                EventManager.SendGunShopCameraEnable();
            }
        }

        public void ShowNotEnoughGold()
        {
            popup.SetNotEnoughText(Words.not_enough_gold);
            popup.AnimateNotEnough(this);
        }

        public void ShowNotEnoughMoney()
        {
            popup.SetNotEnoughText(Words.not_enough_money);
            popup.AnimateNotEnough(this);
        }

        public int GetCurrentUpgradeCostMoney(WeaponItem weapon)
        {
            return GetNextLevel(weapon).costMoney;
        }

        public int GetCurrentUpgradeCostGold(WeaponItem weapon)
        {
            return GetNextLevel(weapon).costGold;
        }

        private void SetCost(int gold, int money)
        {
            // A cost of zero hides its row.
            costGoldRoot.SetActive(gold > 0);
            costGold.text = gold.ToString();
            costMoneyRoot.SetActive(money > 0);
            costMoney.text = money.ToString();
        }

        private UpgradePart GetPart(UpgradeType type)
        {
            return upgradeParts.Find(p => p.type == type);
        }

        /// <summary>
        /// Levels past the table read as its last level.
        /// </summary>
        private UpgradeLevel GetLevel(UpgradePart part, int level)
        {
            return part.levels[Mathf.Min(level, part.levels.Count - 1)];
        }

        private UpgradeLevel GetNextLevel(WeaponItem weapon)
        {
            return GetLevel(GetPart(_upgradeType), AppData.GetWeaponUpgradeLevel(weapon.type, _upgradeType) + 1);
        }

        private bool IsLastLevel(WeaponItem weapon)
        {
            return AppData.GetWeaponUpgradeLevel(weapon.type, _upgradeType) >= GetPart(_upgradeType).levels.Count - 1;
        }
    }
}
