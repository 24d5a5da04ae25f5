/*
 * Maps a CustomButtonStyle to the font and colors for drawing a button in each state: normal,
 * highlighted, pressed and disabled fill, text, borders and focus rectangle. Every color getter
 * returns the caller's customColor only for Custom, fixed values for Default, Blue and White, and
 * Color.Transparent for any other enum value. The methods keep no state of their own apart from
 * the two static fonts, so they can be called in any order.
 */
using System.Drawing;

namespace ObroVik.AddIns.Templates.CustomControls
{
    public static class CustomButtonUtils
    {
        #region colors
        /// <summary>
        /// Returned by GetFont for every style except Custom; the field is public and not readonly,
        /// so assigning it changes the font all non-Custom buttons get from then on.
        /// </summary>
        public static Font DefaultFont = new Font("Segoe UI", 9.0F, FontStyle.Regular);
        public static Font BadgeFont = new Font("Segoe UI Semibold", 6.75F, FontStyle.Bold);
        #endregion
        /// <summary>
        /// For Custom the passed font comes back unchanged, even if it is null; there is no
        /// fallback to DefaultFont.
        /// </summary>
        public static Font GetFont(CustomButtonStyle style, Font customFont)
        {
            if (style == CustomButtonStyle.Custom)
                return customFont;
            return DefaultFont;
        }

        /// <summary>
        /// Default yields Transparent here, so a Default button only shows a colored fill when
        /// highlighted or pressed.
        /// </summary>
        public static Color GetBackgroundColor(CustomButtonStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomButtonStyle.Custom:
                    return customColor;
                case CustomButtonStyle.Default:
                    return Color.Transparent;
                case CustomButtonStyle.Blue:
                    return Color.FromArgb(69, 130, 191);
                case CustomButtonStyle.White:
                    return Color.White;
            }
            // Reached only for values outside the four cases, such as an integer cast to the enum;
            // it returns Transparent instead of throwing.
            return Color.Transparent;
        }

        /// <summary>
        /// White stays White when highlighted, so for White the hover change comes from
        /// GetHighlitedBordersColor darkening the border from 173 to 112.
        /// </summary>
        public static Color GetHighlitedColor(CustomButtonStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomButtonStyle.Custom:
                    return customColor;
                case CustomButtonStyle.Default:
                    return Color.FromArgb(205, 230, 247);
                case CustomButtonStyle.Blue:
                    return Color.FromArgb(83, 156, 230);
                case CustomButtonStyle.White:
                    return Color.White;
            }
            return Color.Transparent;
        }

        /// <summary>
        /// Pressed shades are darker than the highlighted ones for each built-in style, e.g. Blue
        /// goes from (83, 156, 230) on highlight to (60, 113, 166) when pressed.
        /// </summary>
        public static Color GetPressedColor(CustomButtonStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomButtonStyle.Custom:
                    return customColor;
                case CustomButtonStyle.Default:
                    return Color.FromArgb(146, 192, 224);
                case CustomButtonStyle.Blue:
                    return Color.FromArgb(60, 113, 166);
                case CustomButtonStyle.White:
                    return Color.FromArgb(240, 240, 240);
            }
            return Color.Transparent;
        }

        /// <summary>
        /// Blue and White both turn the same light grey (240, 240, 240) when disabled, so a
        /// disabled Blue button no longer looks blue.
        /// </summary>
        public static Color GetDisabledColor(CustomButtonStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomButtonStyle.Custom:
                    return customColor;
                case CustomButtonStyle.Default:
                    return Color.Transparent;
                case CustomButtonStyle.Blue:
                    return Color.FromArgb(240, 240, 240);
                case CustomButtonStyle.White:
                    return Color.FromArgb(240, 240, 240);
            }
            return Color.Transparent;
        }

        /// <summary>
        /// Blue pairs white text with its blue fill; Default and White use dark grey (33, 33, 33).
        /// </summary>
        public static Color GetTextColor(CustomButtonStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomButtonStyle.Custom:
                    return customColor;
                case CustomButtonStyle.Default:
                    return Color.FromArgb(33, 33, 33);
                case CustomButtonStyle.Blue:
                    return Color.White;
                case CustomButtonStyle.White:
                    return Color.FromArgb(33, 33, 33);
            }
            return Color.Transparent;
        }

        /// <summary>
        /// All three built-in styles share grey (109, 109, 109) for disabled text; only Custom
        /// differs.
        /// </summary>
        public static Color GetDisabledTextColor(CustomButtonStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomButtonStyle.Custom:
                    return customColor;
                case CustomButtonStyle.Default:
                    return Color.FromArgb(109, 109, 109);
                case CustomButtonStyle.Blue:
                    return Color.FromArgb(109, 109, 109);
                case CustomButtonStyle.White:
                    return Color.FromArgb(109, 109, 109);
            }
            return Color.Transparent;
        }

        /// <summary>
        /// Of the built-in styles only White draws a visible border (173, 173, 173) in the normal
        /// state.
        /// </summary>
        public static Color GetBordersColor(CustomButtonStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomButtonStyle.Custom:
                    return customColor;
                case CustomButtonStyle.Default:
                    return Color.Transparent;
                case CustomButtonStyle.Blue:
                    return Color.Transparent;
                case CustomButtonStyle.White:
                    return Color.FromArgb(173, 173, 173);
            }
            return Color.Transparent;
        }

        public static Color GetHighlitedBordersColor(CustomButtonStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomButtonStyle.Custom:
                    return customColor;
                case CustomButtonStyle.Default:
                    return Color.Transparent;
                case CustomButtonStyle.Blue:
                    return Color.Transparent;
                case CustomButtonStyle.White:
                    return Color.FromArgb(112, 112, 112);
            }
            return Color.Transparent;
        }

        /// <summary>
        /// Blue gains the same grey border as White when disabled, while Default stays borderless.
        /// </summary>
        public static Color GetDisabledBordersColor(CustomButtonStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomButtonStyle.Custom:
                    return customColor;
                case CustomButtonStyle.Default:
                    return Color.Transparent;
                case CustomButtonStyle.Blue:
                    return Color.FromArgb(173, 173, 173);
                case CustomButtonStyle.White:
                    return Color.FromArgb(173, 173, 173);
            }
            return Color.Transparent;
        }

        /// <summary>
        /// The focus rectangle contrasts with the fill: white on the Blue background, black on
        /// Default and White.
        /// </summary>
        public static Color GetFocusRectColor(CustomButtonStyle style, Color customColor)
        {
            switch (style)
            {
                case CustomButtonStyle.Custom:
                    return customColor;
                case CustomButtonStyle.Default:
                    return Color.Black;
                case CustomButtonStyle.Blue:
                    return Color.White;
                case CustomButtonStyle.White:
                    return Color.Black;
            }
            return Color.Transparent;
        }
    }
}
