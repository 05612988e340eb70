/*
 * Base for calculators that measure one cell or one font at a time instead of caching per style.
 * Subclasses supply Width, decide whether the default font applies, and build m_DefaultFont and
 * m_CurrentFont lazily in InitDefaultFont and InitCurrentFont. They then call UpdateDefaultFont or
 * UpdateCurrentFont to refresh the matching digit width. Each measurement uses the default font
 * when IsDefaultFont is true and the current font otherwise. When absoluteWidth is false, Width is
 * in default-font digits and is multiplied by m_DefaultDigitWidth before being compared with
 * measured text; text is measured here without print view or zoom.
 */
using Aspose.Cells;

namespace Aspose.Cells.Format
{
    internal abstract class CellsDigitCalculatorDynamic : AbstractDigitsCalculator
    {

        private readonly bool m_AbsoluteWidth;
        protected DigitCalculatorFont m_DefaultFont;
        protected DigitCalculatorFont m_CurrentFont;
        protected double m_DefaultDigitWidth;
        /// <summary>
        /// Digit widths of the two fonts, kept in step with them by UpdateDefaultFont and
        /// UpdateCurrentFont.
        /// </summary>
        protected double m_CurrentDigitWidth;

        protected abstract void InitCurrentFont();
        protected abstract void InitDefaultFont();

        public abstract double Width
        {
            get;
        }

        protected abstract bool IsDefaultFont
        {
            get;
        }

        internal CellsDigitCalculatorDynamic(bool absoluteWidth)
        {
            m_AbsoluteWidth = absoluteWidth;
        }

        protected void UpdateDefaultFont()
        {
            m_DefaultDigitWidth = GetDigitWidth(m_DefaultFont);
        }

        protected void UpdateCurrentFont()
        {
            m_CurrentDigitWidth = GetDigitWidth(m_CurrentFont);
        }

        public double GetStringWidth(string content)
        {
            if (IsDefaultFont)
            {
                if (m_DefaultFont == null)
                {
                    InitDefaultFont();
                }
                return m_DefaultFont.GetStringWidth(content);
            }
            if (m_CurrentFont == null)
            {
                InitCurrentFont();
            }
            return m_CurrentFont.GetStringWidth(content);
        }

        public override int GetMaxCount(string append, char c)
        {
            DigitCalculatorFont font = InitForCurrent();
            double charWidth = font.GetCharWidth(c);
            // A zero or negative character width gives 0 instead of dividing.
            if (charWidth <= 0) return 0;
            if (string.IsNullOrEmpty(append))
            {
                // Example in relative mode: Width 10 digits, default digit 7 and char 7 give 70 /
                // 7 = 10.
                return (int) ((m_AbsoluteWidth ? Width : Width*m_DefaultDigitWidth)/charWidth);
            }
            return
                (int)
                (((m_AbsoluteWidth ? Width : Width*m_DefaultDigitWidth) -
                  font.GetStringWidth(append))/charWidth);
        }

        public override int GetMaxCount(string append, string extend)
        {
            
            DigitCalculatorFont font = InitForCurrent();
            double charWidth = font.GetStringWidth(extend);
            if (charWidth <= 0) return 0;
            if (string.IsNullOrEmpty(append))
            {
                return (int) ((m_AbsoluteWidth ? Width : Width*m_DefaultDigitWidth)/charWidth);
            }
            return
                (int)
                (((m_AbsoluteWidth ? Width : Width*m_DefaultDigitWidth) -
                  font.GetStringWidth(append))/charWidth);
        }

        public override bool IsDisplayable(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            DigitCalculatorFont font = InitForCurrent();
            // The comparison is strict, so text exactly as wide as the cell is not displayable.
            // Empty content is displayable without loading any font.
            return (m_AbsoluteWidth ? Width : Width*m_DefaultDigitWidth) > font.GetStringWidth(content);
        }

        public override int GetDisplayable(char[] cs)
        {
            DigitCalculatorFont font = InitForCurrent();
            return font.GetDsiplayable(m_AbsoluteWidth ? Width : Width*m_DefaultDigitWidth, cs, false, false, 1);
        }

        protected override int GetMaxDigits(string append)
        {
            if (IsDefaultFont)
            {
                if (!m_AbsoluteWidth && string.IsNullOrEmpty(append))
                {
                    // In relative mode with the default font and nothing appended, Width is
                    // already a digit count, so no font is loaded.
                    return (int) Width;
                }
                if (m_DefaultFont == null)
                {
                    InitDefaultFont();
                }
                if (m_DefaultDigitWidth <= 0) return 0;
                if (string.IsNullOrEmpty(append))
                {
                    return m_AbsoluteWidth ? (int) (Width/m_DefaultDigitWidth) : (int) Width;
                }
                if (m_AbsoluteWidth)
                {
                    return (int) ((Width - m_DefaultFont.GetStringWidth(append))/m_DefaultDigitWidth);
                }
                // In relative mode append is converted to default-digit units and taken off Width,
                // which is already in digits.
                return (int) (Width - m_DefaultFont.GetStringWidth(append)/m_DefaultDigitWidth);
            }
            if (m_CurrentFont == null)
            {
                InitCurrentFont();
            }
            if (m_CurrentDigitWidth <= 0) return 0;
            if (m_AbsoluteWidth)
            {
                return
                    (int)
                    ((string.IsNullOrEmpty(append) ? Width : Width - m_CurrentFont.GetStringWidth(append))/
                     m_CurrentDigitWidth);
            }
            if (m_DefaultFont == null)
            {
                InitDefaultFont();
            }
            if (string.IsNullOrEmpty(append))
            {
                // The width is converted to font units and divided by the current font's digit
                // width: 10 digits, default 7 and current 8.75 give 70 / 8.75 = 8.
                return (int) (Width*m_DefaultDigitWidth/m_CurrentDigitWidth);
            }
            return
                (int) ((Width*m_DefaultDigitWidth - m_CurrentFont.GetStringWidth(append))/m_CurrentDigitWidth);
        }

        /// <summary>
        /// Returns the font to measure with and loads it if needed. In relative mode it also makes
        /// sure the default font exists, because callers multiply Width by m_DefaultDigitWidth.
        /// </summary>
        private DigitCalculatorFont InitForCurrent()
        {
            if (IsDefaultFont)
            {
                if (m_DefaultFont == null)
                {
                    InitDefaultFont();
                }
                return m_DefaultFont;
            }
            if (m_CurrentFont == null)
            {
                InitCurrentFont();
            }
            if (!m_AbsoluteWidth && m_DefaultFont == null)
            {
                InitDefaultFont();
            }
            return m_CurrentFont;
        }
    }
}
