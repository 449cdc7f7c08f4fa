using UnityEngine;

/// <summary>
/// Connectivity flag checked before purchases and price display.
/// </summary>
public static class InternetChecker
{
    public static bool internetOn
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }
}
