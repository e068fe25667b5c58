using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ScreenCapture
{
    /// <summary>
    /// Saves the picture of a window of this program to a file.
    /// </summary>
    public class ScreenCapture
    {
        /// <summary>
        /// Draws the control behind the handle into a bitmap and saves it in the given format.
        /// </summary>
        public void CaptureWindowToFile(IntPtr handle, string filename, ImageFormat format)
        {
            Control control = Control.FromHandle(handle);
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
                bitmap.Save(filename, format);
            }
        }
    }
}
