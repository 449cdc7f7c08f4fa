/*
 * A button icon with no event hookups; its sprite changes only through direct calls to the base
 * setters.
 */
namespace UI.Settings
{
    public class ControlsImage : ButtonImage
    {
        protected override void OnEnable()
        {
        }

        protected override void OnDisable()
        {
        }
    }
}
