/*
 * Every 10 seconds, restarts a scan effect from the emitter's position. While scanning, the
 * distance grows by scanVelocity units per second of game time. Each frame the distance, width and
 * colors are pushed to the scanner's material.
 */
using System.Collections;
using UnityEngine;

public class MenuCameraScanLine : MonoBehaviour
{
    public static MenuCameraScanLine instance;

    public Camera camera;
    public ScannerCameraEffect scanner;
    public Transform emitter;

    public float scanVelocity = 30;
    [Range(1, 20)] public float scanWidth = 3.5f;
    public Color leading;
    public Color middle;
    public Color trail;
    public Color horizontalBar;

    float _scanDistance;
    /// <summary>
    /// Never cleared, so after the first start the distance keeps growing until the next restart
    /// resets it.
    /// </summary>
    bool _scanning;

    private void Awake()
    {
        instance = this;
    }

    IEnumerator Start()
    {
        while (true)
        {
            DrawScanLine();
            // Interval between scan starts: 10 seconds.
            yield return new WaitForSeconds(5 * 2);
        }
    }

    private void Update()
    {
        if (_scanning)
        {
            _scanDistance += Time.deltaTime * scanVelocity;
        }

        scanner.SetScanDistance(_scanDistance);

        scanner.m_Material.SetFloat("_ScanWidth", scanWidth);
        scanner.m_Material.SetColor("_LeadColor", leading);
        scanner.m_Material.SetColor("_MidColor", middle);
        scanner.m_Material.SetColor("_TrailColor", trail);
        scanner.m_Material.SetColor("_HBarColor", horizontalBar);
    }

    public void DrawScanLine()
    {
        _scanning = true;
        _scanDistance = 0;

        scanner.m_Origin = emitter.position;
    }
}
