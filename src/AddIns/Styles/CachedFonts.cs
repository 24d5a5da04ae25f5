using System.Collections.Generic;
using System.Drawing;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Styles
{
    /// <summary>
    /// Fonts scaled for a monitor DPI. GDI+ sizes point fonts by the system DPI, so a font for a
    /// window on a monitor with another DPI is enlarged by dpi / system DPI. Each font is created
    /// once and shared, so callers must not dispose it.
    /// </summary>
    public static class CachedFonts
    {
        private static readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

        public static Font GetFont(Font font, int dpi)
        {
            float size = font.Size * dpi / DPIUtils.DPI;
            string key = string.Format("{0}|{1}|{2}|{3}", font.FontFamily.Name, size, font.Style, font.Unit);
            lock (fonts)
            {
                Font result;
                if (!fonts.TryGetValue(key, out result))
                {
                    result = new Font(font.FontFamily, size, font.Style, font.Unit, font.GdiCharSet);
                    fonts.Add(key, result);
                }
                return result;
            }
        }
    }
}
