/*
 * Measures against a width and a font set directly by the caller rather than read from a cell. The
 * constructor builds the default font, so InitDefaultFont has nothing to do. SetFont records the
 * wanted font and clears the default flag, and InitCurrentFont builds that font on first use.
 * Width is the value SetWidth last stored, zero until then.
 */
namespace Aspose.Cells.Format
{
    internal class CellsDigitCalculatorDynamicFont : CellsDigitCalculatorDynamic
    {
        private string m_CurrentFontName;

        private int m_CurrentFontSize;

        private System.Drawing.FontStyle m_CurrentFontStyle;

        private double m_CurrentWidth;

        /// <summary>
        /// Starts true so measurements use the default font until SetFont is called.
        /// </summary>
        private bool m_IsDefaultFont = true;

        public CellsDigitCalculatorDynamicFont(string defaultFontName, int defaultFontSize,
            System.Drawing.FontStyle defaultFontStyle, bool absoluteWidth)
		:base(absoluteWidth)
        {
            m_DefaultFont = new DigitCalculatorFont(defaultFontName, defaultFontSize, defaultFontStyle, true, null);
            UpdateDefaultFont();
        }

        public void SetFont(string fontName, int fontSize, System.Drawing.FontStyle fontStyle)
        {
            m_IsDefaultFont = false;
            m_CurrentFontName = fontName;
            m_CurrentFontSize = fontSize;
            m_CurrentFontStyle = fontStyle;
        }

        protected override bool IsDefaultFont
        {
            get { return m_IsDefaultFont; }
        }

        protected override void InitDefaultFont()
        {
        }

        /// <summary>
        /// With no font name recorded, or a font equal to the default in name, size and style, it
        /// switches back to the default font. A font that differs from the default only in size
        /// reuses an existing TrueType font, first from the current font and then from the default,
        /// so the face is not looked up again.
        /// </summary>
        protected override void InitCurrentFont()
        {
            if (m_CurrentFontName == null)
            {
                m_IsDefaultFont = true;
                return;
            }

            if (m_DefaultFont.IsSameTTFont(m_CurrentFontName, m_CurrentFontStyle))
            {
                if (m_DefaultFont.FontSize == m_CurrentFontSize)
                {
                    m_IsDefaultFont = true;
                    return;
                }
                if (m_CurrentFont != null && m_CurrentFont.IsSameTTFont(m_CurrentFontName, m_CurrentFontStyle))
                {
                    if (m_CurrentFont.FontSize == m_CurrentFontSize)
                    {
                        return;
                    }
                    if (m_CurrentFont.TTFont != null)
                    {
                        m_CurrentFont = new DigitCalculatorFont(m_CurrentFontName, m_CurrentFontSize,
                            m_CurrentFontStyle, m_CurrentFont.TTFont);
                        UpdateCurrentFont();
                        return;
                    }
                }
                if (m_DefaultFont.TTFont != null)
                {
                    m_CurrentFont = new DigitCalculatorFont(m_CurrentFontName, m_CurrentFontSize, m_CurrentFontStyle,
                        m_DefaultFont.TTFont);
                    UpdateCurrentFont();
                    return;
                }
            }
            m_CurrentFont = new DigitCalculatorFont(m_CurrentFontName, m_CurrentFontSize, m_CurrentFontStyle,
                true, null);
            UpdateCurrentFont();
        }

        public override double Width
        {
            get { return m_CurrentWidth; }
        }

        public void SetWidth(double value)
        {
            m_CurrentWidth = value;
        }
    }
}
