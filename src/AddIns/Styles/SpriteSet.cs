using System.Drawing;

namespace ObroVik.AddIns.Styles
{
    /// <summary>
    /// One image drawn for each scaling step: 100% (96 DPI), 125% (120), 150% (144) and 200%
    /// (192).
    /// </summary>
    public class SpriteSet
    {
        public Image Sprite100 { get; set; }
        public Image Sprite125 { get; set; }
        public Image Sprite150 { get; set; }
        public Image Sprite200 { get; set; }

        /// <summary>
        /// Takes the largest step not above the DPI, for example the 150% image at 168 DPI. A
        /// missing image falls back to the next smaller one, then to any image of the set.
        /// </summary>
        public Image GetSprite(int dpi)
        {
            Image[] sprites = new Image[] { this.Sprite100, this.Sprite125, this.Sprite150, this.Sprite200 };
            int index = dpi >= 192 ? 3 : dpi >= 144 ? 2 : dpi >= 120 ? 1 : 0;
            for (int i = index; i >= 0; i--)
            {
                if (sprites[i] != null)
                    return sprites[i];
            }
            for (int i = index + 1; i < sprites.Length; i++)
            {
                if (sprites[i] != null)
                    return sprites[i];
            }
            return null;
        }
    }
}
