/*
 * Shows hint text in an empty TextBox by sending the Win32 EM_SETCUEBANNER message each time
 * WatermarkText is set. Reading Handle creates the window handle if needed, and wParam 0 lets the
 * hint vanish while the box has focus.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrintManager.Controls
{
    public class WatermarkTextBox : TextBox
    {
        private string watermarkText;

        public string WatermarkText
        {
            get { return watermarkText;}
            set
            {
                watermarkText = value;
                SetWatermark(watermarkText);
            }
        }

        private void SetWatermark(string watermarkText)
        {
            SendMessage(Handle, EM_SETCUEBANNER, 0, watermarkText);
        }
       
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);
        const uint ECM_FIRST = 0x1500;
        const uint EM_SETCUEBANNER = ECM_FIRST + 1;
    }
}
