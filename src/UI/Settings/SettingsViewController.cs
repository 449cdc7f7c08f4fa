/*
 * Settings screen view that adds nothing of its own to BaseViewController.
 */
namespace UI.Settings
{
    public class SettingsViewController : BaseViewController
    {
    }
}
