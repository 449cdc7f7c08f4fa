/*
 * A lazily found singleton that exposes the Image on its own GameObject, caching both the instance
 * lookup and the Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScope : MonoBehaviour
{
    static UIScope _instance;
    public static UIScope instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UIScope>();
            }
            return _instance;
        }
    }

    private Image _image;
    public Image GetImage()
    {
        if(_image == null)
        {
            _image = _instance.GetComponent<Image>();
        }
        return _image;
    }
}
