/*
 * Spawns a unit's visual model from a skin list and connects it to the ragdoll and booster
 * effects. Init looks up the prefab by skinName and instantiates it under this transform at
 * skinScale. It then picks a material, hands it to the ragdoll and the booster switcher, stores
 * the skin transform and fires onSkinLoaded. The ragdoll methods rely on Init having set
 * _skinTransform and _ragdollController.
 */
using System;
using Game;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class SkinController: MonoBehaviour
{
    #region Data

    public string skinName;

    public UnityEngine.Events.UnityEvent  onSkinLoaded = new UnityEngine.Events.UnityEvent();
    public float skinScale = 1f;

    protected Transform _skinTransform;
    protected Unit _unit;
    protected RagdollController _ragdollController;
    #endregion
    
    #region Properties
    public Transform skinTransform
    {
        get
        {
            return _skinTransform;
        }
    }
    #endregion
    
    #region API
    public void Init(Unit unit, UnitSkinList skinList)
    {
        _unit = unit;
        // A skinName that is missing from the list gives null here.
        GameObject targetSkinPrefab = skinList.GetSkinPrefab(skinName);
        GameObject skinObj = Instantiate(targetSkinPrefab, transform);
        skinObj.transform.localPosition = Vector3.zero;
        skinObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        skinObj.transform.localScale = skinScale * Vector3.one;
        UnitSkin unitSkin = skinObj.GetComponent<UnitSkin>();
        unitSkin.scale = skinScale;
        unitSkin.bloodColor = Color.red;
        
        _ragdollController = skinObj.GetComponent<RagdollController>();
        // With listed materials, one is picked at random (the integer Range covers every index)
        // and applied to every renderer of the skin.
        if (unitSkin.skinMaterials.Count > 0)
        {
            Renderer[] skinRenderers = skinObj.GetComponentsInChildren<Renderer>();
            Material targetSkinMaterial = unitSkin.skinMaterials[UnityEngine.Random.Range(0, unitSkin.skinMaterials.Count)];
            foreach (Renderer skinRenderer in skinRenderers)
            {
                skinRenderer.material = targetSkinMaterial;
            }
            SetRagdollSkinMaterial(skinObj, targetSkinMaterial);
            SetBoosterFxSwitcherMaterial(targetSkinMaterial);
        }
        else
        {
            // Without listed materials, the first renderer's existing material is reused for the
            // ragdoll and the booster.
            Material targetSkinMaterial = skinObj.GetComponentInChildren<Renderer>().material;
            SetRagdollSkinMaterial(skinObj, targetSkinMaterial);
            SetBoosterFxSwitcherMaterial(targetSkinMaterial);
        }

        _skinTransform = skinObj.transform;
        SendSkinLoaded();
    }

    private void SetRagdollSkinMaterial(GameObject skinObj, Material mat)
    {
        if (_ragdollController != null)
        {
            _ragdollController.Init(mat);
        }
    }

    private void SetBoosterFxSwitcherMaterial(Material mat)
    {
        _unit.boosterFxSwitcher.SetNormalMaterial(mat);
    }
    
    /// <summary>
    /// Reads the "color" entry as an HTML color string such as "#FF0000"; unparsable text gives
    /// black.
    /// </summary>
    private Color GetBloodColor(JObject bloodConfig)
    {
        string targetColor = bloodConfig["color"].Value<string>();
        if (ColorUtility.TryParseHtmlString(targetColor, out var result))
        {
            return result;
        }
        return Color.black;
    }

    protected void SendSkinLoaded()
    {
        Debug.Log("Unit skin was loaded SUCCESSFULLY");
        onSkinLoaded.Invoke();
    }
    #endregion
    
    #region Ragdoll
    public void ActivateRagdoll(Vector3 force, Vector3 hitPos)
    {
        // Hides the skinned model so that only the ragdoll is visible.
        _skinTransform.gameObject.SetActive(false);
        _ragdollController.ActivateRagdoll(force, hitPos);
    }

    public void ResetRagdoll()
    {
        _skinTransform.gameObject.SetActive(true);
        _ragdollController.ResetRagdoll();
    }

    public void DisableRagdollColliders()
    {
        _ragdollController.DisableColliders();
    }
    #endregion

}
