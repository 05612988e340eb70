/*
 * Describes one font by name, size and style and measures text with a TrueType font that is loaded
 * when first needed and, if cacheTT is set, kept for later calls. The point size can be scaled for
 * zoom before measuring. Several instances can share one TrueType font, since it depends only on
 * name and style and the size is passed with each measurement; the calculators use this so a face
 * is not loaded twice. When a lookup fails, a caching instance counts each character as one unit
 * wide, and GetDsiplayable treats all characters as fitting.
 */
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Format
{
    internal class DigitCalculatorFont
    {

        /// <summary>
        /// When true, a loaded TrueType font is kept in m_TTFont. When false and none was supplied,
        /// the face is looked up on every measurement.
        /// </summary>
        private readonly bool m_CacheTT;

        private readonly string m_FontName;

        private readonly int m_FontSize;

        private readonly System.Drawing.FontStyle m_FontStyle;

        private TTFont m_TTFont;

        internal DigitCalculatorFont(string fontName, int fontSize, System.Drawing.FontStyle fontStyle, bool cacheTT,
            DigitCalculatorFont defaultFont)
        {
            m_FontName = fontName;
            m_FontSize = fontSize;
            m_FontStyle = fontStyle;
            m_CacheTT = cacheTT;
            // Sharing only works if the default has already loaded its face; otherwise this font
            // loads its own later.
            if (defaultFont != null && fontName == defaultFont.m_FontName && fontStyle == defaultFont.m_FontStyle)
            {
                m_TTFont = defaultFont.m_TTFont;
            }
        }

        internal DigitCalculatorFont(string fontName, int fontSize, System.Drawing.FontStyle fontStyle, TTFont ttFont)
        {
            m_FontName = fontName;
            m_FontSize = fontSize;
            m_FontStyle = fontStyle;
            // The given face is used as is; with a null ttFont nothing is cached and every call
            // looks the face up.
            m_CacheTT = false;
            m_TTFont = ttFont;
        }

        internal bool IsEqualsFont(DigitCalculatorFont another)
        {
            // Equal by reference, or by size, style and name.
            return this == another ||
                   m_FontSize == another.m_FontSize && m_FontStyle == another.m_FontStyle &&
                   m_FontName == another.m_FontName;
        }

        internal bool IsEquals(string fontName, int fontSize, System.Drawing.FontStyle fontStyle)
        {
            return fontSize == m_FontSize && fontStyle == m_FontStyle && fontName == m_FontName;
        }

        internal bool IsSameTTFont(string fontName, System.Drawing.FontStyle fontStyle)
        {
            // Size is left out because the TrueType data serves every size.
            return fontStyle == m_FontStyle && fontName == m_FontName;
        }

        internal double GetStringWidth(string str)
        {
            return GetStringWidth(str, false, false, 1);
        }

        internal double GetStringWidth(string str, bool isPrintView, bool zoomFont, double zoom)
        {
            float fontSize;
            if (zoomFont)
            {
                // With zoomFont the point size is first scaled for the zoom by PageHelper;
                // otherwise the stored size is used.
                fontSize = PageHelper.CalculatePrintViewFontSize(m_FontSize, (float)zoom);
            }
            else
            {
                fontSize = m_FontSize;
            }
            if (m_TTFont != null)
            {
                return PalDrawingUtil.GetStringWidth(str, m_TTFont, fontSize, isPrintView);
            }
            if (m_CacheTT)
            {
                m_TTFont = PalDrawingUtil.GetTTFont(m_FontName, m_FontStyle);
                // A failed lookup leaves m_TTFont null, so the next call tries again.
                if (m_TTFont == null)
                {
                    if (PalDebugUtil.DebugEnabled())
                    {
                        PalDebugUtil.Debug("Cannot find font: " + m_FontName);
                    }
                    // Without a face every character counts as one unit, so "123" measures 3.
                    return str.Length;
                }
                return PalDrawingUtil.GetStringWidth(str, m_TTFont, fontSize, isPrintView);
            }
            TTFont ttFont = PalDrawingUtil.GetTTFont(m_FontName, m_FontStyle);
            return PalDrawingUtil.GetStringWidth(str, ttFont, fontSize, isPrintView);
        }

        internal double GetCharWidth(char c)
        {
            return GetCharWidth(c, false, false, 1);
        }

        internal double GetCharWidth(char c, bool isPrintView, bool zoomFont, double zoom)
        {
            float fontSize;
            if (zoomFont)
            {
                fontSize = PageHelper.CalculatePrintViewFontSize(m_FontSize, (float)zoom);
            }
            else
            {
                fontSize = m_FontSize;
            }
            if (m_TTFont != null)
            {
                return PalDrawingUtil.GetCharWidth(c, m_TTFont, fontSize, isPrintView);
            }
            if (m_CacheTT)
            {
                m_TTFont = PalDrawingUtil.GetTTFont(m_FontName, m_FontStyle);
                if (m_TTFont == null)
                {
                    if (PalDebugUtil.DebugEnabled())
                    {
                        PalDebugUtil.Debug("Cannot find font: " + m_FontName);
                    }
                    // Without a face a character counts as one unit wide.
                    return 1;
                }
                return PalDrawingUtil.GetCharWidth(c, m_TTFont, fontSize, isPrintView);
            }
            TTFont ttFont = PalDrawingUtil.GetTTFont(m_FontName, m_FontStyle);
            return PalDrawingUtil.GetCharWidth(c, ttFont, fontSize, isPrintView);
        }

        internal int GetDsiplayable(double wSpace, char[] cs, bool isPrintView, bool zoomFont, double zoom)
        {
            float fontSize;
            if (zoomFont)
            {
                fontSize = PageHelper.CalculatePrintViewFontSize(m_FontSize, (float) zoom);
            }
            else
            {
                fontSize = m_FontSize;
            }
            TTFont font = m_TTFont;
            if (font == null)
            {
                font = PalDrawingUtil.GetTTFont(m_FontName, m_FontStyle);
                if (font == null)
                {
                    if (PalDebugUtil.DebugEnabled())
                    {
                        PalDebugUtil.Debug("Cannot find font: " + m_FontName);
                    }
                    // Without a face every character is taken to fit.
                    return cs.Length;
                }
                if (m_CacheTT)
                {
                    m_TTFont = font;
                }
            }
            double w = 0.0;
            // Adds character widths until the total exceeds wSpace and returns that character's
            // index, which is the number that fit. For example, three characters 7 wide in a space
            // of 20 sum to 7, 14, 21 and return 2.
            for (int i = 0; i < cs.Length; i++)
            {
                w += PalDrawingUtil.GetCharWidth(cs[i], font, fontSize, isPrintView);
                if (w > wSpace)
                    return i;
            }
            return cs.Length;
        }

        internal double GetDigitWidth(bool isPrintView, bool zoomFont, double zoom)
        {
            // Average width of the ten digits.
            return GetStringWidth("0123456789", isPrintView, zoomFont, zoom) / 10;
        }

        internal string FontName
        {
            get { return m_FontName; }
        }

        internal int FontSize
        {
            get { return m_FontSize; }
        }

        internal System.Drawing.FontStyle FontStyle
        {
            get { return m_FontStyle; }
        }

        internal TTFont TTFont
        {
            get { return m_TTFont; }
        }
    }
}
