using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

namespace GrandSniperZombieShow
{
    /// <summary>
    /// Opens the app's service dialogs from the OneButtonDialog prefab in Resources, with the
    /// texts of a DialogLocalization. A dialog survives scene loads, so an awaited one still
    /// completes.
    /// </summary>
    public static class AbstractUIManager
    {
        public const string OneButtonDialogPrefab = "OneButtonDialog";

        /// <summary>
        /// Completes when the dialog is closed, by its button or by its close button.
        /// </summary>
        public static Task<OneButtonDialog> OneButtonDialog(DialogLocalization localization)
        {
            // Continuations run later on the frame loop, after the click has destroyed the dialog.
            var closed = new TaskCompletionSource<OneButtonDialog>(TaskCreationOptions.RunContinuationsAsynchronously);
            OneButtonDialog dialog = null;
            dialog = Create(localization, () => closed.TrySetResult(dialog));
            dialog.CloseButtonCallback = () => closed.TrySetResult(dialog);
            return closed.Task;
        }

        /// <summary>
        /// Completes as soon as the dialog shows; onButton runs on its button, and the caller may
        /// then set up the close button.
        /// </summary>
        public static Task<OneButtonDialog> OneButtonDialog(DialogLocalization localization, UnityAction onButton)
        {
            return Task.FromResult(Create(localization, onButton));
        }

        private static OneButtonDialog Create(DialogLocalization localization, UnityAction onButton)
        {
            var dialog = Object.Instantiate(Resources.Load<GameObject>(OneButtonDialogPrefab)).GetComponent<OneButtonDialog>();
            Object.DontDestroyOnLoad(dialog.gameObject);
            dialog.Init(localization.Header, localization.Message, localization.Button, onButton);
            return dialog;
        }
    }
}
