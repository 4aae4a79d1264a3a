/*
 * Captures screen pixels into a new bitmap, either for the client area of a window that belongs to
 * a Windows Forms control in this process or for the whole virtual desktop. Both cases share one
 * helper that copies a screen rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lornevia.CommonAndInterfaces.Utility
{
    public static class CaptureWindow
    {
        /// <summary>
        /// The window's client area, or null where the handle names no window.
        /// </summary>
        public static Image GetHwndImage(IntPtr hWnd)
        {
            // Control.FromHandle finds only controls created in this process, so a foreign handle
            // or zero yields null.
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return null;
            }
            // The client rectangle is mapped to screen coordinates because the copy reads screen
            // pixels, so anything covering the window is captured too.
            return GetScreenImage(control.RectangleToScreen(control.ClientRectangle));
        }

        public static Image GetDesktopImage()
        {
            // The virtual screen spans all monitors and may start at negative coordinates.
            return GetScreenImage(SystemInformation.VirtualScreen);
        }

        private static Image GetScreenImage(Rectangle bounds)
        {
            Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            // The caller owns the returned bitmap and disposes it.
            return bitmap;
        }
    }
}
