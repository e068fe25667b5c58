using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace ScreenCapture
{
    /// <summary>
    /// Saves the picture of a window of this program to a file.
    /// </summary>
    public class ScreenCapture
    {
        /// <summary>
        /// Copies the screen pixels of the window behind the handle, its child controls included,
        /// into a bitmap and saves it in the given format. The file is written by GDI+, which
        /// MONO_IOMAP does not reach, so a Windows-style path is turned into this system's
        /// separators first.
        /// </summary>
        public void CaptureWindowToFile(IntPtr handle, string filename, ImageFormat format)
        {
            Control control = Control.FromHandle(handle);
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, control.Size);
                bitmap.Save(filename.Replace('\\', Path.DirectorySeparatorChar), format);
            }
        }
    }
}
