/*
 * Per-skin data on a skin prefab: its materials, lookup name, blood color and scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitSkin : MonoBehaviour
{
    public List<Material> skinMaterials = new List<Material>();
      
    public string skinName;
    public Color bloodColor;

    public float scale = 1f;

}
