/*
 * Matches a candidate when at least one of its formatted text fragments meets every formatting
 * filter that is set. Null colour ranges, a null or empty font name and null style flags switch
 * their filters off. The size range has no off state, but the default of 0 to float.MaxValue lets
 * any non-negative size through. Colours are compared in hue, saturation and brightness, with hue
 * ranges allowed to wrap around 360 degrees.
 */
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public class TextFormattingSearchCriteria : SearchCriteria
    {
        private float m_minFontSize;
        private float m_maxFontSize;

        private ColorRange m_foreColorRange;
        private ColorRange m_backColorRange;
        private string m_fontName;

        private bool? m_fontBold;
        private bool? m_fontItalic;
        private bool? m_fontUnderline;
        private bool? m_fontStrikeout;

        public TextFormattingSearchCriteria()
        {
            // The defaults turn every filter off except the size range, so a fresh instance
            // matches any candidate with at least one fragment of non-negative size.
            ForegroundColorRange = null;
            BackgroundColorRange = null;
            FontName = null;
            MinFontSize = 0f;
            MaxFontSize = float.MaxValue;
            FontBold = null;
            FontItalic = null;
            FontUnderline = null;
            FontStrikeout = null;
        }

        public ColorRange ForegroundColorRange
        {
            get
            {
                return m_foreColorRange;
            }
            set
            {
                m_foreColorRange = value;
            }
        }

        public ColorRange BackgroundColorRange
        {
            get
            {
                return m_backColorRange;
            }

            set
            {
                m_backColorRange = value;
            }
        }

        public string FontName
        {
            get
            {
                return m_fontName;
            }

            set
            {
                m_fontName = value;
            }
        }

        public float MinFontSize
        {
            get
            {
                return m_minFontSize;
            }

            set
            {
                // Min and max are checked separately and never against each other, so a minimum
                // above the maximum makes every size test fail.
                ArgumentChecker.bzh(StringLookup.aix(1145195239), (double)value, 0d);
                m_minFontSize = value;
            }
        }

        public float MaxFontSize
        {
            get
            {
                return m_maxFontSize;
            }

            set
            {
                ArgumentChecker.bzg(StringLookup.aix(1145195239), (double)value, 0d);
                m_maxFontSize = value;
            }
        }

        public bool? FontBold
        {
            get
            {
                return m_fontBold;
            }

            set
            {
                m_fontBold = value;
            }
        }

        public bool? FontItalic
        {
            get
            {
                return m_fontItalic;
            }

            set
            {
                m_fontItalic = value;
            }
        }

        public bool? FontUnderline
        {
            get
            {
                return m_fontUnderline;
            }

            set
            {
                m_fontUnderline = value;
            }
        }

        public bool? FontStrikeout
        {
            get
            {
                return m_fontStrikeout;
            }

            set
            {
                m_fontStrikeout = value;
            }
        }

        internal override bool Matches(PossibleWatermark value)
        {
            // The filters run in order and each failed test moves to the next fragment, so one
            // fragment must pass every active filter; it is not enough for different fragments to
            // pass different filters.
            foreach (FormattedTextFragment fragment in value.FormattedTextFragments)
            {
                if (ForegroundColorRange != null && !CheckColorMeetsCriteria(fragment.ForegroundColor, ForegroundColorRange))
                {
                    continue;
                }

                if (BackgroundColorRange != null && !CheckColorMeetsCriteria(fragment.BackgroundColor, BackgroundColorRange))
                {
                    continue;
                }

                // The font name comparison uses string != and so is case-sensitive.
                if (!string.IsNullOrEmpty(FontName) && fragment.Font.FamilyName != FontName)
                {
                    continue;
                }

                if (!(fragment.Font.Size >= MinFontSize && fragment.Font.Size <= MaxFontSize))
                {
                    continue;
                }

                if (FontBold.HasValue && fragment.Font.Bold != FontBold.Value)
                {
                    continue;
                }

                if (FontItalic.HasValue && fragment.Font.Italic != FontItalic.Value)
                {
                    continue;
                }

                if (FontUnderline.HasValue && fragment.Font.Underline != FontUnderline.Value)
                {
                    continue;
                }

                if (FontStrikeout.HasValue && fragment.Font.Strikeout != FontStrikeout.Value)
                {
                    continue;
                }

                return true;
            }

            // A candidate with no fragments, or where every fragment fails some filter, does not
            // match.
            return false;
        }

        internal override void Accept(CriteriaVisitor visitor)
        {
            visitor.__nd095348469555dec600ad411(this);
        }

        private static bool CheckColorMeetsCriteria(Color color, ColorRange current)
        {
            // An empty colour matches only an empty range, and an empty range matches only an
            // empty colour.
            if (current.IsEmpty || color.IsEmpty)
            {
                return color.IsEmpty == current.IsEmpty;
            }

            float hue = color.GetHue();
            float saturation = color.GetSaturation();
            float brightness = color.GetBrightness();

            // A MaxHue below MinHue means the range wraps through 0. For example, MinHue 330 and
            // MaxHue 30 accept hue 350 through the 330–360 branch and hue 10 through the 0–30
            // branch, but reject hue 180.
            bool hueMatches = (current.MaxHue >= current.MinHue && IsValueInRange(hue, current.MinHue, current.MaxHue))
                || (current.MaxHue < current.MinHue && (IsValueInRange(hue, current.MinHue, 360f) || IsValueInRange(hue, 0f, current.MaxHue)));

            // Brightness is checked only after hue and saturation both pass.
            if (hueMatches && IsValueInRange(saturation, current.MinSaturation, current.MaxSaturation))
            {
                return IsValueInRange(brightness, current.MinBrightness, current.MaxBrightness);
            }

            return false;
        }

        private static bool IsValueInRange(float value, float min, float max)
        {
            // Both bounds are inclusive and widened by float.Epsilon.
            return value >= min - float.Epsilon && value <= max + float.Epsilon;
        }
    }
}
