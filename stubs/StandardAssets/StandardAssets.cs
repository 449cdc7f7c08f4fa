// Stand-in for Unity Standard Assets: the pause menu (PauseMenu) and the ImageEffects namespace, which src names
// only in usings.
using UnityEngine;

/// <summary>The Standard Assets pause menu; MenuOff closes it and lets time run again.</summary>
public class PauseMenu : MonoBehaviour
{
    public void MenuOff()
    {
        Time.timeScale = 1f;
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>Gives the namespace a type, so that <c>using UnityStandardAssets.ImageEffects;</c> compiles.</summary>
    internal static class NamespaceMarker { }
}
