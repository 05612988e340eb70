/*
 * Exposes skin font and colour settings read from KHSkins.KHSkin, converting each value on first
 * read and caching it in static fields, so every Skin instance shares one cache for the life of
 * the process.
 */
using System.Windows.Media;

namespace MelteZo
{
    public class Skin
    {
        private static Color moBodyFill;
        private static Color moControlBrush;
        private static Color moHighlightBrush;
        private static FontFamily moFontFamily;
        private static double mdDefaultFontSize;

        /// <summary>
        /// Color is a struct and has no null state, so these flags record whether the matching
        /// colour has already been loaded.
        /// </summary>
        private static bool mbBodyFill = false;
        private static bool mbControlBrush = false;
        private static bool mbHighlightBrush = false;

        public FontFamily FontFamily
        {
            get
            {
                // The font family is converted from its string form only once, and after that the
                // cached FontFamily is returned.
                if (moFontFamily == null)
                {
                    moFontFamily = (FontFamily)new FontFamilyConverter().ConvertFromString(KHSkins.KHSkin.FontFamily);
                }
                return moFontFamily;
            }
        }

        public double DefaultFontSize
        {
            get
            {
                // Zero also means "not loaded yet", so a source size of zero is read again on
                // every call.
                if (mdDefaultFontSize == 0)
                {
                    mdDefaultFontSize = KHSkins.KHSkin.DefaultFontSize;
                }
                return mdDefaultFontSize;
            }
        }

        public Color BodyFill
        {
            get
            {
                if (mbBodyFill)
                {
                    return moBodyFill;
                }
                else
                {
                    // The flag is set before converting, so if ConvertFromString throws, later
                    // reads return the default Color left in the field instead of trying again. A
                    // null result also falls back to a default Color.
                    mbBodyFill = true;
                    moBodyFill = (Color)(System.Windows.Media.ColorConverter.ConvertFromString(KHSkins.KHSkin.bgBodyFill) ?? new Color());
                    return moBodyFill;
                }
            }
        }

        public Color ControlBrush
        {
            get
            {
                if (mbControlBrush)
                {
                    return moControlBrush;
                }
                else
                {
                    mbControlBrush = true;
                    moControlBrush = (Color)(System.Windows.Media.ColorConverter.ConvertFromString(KHSkins.KHSkin.bgControlBrushKey) ?? new Color());
                    return moControlBrush;
                }
            }
        }

        public Color HighlightBrush
        {
            get
            {
                if (mbHighlightBrush)
                {
                    return moHighlightBrush;
                }
                else
                {
                    // This uses the same load-once pattern as BodyFill, here for the highlight
                    // brush key.
                    mbHighlightBrush = true;
                    moHighlightBrush = (Color)(System.Windows.Media.ColorConverter.ConvertFromString(KHSkins.KHSkin.bgHighlightBrushKey) ?? new Color());
                    return moHighlightBrush;
                }
            }
        }
    }
}
