/*
 * Gives a checkbox control an image that follows its checked state: two images are captured at
 * construction and swapped whenever the state changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace PrintManager.Controls
{
    public class ToggleButton : CheckBox
    {
        public Bitmap bmChecked;
        public Bitmap bmUnChecked;

        public ToggleButton()
        {
            // A throwaway checkbox is drawn unchecked, then checked, into bitmaps of its own size,
            // then disposed.
            CheckBox cb = new CheckBox();
            cb.AutoSize = true;
            cb.BackColor = Color.Transparent;
            cb.Size = new Size(15, 14);
            cb.UseVisualStyleBackColor = false;
            bmChecked = new Bitmap(cb.Width, cb.Height);
            bmUnChecked = new Bitmap(cb.Width, cb.Height);
            cb.Checked = false;
            cb.DrawToBitmap(bmUnChecked, new Rectangle(0, 0, cb.Width, cb.Height));
            cb.Checked = true;
            cb.DrawToBitmap(bmChecked, new Rectangle(0, 0, cb.Width, cb.Height));
            cb.Dispose();
            this.CheckedChanged += new EventHandler(btnToggleButton_CheckedChanged);
            // The handler only fires on later changes, so the starting image is set here.
            this.Image = Checked ? bmChecked : bmUnChecked;
        }

        void btnToggleButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Image = Checked ? bmChecked : bmUnChecked;
        }
    }
}
