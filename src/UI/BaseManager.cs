/*
 * Base for screen managers that forward Show and Hide to their assigned view controller.
 */
using UnityEngine;

namespace UI
{
    public abstract class BaseManager : MonoBehaviour
    {
        public BaseViewController viewController;

        public virtual void Show()
        {
            viewController.Show();
        }
        
        public virtual void Hide()
        {
            viewController.Hide();
        }
    }
}
