/// <summary>
/// Fixed texts of the app-launch countdown and the purchase wait alert.
/// </summary>
public static class Words_Template
{
    public static string app_launch = "App launches in";
    public static string please_wait = "Please wait...";
}
