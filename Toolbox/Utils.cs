using System.Windows;
using System.Windows.Media;

namespace Toolbox
{
    public static class Utils
    {
        /// <summary>
        /// The DPI of the screen the visual is on, as X and Y; 96 is 100% scaling.
        /// </summary>
        public static Point GetDPI(Visual visual)
        {
            DpiScale dpi = VisualTreeHelper.GetDpi(visual);
            return new Point(dpi.PixelsPerInchX, dpi.PixelsPerInchY);
        }
    }
}
