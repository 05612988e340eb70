/*
 * Works out how many digits or characters fit in a cell width for each style index (XF) of a
 * workbook, and caches one font and one digit width per XF. Callers pick a style with SetXF and a
 * width with SetWidth, then call GetMaxDigits, GetMaxCount, IsDisplayable or GetDisplayable. Each
 * of these goes through GetCurrentPos, which resolves the current XF from the style pool on first
 * use and stores the result. When absoluteWidth is true, widths are in font units; otherwise they
 * are counted in digits of the workbook default font, and the cached per-XF widths use the same
 * unit. ResetSheetZoom drops the cached widths when the sheet zoom changes.
 */
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Format
{
    internal class CellsDigitCalculatorCachedStyle : AbstractDigitsCalculator
    {
        private readonly IStylePool m_StylePool;
        private readonly bool m_PrintView;
        private readonly bool m_ZoomFont;
        private readonly bool m_AbsoluteWidth;
        private readonly bool m_DefaultShrinkToFit;
        private readonly DigitCalculatorFont m_CalcFontDefault;
        private readonly DigitCalculatorFont[] m_CalcFontOfXF;
        /// <summary>
        /// Per-XF state: -2 means not resolved yet and -1 means shrink-to-fit (measure with the
        /// default font). Zero or more is the XF's digit width, either absolute or, in relative
        /// mode, as a ratio to the default digit width. A value of -(i + 10.5) is an alias for
        /// entry i, which holds an equal font.
        /// </summary>
        private readonly double[] m_DigitWidthOfXF;
        private double m_DigitWidthDefault;

        /// <summary>
        /// Sheet zoom passed to every measurement; ResetSheetZoom compares it with a 1e-5
        /// tolerance.
        /// </summary>
        private double m_Zoom = 1;

        private double m_CurrentWidth;

        private int m_CurrentXF;

        public CellsDigitCalculatorCachedStyle(Workbook wb, bool absoluteWidth, bool printView, bool zoomFont)
        {
            m_StylePool = wb.Worksheets.StylePool;
            m_PrintView = printView;
            m_ZoomFont = zoomFont;
            m_AbsoluteWidth = absoluteWidth;
            Style defaultStyle = wb.DefaultStyle;
            m_DefaultShrinkToFit = defaultStyle.ShrinkToFit;
            Aspose.Cells.Font font = defaultStyle.Font;
            m_CalcFontDefault = new DigitCalculatorFont(font.Name, font.Size, font.GetFontStyle(), true, null);
            // The arrays are sized by the pool's XF ceiling, which is the range SetXF accepts.
            // Entries 0 and 15 start as the default font.
            m_CalcFontOfXF = new DigitCalculatorFont[m_StylePool.CeilingXF];
            m_CalcFontOfXF[0] = m_CalcFontDefault;
            m_CalcFontOfXF[15] = m_CalcFontDefault;
            m_DigitWidthOfXF = new double[m_CalcFontOfXF.Length];
            // Marks entries as unresolved (-2) so GetCurrentPos fills them in on first use;
            // InitDefault then writes entries 0 and 15.
            PalArrayUtil.Fill(m_DigitWidthOfXF, 1, m_DigitWidthOfXF.Length, (double) -2);
            InitDefault();
        }

        public override bool IsPrintView
        {
            get { return m_PrintView; }
        }

        /// <summary>
        /// Remeasures the default digit width for the new zoom and sets every resolved entry back
        /// to -2, so the next GetCurrentPos measures it again. Shrink-to-fit (-1) and alias entries
        /// keep their values, and an alias remeasures its target when it finds that target at -2.
        /// InitDefault also resets the current width to 12 digits, so any width set before this
        /// call must be set again.
        /// </summary>
        internal void ResetSheetZoom(double zoom)
        {
            if (System.Math.Abs(m_Zoom - zoom) < 1.0E-05)
            {
                return;
            }
            m_Zoom = zoom;
            InitDefault();
            for (int i = 0; i < m_DigitWidthOfXF.Length; i++)
            {
                if (m_DigitWidthOfXF[i] >= 0)
                {
                    m_DigitWidthOfXF[i] = -2;
                }
            }
        }

        /// <summary>
        /// Any index outside the arrays falls back to XF 0.
        /// </summary>
        public void SetXF(int xf)
        {
            if (xf > -1 && xf < m_CalcFontOfXF.Length)
            {
                m_CurrentXF = xf;
            }
            else
            {
                m_CurrentXF = 0;
            }
        }

        public void SetWidth(double w)
        {
            m_CurrentWidth = w;
        }

        public double GetStringWidth(string content)
        {
            int currentPos = GetCurrentPos();
            // After GetCurrentPos, a value below -0.5 can only be shrink-to-fit, whose font slot
            // may be null, so the default font does the measuring.
            return (m_DigitWidthOfXF[currentPos] < -0.5 ? m_CalcFontDefault : m_CalcFontOfXF[currentPos]).GetStringWidth
                (content, m_PrintView, m_ZoomFont, m_Zoom);
        }

        public override int GetMaxCount(string append, char c)
        {
            int currentPos = GetCurrentPos();
            // Shrink-to-fit cells report room for exactly one character.
            if (m_DigitWidthOfXF[currentPos] < -0.5)
            {
                return 1;
            }
            DigitCalculatorFont font = m_CalcFontOfXF[currentPos];
            double charWidth = font.GetCharWidth(c, m_PrintView, m_ZoomFont, m_Zoom);
            if (charWidth <= 0.0) return 0;
            // The cell width is turned into font units (multiplied by the default digit width in
            // relative mode), the width of append is taken off, and the rest is divided by the
            // character width and truncated. Example: 12 digits, default digit 7, append 14 wide
            // and char 7 give (84 - 14) / 7 = 10.
            return
                (int)
                (((m_AbsoluteWidth ? m_CurrentWidth : m_CurrentWidth*m_DigitWidthDefault) -
                  (string.IsNullOrEmpty(append)
                      ? 0.0
                      : font.GetStringWidth(append, m_PrintView, m_ZoomFont, m_Zoom)))/charWidth);
        }

        public override int GetMaxCount(string append, string extend)
        {
            int currentPos = GetCurrentPos();
            if (m_DigitWidthOfXF[currentPos] < -0.5)
            {
                return 1;
            }
            DigitCalculatorFont font = m_CalcFontOfXF[currentPos];
            // extend is measured as one repeating unit, and the result is how many whole copies
            // fit; a zero or negative width returns 0 instead of dividing.
            double charWidth = font.GetStringWidth(extend, m_PrintView, m_ZoomFont, m_Zoom);
            if (charWidth <= 0.0) return 0;
            return
                (int)
                (((m_AbsoluteWidth ? m_CurrentWidth : m_CurrentWidth*m_DigitWidthDefault) -
                  (string.IsNullOrEmpty(append)
                      ? 0.0
                      : font.GetStringWidth(append, m_PrintView, m_ZoomFont, m_Zoom)))/charWidth);
        }

        public override bool IsDisplayable(string content)
        {
            int currentPos = GetCurrentPos();
            // The comparison is inclusive: content exactly as wide as the cell counts as
            // displayable.
            return
                (m_DigitWidthOfXF[currentPos] < -0.5 ? m_CalcFontDefault : m_CalcFontOfXF[currentPos]).GetStringWidth(
                    content, m_PrintView, m_ZoomFont, m_Zoom) <=
                (m_AbsoluteWidth ? m_CurrentWidth : m_CurrentWidth*m_DigitWidthDefault);
        }

        public override int GetDisplayable(char[] cs)
        {
            int currentPos = GetCurrentPos();
            return
                (m_DigitWidthOfXF[currentPos] < -0.5 ? m_CalcFontDefault : m_CalcFontOfXF[currentPos]).GetDsiplayable(
                    m_AbsoluteWidth ? m_CurrentWidth : m_CurrentWidth*m_DigitWidthDefault, cs, m_PrintView, m_ZoomFont,
                    m_Zoom);
        }

        protected override int GetMaxDigits(string append)
        {
            int index = GetCurrentPos();
            double digitWidth = m_DigitWidthOfXF[index];
            if (digitWidth < -.5)
            {
                // Shrink-to-fit allows a fixed 11 digits less the length of append, for example 10
                // with a one-character append.
                return string.IsNullOrEmpty(append) ? 11 : 11 - append.Length;
            }
            if (digitWidth <= 0) return 0;
            if (string.IsNullOrEmpty(append))
            {
                // Width and cached digit width are in the same unit in both modes, so their
                // quotient is the digit count.
                return (int) (m_CurrentWidth/digitWidth);
            }
            // append is measured in font units; in relative mode it is divided by the default
            // digit width to get digit units before being taken off the width.
            return
                (int)
                ((m_CurrentWidth -
                  (m_AbsoluteWidth
                      ? m_CalcFontOfXF[index].GetStringWidth(append, m_PrintView, m_ZoomFont, m_Zoom)
                      : m_CalcFontOfXF[index].GetStringWidth(append, m_PrintView, m_ZoomFont, m_Zoom)/m_DigitWidthDefault))/
                 digitWidth);
        }

        /// <summary>
        /// In absolute mode entries 0 and 15 hold the real default digit width, and the starting
        /// width is 12 default digits in font units. In relative mode they hold 1 and the width is
        /// 12 digit units.
        /// </summary>
        private void InitDefault()
        {
            m_DigitWidthDefault = m_CalcFontDefault.GetDigitWidth(m_PrintView, m_ZoomFont, m_Zoom);
            if (m_AbsoluteWidth)
            {
                m_DigitWidthOfXF[0] = m_DigitWidthDefault;
                m_DigitWidthOfXF[15] = m_DigitWidthDefault;
                m_CurrentWidth = 12*m_DigitWidthDefault;
            }
            else
            {
                m_DigitWidthOfXF[0] = 1;
                m_DigitWidthOfXF[15] = 1;
                m_CurrentWidth = 12;
            }
        }

        /// <summary>
        /// Returns the index whose cached font and width describe the current XF, resolving and
        /// caching it when needed. The returned entry is never -2, so callers only test for
        /// shrink-to-fit.
        /// </summary>
        private int GetCurrentPos()
        {
            int index = m_CurrentXF;
            double digitWidth = m_DigitWidthOfXF[index];
            // Decodes an alias by truncation: -13.5 gives (int)13.5 - 10 = 3.
            if (digitWidth < -9.5)
            {
                // 相同字体
                index = (int) -digitWidth - 10;
                digitWidth = m_DigitWidthOfXF[index];
                // The target was reset by ResetSheetZoom, so it is remeasured with its cached
                // font.
                if (digitWidth < -1.5)
                {
                    m_DigitWidthOfXF[index] = m_AbsoluteWidth
                        ? m_CalcFontOfXF[index].GetDigitWidth(m_PrintView, m_ZoomFont, m_Zoom)
                        : m_CalcFontOfXF[index].GetDigitWidth(m_PrintView, m_ZoomFont, m_Zoom)/m_DigitWidthDefault;
                }
                return index;
            }
            if (digitWidth > -1.5)
            {
                return index;
            }
            Style style = m_StylePool.GetRefStyle(index);
            if (style == null)
            {
                m_CalcFontOfXF[index] = m_CalcFontDefault;
                // The style pool has no style for this index: use the default font and take the
                // workbook default's shrink-to-fit setting.
                m_DigitWidthOfXF[index] = m_DefaultShrinkToFit ? -1 : m_AbsoluteWidth ? m_DigitWidthDefault : 1;
                return index;
            }
            if (style.ShrinkToFit)
            {
                // The font slot stays empty; callers measure shrink-to-fit entries with the
                // default font.
                m_DigitWidthOfXF[index] = -1;
                return index;
            }
            Aspose.Cells.Font font = style.GetInternalFont();
            // A style without its own font borrows its parent's font, unless the parent is XF 0 or
            // 15, whose slots already hold the default font.
            if (font == null && style.ParentXFIndex > 0 && style.ParentXFIndex != 15)
            {
                font = m_StylePool.GetRefStyle(style.ParentXFIndex).GetInternalFont();
            }
            if (font == null || m_CalcFontDefault.IsEquals(font.Name, font.Size, font.GetFontStyle()))
            {
                m_CalcFontOfXF[index] = m_CalcFontDefault;
                m_DigitWidthOfXF[index] = m_AbsoluteWidth ? m_DigitWidthDefault : 1;
                return index;
            }
            // 与已存在的 contentFonts 比较, 如果相等则不在创建
            for (int i = 0; i < m_DigitWidthOfXF.Length; i++)
            {
                // Only resolved, non-shrink entries are compared, and a match is stored as -i -
                // 10.5; for example, i = 3 stores -13.5, which GetCurrentPos truncates back to 3.
                if (m_DigitWidthOfXF[i] > -0.5 && m_CalcFontOfXF[i].IsEquals(font.Name, font.Size, font.GetFontStyle()))
                {
                    m_DigitWidthOfXF[index] = -i - 10.5;
                    return i;
                }
            }
            // A new font takes over the default's loaded TrueType data when its name and style
            // match.
            DigitCalculatorFont calcFont = new DigitCalculatorFont(font.Name, font.Size, font.GetFontStyle(), true,
                m_CalcFontDefault);
            m_CalcFontOfXF[index] = calcFont;
            m_DigitWidthOfXF[index] = m_AbsoluteWidth
                ? calcFont.GetDigitWidth(m_PrintView, m_ZoomFont, m_Zoom)
                : calcFont.GetDigitWidth(m_PrintView, m_ZoomFont, m_Zoom)/m_DigitWidthDefault;
            return index;
        }
    }
}
