/*
 * Draws a sine wave shaped by a bell curve and rebuilds every point each frame into a world
 * LineRenderer, a UI line, or both, depending on which is assigned. Other components set
 * amplitude, speed and frequency through public fields. GetVertexCount and GetPos hold the shared
 * geometry, so both lines match. UI points stay in local units, while world points are offset by
 * the transform's position.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class AudioVisualizer : MonoBehaviour
{
    public UILineRenderer uiLineRenderer;
    public LineRenderer lineRenderer;

    private float _waveAmp;
    public float waveAmp
    {
        get
        {
            return _waveAmp;
        }
        set
        {
            _waveAmp = value;
        }
    }

    public Color color = Color.white;
    public float lineWidth = 0.1f;
    public int lengthOfLineRenderer = 20;
    [Range(1, 10)]
    public float density = 1;
    public float waveSpeed = 10.0f;
    public float waveFrequency = 1000;
    public float maxAmplitude = 1;
    public float waveZoneWidth = 2;

    private float _divider = 20;

    void Start()
    {
        InitLineRenderer();
        InitUILineRenderer();
    }

    private void Update()
    {
        MakeLineRenderer();
        MakeUILineRenderer();
    }

    private void InitLineRenderer()
    {
        if (!lineRenderer)
            return;

        lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
        lineRenderer.startColor = color;
        lineRenderer.endColor = color;
    }

    private void MakeLineRenderer()
    {
        if (!lineRenderer)
            return;

        lineRenderer.SetWidth(lineWidth, lineWidth);
        int vertexCount = GetVertexCount();
        lineRenderer.SetVertexCount(vertexCount);
        for (int i = 0; i < vertexCount; i++)
        {
            lineRenderer.SetPosition(i, GetPos(i) + transform.position);
        }
    }

    private void InitUILineRenderer()
    {
        if (!uiLineRenderer)
            return;

        uiLineRenderer.color = color;
    }

    private void MakeUILineRenderer()
    {
        if (!uiLineRenderer)
            return;

        uiLineRenderer.LineThickness = lineWidth;
        int vertexCount = GetVertexCount();
        uiLineRenderer.Points = new Vector2[vertexCount];
        for (int i = 0; i < vertexCount; i++)
        {
            uiLineRenderer.Points[i] = GetPos(i);
        }
    }

    private int GetVertexCount()
	{
        // With the defaults, 20 * 2 / 20 gives 2 vertices. The division is done in float and then
        // truncated, so a length of 25 gives 2 and a length of 30 gives 3. Negative lengths clamp
        // to zero vertices.
        return Mathf.Clamp((int)(lengthOfLineRenderer * 2 / _divider), 0, int.MaxValue);
    }

    private Vector3 GetPos(int vertexId)
    {
        // The phase grows with the vertex index times density and with time times waveSpeed, so
        // the wave scrolls. waveFrequency scales the whole phase.
        float xloc = Mathf.PI * (vertexId * density / 10 + Time.time * waveSpeed) * waveFrequency / 100 * _divider;
        // This is a Gaussian envelope centred where vertexId * 20 equals lengthOfLineRenderer, and
        // waveZoneWidth widens it. Its peak is 1/sqrt(2π), about 0.399.
        float falloff = Mathf.Exp(-Mathf.Pow(vertexId * _divider - lengthOfLineRenderer, 2) / (waveZoneWidth * 1000)) / Mathf.Sqrt(2 * Mathf.PI);
        // Points are spaced _divider / 2 apart on x. A negative amplitude clamps to 0, so the
        // height never exceeds 100 * maxAmplitude * 0.399 in size.
        Vector3 vert = new Vector3(vertexId / 2f * _divider, Mathf.Clamp(_waveAmp  * maxAmplitude, 0, 100 * maxAmplitude) * falloff * Mathf.Sin(xloc), 0);
        return vert;
    }
}
