/*
 * Measures against one worksheet cell, with its width always counted in default-font digits, since
 * the base is built with absoluteWidth false. The width comes from the cell's column, from all
 * columns of its merged area, or from the columns spanned by a center-across alignment, and it is
 * computed once on first read. The cell's font is taken from its style or, failing that, from the
 * parent style, and then compared with the workbook default font. When they differ, both fonts are
 * built together, and fonts with the same name and style share one loaded TrueType font.
 * IsDefaultFont, InitDefaultFont and InitCurrentFont can each run first, so each one checks which
 * fonts already exist.
 */
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Format
{
    internal class CellsDigitCalculatorDynamicCell:CellsDigitCalculatorDynamic
    {

        [CXXRawPointerMember]
        private Cells m_Cells;
        private int m_Row;
        private int m_Column;

        [CXXRawPointerMember]
        private Style m_Style;

        /// <summary>
        /// When true the cell uses the workbook default style and no font comparison is made.
        /// </summary>
        private bool m_IsDefaultStyle;

        /// <summary>
        /// -1 means not computed yet; once set, later column width changes are not picked up.
        /// </summary>
        private double m_Width = -1;

        public CellsDigitCalculatorDynamicCell(Cells cells, int row, int column, Style style, bool isDefaultStyle)
		:base(false)
        {

            m_Cells = cells;
            m_Row = row;
            m_Column = column;
            m_Style = style;
            m_IsDefaultStyle = isDefaultStyle;
        }

        public override double Width
        {
            get
            {
                if (m_Width < 0)
                {
                    CellArea area = m_Cells.mergeAreaList.GetMergedArea(m_Row, m_Column);
                    if (area.IsEmpty)
                    {
                        if (m_Style.HorizontalAlignment != TextAlignmentType.CenterAcross)
                        {
                            m_Width = m_Cells.GetColumnWidth(m_Column);
                        }
                        else
                        {
                            // 跨列居中
                            int nextCol = m_Cells.ToCrossEnd(m_Row, m_Column + 1, 16383) - 1;
                            // ToCrossEnd searches from the next column up to column 16383, and
                            // subtracting 1 gives the last column of the span. A result equal to
                            // the cell's own column means the span is only this cell.
                            if (nextCol == m_Column)
                            {
                                m_Width = m_Cells.GetColumnWidth(m_Column);
                            }
                            else
                            {
                                InitWidth(m_Column, nextCol);
                            }
                        }
                    }
                    else
                    {
                        // A merged cell uses the total width of its area's columns, whatever its
                        // alignment.
                        InitWidth(area.StartColumn, area.EndColumn);
                    }
                }
                return m_Width;
            }
        }

        private void InitWidth(int startCol, int endCol)
        {
            m_Width = m_Cells.ColumnWidthAccessor.GetColumnWidth(startCol, endCol);
        }

        protected override int GetMaxDigits(string append)
        {
            // Shrink-to-fit cells allow 11 digits, without subtracting append.
            if (m_Style.ShrinkToFit)
            {
                return 11;
            }
            return base.GetMaxDigits(append);
        }

        /// <summary>
        /// On a call with no default font yet, it resolves the cell font and either answers true
        /// without creating fonts, or creates both fonts and answers false. Until a font is created
        /// this resolution repeats on every call. After that it compares the two fonts by name,
        /// size and style, loading the current font first if only the default exists.
        /// </summary>
        protected override bool IsDefaultFont
        {
            get
            {
                if (m_DefaultFont == null)
                {
                    if (m_IsDefaultStyle) return true;
                    Workbook wb = m_Cells.Sheets.Workbook;
                    Style wbDefault = wb.DefaultStyle;
                    Font wbFont = wbDefault.Font;
                    Style current = m_Style;
                    Font internalFont = current.GetInternalFont();
                    // Only one parent level is checked. A parent that is the workbook default
                    // style, or that has no font, means the default font applies.
                    if (internalFont == null)
                    {
                        current = current.ParentStyle;
                        if (current == null || current == wbDefault)
                        {
                            return true;
                        }
                        internalFont = current.GetInternalFont();
                        if (internalFont == null)
                        {
                            return true;
                        }
                    }
                    if (internalFont.GetFontStyle() == wbFont.GetFontStyle() && internalFont.Name == wbFont.Name)
                    {
                        if (internalFont.Size == wbFont.Size)
                        {
                            // 默认字体与单元格相同, 单元格请求字体时可以直接复用默认字体
                            return true;
                        }
                        // Same name and style but a different size: the TrueType font is looked up
                        // once and shared, because the size is applied at measuring time.
                        m_DefaultFont = new DigitCalculatorFont(wbFont.Name, wbFont.Size, wbFont.GetFontStyle(),
                            PalDrawingUtil.GetTTFont(wbFont.Name, wbFont.GetFontStyle()));
                        UpdateDefaultFont();
                        m_CurrentFont = new DigitCalculatorFont(internalFont.Name, internalFont.Size,
                            internalFont.GetFontStyle(), m_DefaultFont.TTFont);
                        UpdateCurrentFont();
                        return false;
                    }
                    // A different face gets two fonts that each load and cache their own TrueType
                    // data.
                    m_DefaultFont = new DigitCalculatorFont(wbFont.Name, wbFont.Size, wbFont.GetFontStyle(), true, null);
                    UpdateDefaultFont();
                    m_CurrentFont = new DigitCalculatorFont(internalFont.Name, internalFont.Size,
                        internalFont.GetFontStyle(), true, null);
                    UpdateCurrentFont();
                    return false;
                }
                if (m_CurrentFont == null)
                {
                    if (m_IsDefaultStyle)
                        return true;
                    InitCurrentFont();
                }
                return m_DefaultFont.IsEqualsFont(m_CurrentFont);
            }
        }

        /// <summary>
        /// Reuses the current font object when it matches in name, size and style, or shares its
        /// loaded TrueType font when only the size differs; otherwise it creates a caching font.
        /// </summary>
        protected override void InitDefaultFont()
        {
            Font font = m_Cells.Sheets.Workbook.DefaultStyle.Font;
            if (m_CurrentFont != null)
            {
                if (m_CurrentFont.FontStyle == font.GetFontStyle() && m_CurrentFont.FontName == font.Name)
                {
                    if (m_CurrentFont.FontSize == font.Size)
                    {
                        m_DefaultFont = m_CurrentFont;
                        UpdateDefaultFont();
                        return;
                    }
                    if (m_CurrentFont.TTFont != null)
                    {
                        m_DefaultFont = new DigitCalculatorFont(font.Name, font.Size, font.GetFontStyle(),
                            m_CurrentFont.TTFont);
                        UpdateDefaultFont();
                        return;
                    }
                }
            }
            m_DefaultFont = new DigitCalculatorFont(font.Name, font.Size, font.GetFontStyle(), true, null);
            UpdateDefaultFont();
        }

        /// <summary>
        /// Follows the same resolution as IsDefaultFont. Whenever the cell's font matches the
        /// workbook default, the current font is the default font object itself, so IsEqualsFont
        /// matches them by reference.
        /// </summary>
        protected override void InitCurrentFont()
        {
            if (m_IsDefaultStyle)
            {
                if (m_DefaultFont == null)
                {
                    InitDefaultFont();
                }
                m_CurrentFont = m_DefaultFont;
                UpdateCurrentFont();
                return;
            }
            Workbook wb = m_Cells.Sheets.Workbook;
            Style wbDefault = wb.DefaultStyle;
            Font wbFont = wbDefault.Font;
            Style current = m_Style;
            Font internalFont = current.GetInternalFont();
            if (internalFont == null)
            {
                current = current.ParentStyle;
                if (current == null || current == wbDefault || current.GetInternalFont() == null)
                {
                    if (m_DefaultFont == null)
                    {
                        InitDefaultFont();
                    }
                    m_CurrentFont = m_DefaultFont;
                    UpdateCurrentFont();
                    return;
                }
                internalFont = current.GetInternalFont();
            }
            if (internalFont.GetFontStyle() == wbFont.GetFontStyle() && internalFont.Name == wbFont.Name)
            {
                if (internalFont.Size == wbFont.Size)
                {
                    if (m_DefaultFont == null)
                    {
                        InitDefaultFont();
                    }
                    m_CurrentFont = m_DefaultFont;
                    UpdateCurrentFont();
                    return;
                }
                // This replaces any existing default font so that both fonts share the TrueType
                // font found here.
                m_DefaultFont = new DigitCalculatorFont(wbFont.Name, wbFont.Size, wbFont.GetFontStyle(),
                    PalDrawingUtil.GetTTFont(wbFont.Name, wbFont.GetFontStyle()));
                UpdateDefaultFont();
                m_CurrentFont = new DigitCalculatorFont(internalFont.Name, internalFont.Size,
                    internalFont.GetFontStyle(), m_DefaultFont.TTFont);
                UpdateCurrentFont();
                return;
            }
            // An existing default font is kept as is, since a different face gains nothing from
            // sharing with it.
            if (m_DefaultFont == null)
            {
                m_DefaultFont = new DigitCalculatorFont(wbFont.Name, wbFont.Size, wbFont.GetFontStyle(), true, null);
                UpdateDefaultFont();
            }
            m_CurrentFont = new DigitCalculatorFont(internalFont.Name, internalFont.Size, internalFont.GetFontStyle(),
                true, null);
            UpdateCurrentFont();
        }
    }
}
