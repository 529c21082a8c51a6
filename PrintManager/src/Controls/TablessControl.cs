using System.Drawing;
using System.Windows.Forms;

namespace PrintManager.Controls
{
    /// <summary>
    /// Tab control without a tab strip: each page fills the whole control, so pages are changed
    /// only from code (SelectTab, SelectedIndex).
    /// </summary>
    public class TablessControl : TabControl
    {
        /// <summary>
        /// The pages are laid out in this rectangle; the whole client area leaves no room for the
        /// strip, which the selected page then covers.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get { return ClientRectangle; }
        }
    }
}
