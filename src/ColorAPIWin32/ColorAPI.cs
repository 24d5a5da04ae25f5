using System.Drawing;

namespace ColorAPIWin32
{
    /// <summary>
    /// Colour conversions between GDI COLORREF values (0x00BBGGRR) and System.Drawing colours.
    /// </summary>
    public static class ColorAPI
    {
        public static Color FromColorRef(int colorRef)
        {
            return Color.FromArgb(colorRef & 0xFF, (colorRef >> 8) & 0xFF, (colorRef >> 16) & 0xFF);
        }

        public static int ToColorRef(Color color)
        {
            return color.R | (color.G << 8) | (color.B << 16);
        }
    }
}
