/*
 * Keeps one instantiated model per weapon type as a hidden child of this object, and makes at most
 * one of them visible at a time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI.Shop.Weapons
{
    /// <summary>
    /// Holds the shop's 3D weapon models as hidden children and shows one at a time.
    /// </summary>
    public class WeaponModelsViewController : MonoBehaviour
    {
        private Dictionary<WeaponType, GameObject> _models = new Dictionary<WeaponType, GameObject>();

        public void CreateAndAddWeapon(GameObject prefab, WeaponType type)
        {
            GameObject model = Instantiate(prefab, transform);
            model.SetActive(false);
            // Indexing rather than Add means a repeated type replaces its entry instead of
            // throwing.
            _models[type] = model;
        }

        public void ShowWeapon(WeaponType type)
        {
            foreach (KeyValuePair<WeaponType, GameObject> model in _models)
            {
                // A type with no model leaves every model hidden.
                model.Value.SetActive(model.Key == type);
            }
        }

        public void HideAllWeapons()
        {
            foreach (GameObject model in _models.Values)
            {
                model.SetActive(false);
            }
        }
    }
}
