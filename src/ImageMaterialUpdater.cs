/*
 * Each frame, moves the assigned material's main texture offset to a random point between 0 and
 * 1000 on both axes, which gives a flickering noise look on anything that uses that material.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageMaterialUpdater : MonoBehaviour
{
    public Material material;

    private Material _materialInstance;

    private Image _image;

    private void Awake()
    {
        _image = GetComponent<Image>();
    }
    private void Update()
    {
        float offset = Random.Range(0f, 1000f);

        material.SetTextureOffset("_MainTex", new Vector2(offset, offset));
    }
}
