using System.Security.Permissions;
using System.Windows.Forms;

namespace PrintManager.Controls
{
    /// <summary>
    /// Tab control that steps one page at a time. At either end, Next and Back leave the selection
    /// alone and return false.
    /// </summary>
    class WizardPages : TablessControl
    {
        /// <summary>
        /// Move forward one tab.
        /// </summary>
        public bool Next()
        {
            if (CanGoForward())
            {
                SelectTab(SelectedIndex + 1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Move back one tab.
        /// </summary>
        public bool Back()
        {
            if (CanGoBack())
            {
                SelectTab(SelectedIndex - 1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if user can move back.
        /// </summary>
        public bool CanGoBack()
        {
            // With no tabs SelectedIndex is -1, so both checks return false.
            return SelectedIndex > 0;
        }

        /// <summary>
        /// Checks if user can move forward.
        /// </summary>
        public bool CanGoForward()
        {
            return SelectedIndex + 1 < TabCount;
        }

    }
}
