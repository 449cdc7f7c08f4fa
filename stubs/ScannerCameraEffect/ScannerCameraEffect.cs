// Stand-in for the scanner camera image effect: a ring drawn by a material, sweeping out from m_Origin.
using UnityEngine;

/// <summary>Camera effect whose material draws the scan ring at the set distance from the origin.</summary>
public class ScannerCameraEffect : MonoBehaviour
{
    public Material m_Material;
    public Vector3 m_Origin;

    private void Awake()
    {
        if (m_Material == null)
        {
            m_Material = new Material(Shader.Find("Hidden/ScannerEffect"));
        }
    }

    public void SetScanDistance(float distance)
    {
        m_Material.SetFloat("_ScanDistance", distance);
    }
}
