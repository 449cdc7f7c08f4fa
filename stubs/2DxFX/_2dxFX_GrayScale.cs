// Stand-in for the 2DxFX grayscale effect component: it only holds enabled; no grey is drawn.
using UnityEngine;

/// <summary>Grayscale effect; its state is <c>enabled</c>.</summary>
public class _2dxFX_GrayScale : MonoBehaviour
{
}
