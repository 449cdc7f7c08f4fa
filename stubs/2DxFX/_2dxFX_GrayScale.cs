// Stand-in for the 2DxFX grayscale effect: while enabled, the sprite or image on its object shows in grey.
using UnityEngine;

/// <summary>Grayscale effect; its state is <c>enabled</c>.</summary>
public class _2dxFX_GrayScale : MonoBehaviour
{
}
