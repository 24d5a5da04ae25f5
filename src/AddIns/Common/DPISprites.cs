using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// Sprite sets of the shared images, one image per DPI step, and the skin for a DPI.
    /// </summary>
    public static class DPISprites
    {
        private static SpriteSet informer;

        /// <summary>
        /// There is no 192 DPI image, so the 144 image also serves 200%.
        /// </summary>
        public static SpriteSet Informer
        {
            get
            {
                if (informer == null)
                {
                    informer = new SpriteSet();
                    informer.Sprite100 = ObroVik.AddIns.Templates.Images.informer_96;
                    informer.Sprite125 = ObroVik.AddIns.Templates.Images.informer_120;
                    informer.Sprite150 = ObroVik.AddIns.Templates.Images.informer_144;
                    informer.Sprite200 = ObroVik.AddIns.Templates.Images.informer_144;
                }
                return informer;
            }
        }

        /// <summary>
        /// The skin drawn for the given DPI, with the same steps as DPIImages.SkinName.
        /// </summary>
        public static string GetSkinName(int dpi)
        {
            if (dpi >= 192)
                return "Blue_192";
            if (dpi >= 144)
                return "Blue_144";
            if (dpi >= 120)
                return "Blue_120";
            return "Blue_buttons";
        }
    }
}
