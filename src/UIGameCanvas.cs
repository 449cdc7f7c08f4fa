/*
 * Lazily found, cached singleton for the game UI canvas. GetCanvas caches the Canvas component
 * from that singleton.
 */
using UnityEngine;

public class UIGameCanvas : MonoBehaviour
{
    private Canvas _canvas;
    private static UIGameCanvas _instance;
    public static UIGameCanvas instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<UIGameCanvas>();
            }
            return _instance;
        }
    }

    public Canvas GetCanvas()
    {
        if(_canvas == null)
        {
            // Reads _instance directly, so the instance property must have been used first to set
            // it.
            _canvas = _instance.GetComponent<Canvas>();
        }
        return _canvas;
    }
}
