/*
 * Computes fitted column widths for a rectangular cell range. It walks each stored row of the
 * range, turns every qualifying cell into its display text and style, measures that text in pixels
 * with the resolved fonts, and keeps the largest width per column in columnWidths. Merged areas,
 * autofilter headers, wrapped, rotated and center-across text each take their own measuring path.
 * On sheets with more than 4096 cells, plain strings are first gathered per font and measured
 * after the row walk. Each nonzero pixel width is then converted to character units, capped at 255
 * and written to its column; AutoFitColumn is the entry point and sets cells before any helper
 * runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.OpenXML;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Rendering;
using FontStyle = System.Drawing.FontStyle;

namespace Aspose.Cells
{
    /// <summary>
    /// Holds per-instance width state, so one instance accumulates results across calls; nothing in
    /// this class clears columnWidths or originalColWidths between AutoFitColumn calls.
    /// </summary>
    internal class ColumnAutoFitter
    {
        /// <summary>
        /// Worksheet cell store being fitted, assigned at the start of AutoFitColumn; every helper
        /// that reads rows, columns, styles or sheets depends on it being set first.
        /// </summary>
        [CXXRawPointerMember()]
        private Cells cells;
        /// <summary>
        /// Column index to the column's pixel width as first read, filled lazily by
        /// GetCurMaxColumnWidth; new widths are only written at the end of AutoFitWidth, so these
        /// entries reflect widths before this fit.
        /// </summary>
        private readonly Hashtable originalColWidths = new Hashtable();
        /// <summary>
        /// Column index to the widest measured pixel width so far; AutoFitWidth sets an entry to 0
        /// before measuring a cell, so later (int) casts never meet null, and a 0 left at the end
        /// means nothing in that column was measured.
        /// </summary>
        private readonly Hashtable columnWidths = new Hashtable();

        public ColumnAutoFitter()
        {
        }


        /// <summary>
        /// Entry point: row and column bounds are inclusive indexes, and the fitted widths are
        /// written straight into the columns of cells.
        /// </summary>
        internal void AutoFitColumn(Cells cells, int startRow, int endRow,
            int startColumn, int endColumn, AutoFitterOptions options)
        {
            this.cells = cells;
            // A null options is replaced by defaults so every later read of options has an object
            // to read.
            if (options == null) options = new AutoFitterOptions();
            // The difference is more than 2 only when the range covers at least four rows; smaller
            // ranges keep the current column style accessor.
            if ((endRow-startRow)>2)
            {
                // The replacement accessor stays installed for the whole fit, and the finally
                // block restores the previous one even when measuring throws.
                cells.ColumnStyleAccessor = new Aspose.Cells.CellsSs.ColumnStyleAccessorImmutable(cells, -1, -1);
                try
                {
                    this.AutoFitWidth(startRow, endRow, startColumn, endColumn, options);
                }
                finally
                {
                    cells.RecoverColumnStyleAccessor();
                }
            }
            else
            {
                this.AutoFitWidth(startRow, endRow, startColumn, endColumn, options);
            }
        }


        /// <summary>
        /// Chooses how to measure one cell's text from its wrap setting and the wrapped-text mode,
        /// returning a pixel width that already includes padding, indent and any filter button
        /// allowance.
        /// </summary>
        private int GetStringWidth(int row, Aspose.Cells.CellsSs.CellData cellData, Style style,
            String text, bool filterCheckBox, int indent, Worksheet sheet, AutoFitterOptions options)
        {
            if (style.IsTextWrapped == true)
            {
                // Paragraph mode measures only the longest line as if it did not wrap, so the
                // column grows to hold every line unbroken.
                if (options.AutoFitWrappedTextType == Aspose.Cells.AutoFitWrappedTextType.Paragraph)
                {
                    // Picks the line with the most characters; ties keep the earlier line because
                    // the comparison is strict. index tracks that line's offset in the full text
                    // so rich-text runs line up. For "ab\ncdef", start is 2 after the first line,
                    // becomes 3 past the newline, and "cdef" is chosen with index 3.
                    string[] strArr = text.Split('\n');
                    string test1 = strArr[0];
                    int index = 0;
                    int start = test1.Length;
                    for (int i = 1; i < strArr.Length; i++)
                    {
                        start++;
                        if (test1.Length < strArr[i].Length)
                        {
                            test1 = strArr[i];
                            index = start;
                        }
                        start += strArr[i].Length;
                    }
                    return this.GetRawStringWidth(cellData, style, test1, index, filterCheckBox, indent, sheet);
                }
                else
                {
                    // Other wrapped modes lay words out across the lines the row height allows,
                    // within the column's current width.
                    return this.GetWrapStringWidth(row, cellData, style, text, filterCheckBox, indent);
                }
            }
            else
            {
                return this.GetRawStringWidth(cellData, style, text, 0, filterCheckBox, indent, sheet);
            }
        }


        /// <summary>
        /// Measures text on one line starting at character offset start of the cell's raw string.
        /// Rich-text strings are cut into font runs clipped to that span; everything else becomes
        /// one run in the style font. The result adds line-gap padding, border, indent and a
        /// filter-button allowance, or projects the box for rotated text.
        /// </summary>
        private int GetRawStringWidth(
            Aspose.Cells.CellsSs.CellData cellData, Style style, String text, int start
            , bool filterCheckBox, int indent, Worksheet sheet)
        {
            ArrayList arr = null;
            if (cellData.RawType == RawCellValueType.String)
            {
                RefString refStr = (RefString)(cellData.Value);
                String str = refStr.Value;
                int strLen = str.Length;
                if (refStr.IsRichText == true)
                {
                    RichText rt = (RichText)(object)refStr;
                    ArrayList rtList = rt.GetCharacters(cells.Sheets, strLen, style.Font);
                    arr = new ArrayList();
                    // end is the inclusive last offset of the span. With start 3 and a 4-character
                    // text, end is 6; a font run covering 0..4 then gives realStart 3 and a
                    // clipped end of 4, so Substring(3, 2) is measured in that run's font.
                    int end = start + text.Length - 1;
                    foreach (FontSetting fs in rtList)
                    {
                        DataFormatRun dfr = new DataFormatRun();
                        int fsEnd = fs.m_StartIndex + fs.m_Length - 1;
                        if (start > fsEnd)  //指定的字符串区域不覆盖此区域
                        {
                            continue;
                        }
                        else if (end < fs.m_StartIndex)    //指定的字符串区域已经超过此区域.
                        {
                            break;
                        }
                        // Clamps the run to the overlap of [start, end] and the run's own range; a
                        // run without its own font falls back to the cell style font.
                        int realStart = start > fs.m_StartIndex ? start : fs.m_StartIndex;         
                        fsEnd = end > fsEnd ? fsEnd : end;
                        dfr.Text = str.Substring(realStart, fsEnd - realStart + 1);
                        dfr.Font = fs.m_Font == null ? style.GetInternalFont() : fs.m_Font;
                        arr.Add(dfr);
                    }
                }
            }
            // Non-string cells, plain strings and rich text whose runs produced nothing get here
            // with arr still null and are measured as one run in the style font.
            if (arr == null)
            {
                arr = new ArrayList();
                DataFormatRun dfr = new DataFormatRun();
                dfr.Text = text;
                dfr.Font = style.GetInternalFont();
                arr.Add(dfr);
            }
            int wordWidth = 0;
            int localWordH = 0;

            int lineGap = 0;

            // lens[0] is the summed run width in pixels and lens[1] is the gap of the first run's
            // font, used below as a padding unit.
            int[] lens = this.GetRunsLength(arr, sheet.Sheets);
            wordWidth = lens[0];
            localWordH = 0;
            lineGap = lens[1];

            // One pixel of border allowance, three in page break preview; GetStringWidth for
            // gathered strings adds the same extra 2 pixels.
            int borderGap = 1;
            if (sheet.ViewType == ViewType.PageBreakPreview)
            {
                borderGap = borderGap + 2;
            }

            // indent is the pixel width of three spaces in the default font passed in by
            // AutoFitWidth, so each indent level adds that much.
            if (style.IndentLevel > 0)
            {
                wordWidth += indent * style.IndentLevel;
            }
            // Rotation 0 and 255 are both measured as horizontal text.
            if (style.RotationAngle == 0 || style.RotationAngle == 255)
            {

                // Header cells with a filter drop-down reserve 18 pixels for the button, or 36
                // when the text is centered; these cells add 1 pixel instead of borderGap.
                if (filterCheckBox == true)
                {
                    int dropBtn = 18;
                    switch (style.HorizontalAlignment)
                    {
                        case TextAlignmentType.Center:
                            return wordWidth + lineGap*4 + 1 + dropBtn*2;
                        default:
                            return wordWidth + lineGap*4 + 1 + dropBtn;
                    }
                }
                else
                {
                    return wordWidth + lineGap*4 + borderGap;
                }
            }
            else
            {
                // Rotated text also needs the text height, measured in the mapped font name at the
                // style font's size and style; rotated text takes no filter-button allowance.
                String fontName = style.Sheets.Workbook.Settings.GetMappedFontName(style.Font.Name);
                localWordH = TTFont.GetTextSizePoint(fontName, (float)(style.Font.Size), text,
                style.Font.GetFontStyle()).Height;

                // At plus or minus 90 degrees the column only has to hold the text height plus
                // three line gaps.
                int val = Math.Abs(style.RotationAngle);
                if (val == 90)
                {
                    return localWordH + lineGap*3;
                }
                // Other angles use the width of the rotated box, width times cos plus height times
                // sin, plus 6.5 before truncation. For 45 degrees with width 100 and height 20
                // that is 70.71 + 14.14 + 6.5 = 91.35, so 91.
                int ww = wordWidth;
                int lw = localWordH;
                double radian = Math.PI * Math.Abs(style.RotationAngle) / 180;
                wordWidth = (int)(ww * Math.Cos(radian)
                    + lw * Math.Sin(radian) + 6.5);

                return wordWidth + lineGap*4 + borderGap;
            }
        }


        /// <summary>
        /// Measures wrapped text by splitting it into lines at '\n' and each line into words, then
        /// searching for the narrowest width at which the words fit into the number of lines the
        /// row height allows. The search lower bound is the column's current width less the
        /// padding, so wrapping never asks for less than the column already has.
        /// </summary>
        private int GetWrapStringWidth(int row, Aspose.Cells.CellsSs.CellData cellData, Style style,
            String text, bool filterCheckBox, int indent)
        {
            int len = text.Length;
            ArrayList charList = null;
            if (cellData.RawType == RawCellValueType.String)
            {
                RefString refStr = (RefString)(cellData.Value);
                if (refStr.IsRichText == true)
                {
                    RichText rt = (RichText)(object)refStr;
                    charList = rt.GetCharacters(cells.Sheets, len, style.Font);

                }
            }
            // Non-rich text becomes one FontSetting spanning all len characters in the style font,
            // so the run loop below covers every character once.
            if (charList == null)
            {
                charList = new ArrayList();
                FontSetting fs = new FontSetting(0, len, cells.Sheets);
                fs.m_Font = style.GetInternalFont();
                charList.Add(fs);
            }
            int maxW = 0;
            int partH = 0;
            int width = 0;
            int gap = 0;

            // listRow holds one list per '\n'-separated line; each entry is a word width that
            // includes its trailing space, which is the unit Check packs into lines.
            List<int> list = new List<int>();
            List<List<int>> listRow = new List<List<int>>();
            listRow.Add(list);
            int localWordWidth = 0;
            // For each run, the font defaults to Arial 10 regular when the run has no font; gap
            // and partH are overwritten on every run, so the last run's values are used for
            // padding and line height.
            foreach (FontSetting fs in charList)
            {
                int fsEnd = fs.m_StartIndex + fs.m_Length - 1;
                int fsStart = fs.m_StartIndex;

                FontStyle fontStyle = FontStyle.Regular;
                float size = 10f;
                String fontName = "Arial";
                Font font = fs.m_Font;
                if (font != null)
                {
                    fontStyle = font.GetFontStyle();
                    fontName = style.Sheets.Workbook.Settings.GetMappedFontName(font.Name);
                    size = (float)(font.DoubleSize);
                }
                TTFont ttf = FontConfigsHelper.GetFontCache().FetchFont(fontName, fontStyle, false);
                gap = Aspose.Cells.PdfFD.LineInParagraph.GetGap(fontName, size, fontStyle);
                // The height of a single "|" in this font is taken as the height of one text line.
                partH = TTFont.GetTextSizePoint(fontName, size, "|", fontStyle).Height;
                // width accumulates the whole current line so maxW ends up as the widest unwrapped
                // line, while localWordWidth accumulates only the current word.
                for (int i = fsStart; i <= fsEnd; i++)
                {
                    int charWidth = (int)ttf.GetCharAdjustedWidthPixel(text[i], size, fontStyle);
                    localWordWidth += charWidth;

                    width += charWidth;
                    switch (text[i])
                    {
                        // A space ends a word. A space directly after another space is added to
                        // the previous entry instead, so a run of spaces stays attached to the
                        // word before it.
                        case ' ':
                            if (i != 0 && text[i - 1] == ' ')
                            {
                                int index = list.Count - 1;
                                int val = list[index];
                                localWordWidth = val;
                                localWordWidth += charWidth;
                                list[index] = localWordWidth;
                            }
                            else
                            {
                                list.Add(localWordWidth);
                            }
                            localWordWidth = 0;
                            break;
                        // Carriage returns take no width: the width just added is removed again
                        // from both the word and the line.
                        case '\r':
                            localWordWidth -= charWidth;
                            width -= charWidth;
                            break;
                        // A newline closes the current word and line, starts a new list in listRow
                        // and folds the finished line's width into maxW.
                        case '\n':
                            localWordWidth -= charWidth;
                            width -= charWidth;
                            list.Add(localWordWidth);
                            localWordWidth = 0;
                            list = new List<int>();
                            listRow.Add(list);

                            if (width > maxW)
                            {
                                maxW = width;
                            }
                            width = 0;
                            break;
                    }
                }
            }
            // A trailing word is stored only when the text does not end in a space, because a
            // final space already stored it; this indexes the last character, so it relies on text
            // being non-empty, which AutoFitWidth checks.
            if (text[text.Length - 1] != ' ')
            {
                list.Add(localWordWidth);
            }
            if (width > maxW)
            {
                maxW = width;
                width = 0;
            }
            // Horizontal text gets the fitted wrap width plus the padding from ExpandWidth.
            if (style.RotationAngle == 0 || style.RotationAngle == 255)
            {
                int expandWidth = ExpandWidth(style, indent, gap, filterCheckBox);
                // The wrap limit is the larger of the width already fitted for this column and the
                // column's original width.
                int wrapWidth = this.GetCurMaxColumnWidth(cellData.Column);

                int rowHeight = cells.GetRowHeightPixel(row);
                // Number of text lines that fit the row: a 40-pixel row with 15-pixel lines allows
                // 2. A positive row shorter than one line still allows 1.
                int allowRows = (int)(Math.Floor((double)(rowHeight) / partH));
                if (allowRows == 0 && rowHeight > 0)
                {
                    allowRows = 1;
                }
                // With allowRows 0 Check reports a fit of 0, so only the padding is returned.
                maxW = this.GetFitWidth(wrapWidth - expandWidth, allowRows, listRow, maxW);

                // Single-font text of at least 50 characters that must fit on one line gets 3.5
                // percent extra, e.g. 200 becomes 207.
                if ((text.Length >= 50) && (charList.Count == 1) && (allowRows == 1))
                {
                    maxW = (int)(maxW * 1.035);
                }
                return maxW + expandWidth;
            }
            else
            {
                // Rotated wrapped text is not re-laid out: it uses the widest unwrapped line and
                // the single-line height, with the same rotated-box formula as GetRawStringWidth.
                if (style.IndentLevel > 0)
                {
                    maxW += indent * style.IndentLevel;
                }
                int val = Math.Abs(style.RotationAngle);
                if (val == 90)
                {
                    return partH;
                }
                int ww = maxW;
                int lw = partH;
                double radian = Math.PI * Math.Abs(style.RotationAngle) / 180;
                maxW = (int)(ww * Math.Cos(radian)
                    + lw * Math.Sin(radian) + 6.5);

                return maxW + gap * 4 + 1;
            }
        }

        /// <summary>
        /// Finds the smallest width from curWidth upward at which the word lists fit into rows
        /// lines. max starts as the widest unbroken line. The value returned is the widest line
        /// actually produced, which may be below the width tried.
        /// </summary>
        private int GetFitWidth(int curWidth, int rows, List<List<int>> lines, int max)
        {
            // A negative limit, when the padding exceeds the column width, is replaced by 24
            // pixels.
            if (curWidth < 0) curWidth = 24;
            // If the words already fit at curWidth, the widest line produced there is the answer
            // and no search is needed.
            int ret = this.Check(curWidth, rows, lines);
            if (ret != -1)
            {
                return ret;
            }

            // Binary search keeps min as a width known to fail and lowers max to the line width of
            // each success. With curWidth 100 and max 300, mid 200 fitting with lines of 180 sets
            // max to 180, then mid 140 failing sets min to 140, and so on until mid equals min.
            int min = curWidth;
            int mid = -1;
            while (min <= max)
            {
                mid = (min + max) / 2;
                if (mid == min) break;
                ret = this.Check(mid, rows, lines);
                if (ret == -1)
                {
                    min = mid;
                }
                else
                {
                    max = ret;
                }
            }
            return max;
        }

        /// <summary>
        /// Greedily packs each line's word widths into lines no wider than curWidth and returns the
        /// widest packed line, or -1 if more than rows lines are needed. Only the first rows
        /// entries of lines are examined. A single word wider than curWidth keeps starting new
        /// lines until the limit is reached, so it always fails.
        /// </summary>
        private int Check(int curWidth, int rows, List<List<int>> lines)
        {
            int count = -1;
            int maxWidth = 0;
            int width = curWidth;
            bool fail = true;
            for (int i = 0; i < rows && i < lines.Count; i++)
            {
                // count is the index of the output line being filled; each source line starts a
                // new output line.
                if ((++count) >= rows)
                {
                    return -1;
                }
                List<int> list = lines[i];
                int partWidth = 0;
                for (int j = 0; j < list.Count; j++)
                {
                    int clen = list[j];
                    partWidth += clen;
                    // On overflow the word is taken back off the line, the line is closed, and j--
                    // retries the same word on a fresh line.
                    if ((partWidth) > (width))
                    {
                        partWidth -= clen;
                        if (partWidth > maxWidth)
                        {
                            maxWidth = partWidth;
                        }
                        j--;
                        partWidth = 0;
                        count++;
                        if (count >= rows)
                        {
                            fail = false;
                            break;
                        }
                    }
                }
                if (fail == false)
                {
                    break;
                }
                if (partWidth > maxWidth)
                {
                    maxWidth = partWidth;
                }
            }
            // Success requires that every used output line stayed within the allowed count.
            if (count < rows)
            {
                return maxWidth;
            }
            return -1;
        }

        /// <summary>
        /// Returns the wider of the width fitted so far for the column and its original pixel
        /// width; the original is read from cells once and cached in originalColWidths.
        /// columnWidths[column] must already hold an int, which AutoFitWidth ensures.
        /// </summary>
        private int GetCurMaxColumnWidth(int column)
        {
            int curMax = (int)(columnWidths[column]);
            int oldWidth = -1;
            Object obj = originalColWidths[column];
            if (obj != null)
            {
                oldWidth = (int)(obj);
            }
            else
            {
                int val = cells.GetColumnWidthPixel(column);
                originalColWidths[column] = val;
                oldWidth = val;
            }
            return ((curMax < oldWidth) ? (oldWidth) : curMax);
        }

        /// <summary>
        /// Padding added around a wrapped width: indent levels times the indent unit, four gaps
        /// plus one pixel, and the same 18 or 36 pixel filter-button allowance as
        /// GetRawStringWidth.
        /// </summary>
        private int ExpandWidth(Style style, int indent, int leftGap, bool filterCheckBox)
        {
            int width = 0;
            if (style.IndentLevel > 0)
            {
                width += indent * style.IndentLevel;
            }
            width += leftGap * 4 + 1;
            if (filterCheckBox == true)
            {
                int dropBtn = 18;
                switch (style.HorizontalAlignment)
                {
                    case TextAlignmentType.Center:
                        width += dropBtn * 2;
                        break;
                    default:
                        width += dropBtn;
                        break;
                }
            }
            return width;
        }

        /// <summary>
        /// Returns {total pixel width of all runs, gap of the first run's font}. Each run is
        /// measured character by character in its own font and rounded half up, so runs of 10.4 and
        /// 10.6 pixels add up to 10 + 11 = 21.
        /// </summary>
        private int[] GetRunsLength(ArrayList runs, WorksheetCollection sheets)
        {
            GarmenixExcelPage.CheckFontForTextInFormatRun(runs, sheets.Workbook);
            int lineGap = 0;

            // The gap comes only from the first run; an empty list or a first run without a font
            // leaves it 0.
            if (runs.Count > 0)
            {
                DataFormatRun firstRun = (DataFormatRun)(runs[0]);
                Font font = firstRun.Font;
                if (font != null)
                {
                    lineGap = PdfFD.LineInParagraph.GetGap(font.Name, font.Size, font.GetFontStyle());
                }
            }
            int width = 0;
            foreach (DataFormatRun dfr in runs)
            {
                FontStyle fontStyle = dfr.Font.GetFontStyle();
                TTFont ttf = FontConfigsHelper.GetFontCache().FetchFont(dfr.Font.Name, fontStyle, false);
                float wordWidth = 0;
                String text = dfr.Text;
                char hide;
                float charWidth;
                for (int j = 0; j < text.Length; j++)
                {
                    hide = text[j];
                    charWidth = ttf.GetCharAdjustedWidthPixel((int)hide, (float)dfr.Font.Size, fontStyle);
                    wordWidth += charWidth;
                    // For runs whose font charset is 128, each character gets extra spacing: 1.5
                    // pixels inside the range checked below and 0.75 outside it.
                    if ((dfr.Font.charset == 128))
                    {
                        if ((hide >= '一') && (hide <= '\u9fff'))
                        {//多字节字符
                            wordWidth += (float)(1.5);

                        }
                        else
                        {
                            wordWidth += (float)(0.75);//单字节字符
                        }
                    }
                }
                width += (int)(wordWidth + 0.5);
            }
            return new int[] { width, lineGap };
        }


        /// <summary>
        /// Measures the strings gathered for one font and returns the widest, each padded with four
        /// gaps plus one pixel and 2 more in page break preview, matching GetRawStringWidth without
        /// indent or rotation.
        /// </summary>
        private int GetStringWidth(AutoFitterFontString fontString, Worksheet sheet)
        {
            int max = 0;
            ArrayList al = new ArrayList();
            for (int i = 0; i < fontString.Arrs.Count; i++)
            {
                // One list is reused, holding a single run per string, so every string is measured
                // alone in the group's font.
                al.Clear();
                DataFormatRun dfr = new DataFormatRun();
                dfr.Text = (String)(fontString.Arrs[i]);
                dfr.Font = fontString.Font;
                al.Add(dfr);
                int[] lens = this.GetRunsLength(al, sheet.Sheets);
                int gap = lens[1];
                int width = lens[0] + gap*4 + 1;
                if (sheet.ViewType == ViewType.PageBreakPreview)
                {
                    width += 2;
                }
                if (max < width)
                {
                    max = width;
                }
            }
            return max;
        }
        /// <summary>
        /// True when the cell shows a filter drop-down: the first row of the sheet autofilter range
        /// within its columns, or whatever the list objects report. The pivot tables are asked only
        /// when the sheet has no list object.
        /// </summary>
        private static bool HasFilterComboBox(Cells cells, int row, int column)
        {
            if (cells.sheet.HasAutofilter)
            {
                CellArea range = cells.sheet.AutoFilter.RangeArea;
                if (row == range.StartRow && column >= range.StartColumn &&
                    column <= range.EndColumn)
                {
                    return true;
                }
            }
            if (cells.sheet.HasListObject)
            {
                return cells.sheet.m_ListObjects.HasFilterComboBox(row, column);
            }
            else if (cells.sheet.HasPivotTable)
            {
                return cells.sheet.m_PivotTables.HasFilterComboBox(row, column);
            }
            return false;
        }


        /// <summary>
        /// Main pass: first marks ignored columns and indexes merged areas, then visits every
        /// stored cell in the range, measuring it now or gathering its text. Gathered text is
        /// measured after the walk, and finally the column widths are written.
        /// </summary>
        private void AutoFitWidth(int startRow, int endRow, int startColumn, int endColumn,
            AutoFitterOptions options)
        {
            WorksheetCollection sheets = cells.Sheets;
            // Hidden columns are ignored only when IgnoreHidden is set and only if they have an
            // entry in cells.Columns.
            Hashtable ignores = new Hashtable();
            if (options != null)
            {
                for (int i = 0; i < cells.Columns.Count; i++)
                {
                    Column col = cells.Columns.GetColumnByIndex(i);
                    if (col.Index >= startColumn && col.Index <= endColumn &&
                        options.IgnoreHidden == true && col.IsHidden == true)
                    {
                        ignores[col.Index] = true;
                    }
                }
            }
            // Above 4096 cells, plain non-rich strings are gathered per column and font and only
            // the longest ten of each group are measured, rather than every cell.
            bool bigCells = false;
            bigCells = cells.Count > 4096;

            Hashtable maps = new Hashtable();
            Hashtable rows = new Hashtable();

            MergedCellsCollection merged = null;

            // Pixel width of three spaces in the default font; it is passed on as the width of one
            // indent level.
            int blankWidth = PdfHelper.GetStringWidthByFrameworkVersion("   ", cells.Sheets.DefaultFont, 1);
            // Merged areas overlapping the range are bucketed by their start row, so
            // GatherMergedCells can add each one when the walk reaches that row.
            foreach (CellArea ca in cells.mergeAreaList)
            {
                if (ca.EndRow < startRow || ca.StartRow > endRow ||
                    ca.EndColumn < startColumn || ca.StartColumn > endColumn) continue;
                merged = (MergedCellsCollection)rows[ca.StartRow];
                if (merged == null)
                {
                    merged = new MergedCellsCollection();
                    rows[ca.StartRow] = merged;
                }
                merged.Add(ca);
            }
            // merged now becomes the list of areas active on the current row, kept up to date by
            // GatherMergedCells.
            merged = new MergedCellsCollection();
            RowEnumerator it = cells.Rows.CellsAccessor.GetRowEnumerator(startRow, endRow, false);
            // One CellData is reused for every cell; originalData keeps that buffer so ToCellData
            // can refill it.
            CellData data = new CellData();
            CellData originalData = data;
            int cellId = 0;
            CellDisplayStyleParams displayStyle = new CellDisplayStyleParams(cells);
            while (it.MoveNext())
            {
                AbstractRow row = it.CurrentRowData;
                if (options != null && options._formatStrategy == CellValueFormatStrategy.DisplayStyle)
                {
                    displayStyle.ResetRow(row);
                }
                IPositionEnumerator itCell = row.GetPositionEnumeratorBetweenId(
                    startColumn, endColumn, false);
                if (itCell == null)
                {
                    continue;
                }
                int rowIdx = row.RowIndex;
                // Rows are visited in ascending order, which lets GatherMergedCells drop areas
                // that ended and add those that start here.
                GatherMergedCells(rows, merged, rowIdx);
                Object obj;

                int styleId = Row.GetRowXfIndex(row);
                // fetchNext false means the center-across lookahead below has already loaded the
                // next cell into data (and possibly style), so the loop must handle it without
                // advancing the enumerator.
                bool fetchNext = true;
                Style style = null;
                while (true)
                {
                    if (fetchNext)
                    {
                        cellId = itCell.MoveNext();
                        if (cellId < 0) break;
                        data = row.ToCellData(cellId, originalData, 7);
                    }
                    int column = data.Column;
                    // Cells in ignored columns are skipped before any measuring.
                    if (ignores[column] != null)
                    {
                        fetchNext = true;
                        continue;
                    }
                    // obj is the multi-column merged area holding this cell, or null.
                    obj = CheckMerge(merged, rowIdx, column);
                    if (IsIngoredCell(obj, rowIdx, column, data, options))
                    {
                        fetchNext = true;
                        continue;
                    }
                    // A freshly fetched cell gets its style either from the display-style
                    // pipeline, with the number-format flag passed, or from its own and the row's
                    // style index.
                    if (fetchNext)
                    {
                        if (options != null && options._formatStrategy == CellValueFormatStrategy.DisplayStyle)
                        {
                            displayStyle.ResetCell(data);
                            Cell.ApplyDisplayStyle(displayStyle, StyleModifyFlag.None,
                                StyleModifyFlag.NumberFormat, unchecked((int)0xfffcffff));//$1111,1111,1111,1100, 1111, 1111, 1111, 1111$ 
                            style = displayStyle.DisplayStyle;
                        }
                        else
                        {
                            style = Cell.GetRefStyle(cells, styleId, data);
                        }
                    }
                    else
                    {
                        // For a cell loaded by the lookahead, the style set there is kept unless
                        // the display-style strategy recomputes it.
                        fetchNext = true;
                        if (options != null && options._formatStrategy == CellValueFormatStrategy.DisplayStyle)
                        {
                            displayStyle.ResetCell(data);
                            Cell.ApplyDisplayStyle(displayStyle, StyleModifyFlag.None,
                                StyleModifyFlag.NumberFormat, unchecked((int)0xfffcffff));
                            style = displayStyle.DisplayStyle;
                        }
                    }

                    // Ensures the column has an int entry before any comparison or
                    // GetCurMaxColumnWidth reads it.
                    if (columnWidths[column] == null)
                    {
                        columnWidths[column] = 0;
                    }
                    String text = null;
                    // Text comes either from the display-style pipeline or from GetDevStringValue
                    // with repeat count 1 and no space handling.
                    if (options._formatStrategy == CellValueFormatStrategy.DisplayStyle)
                    {
                        text = displayStyle.GetCurrentDisplayStringValue(
                            cells.sheet.InnerWorkbook.Settings.FormatRelInfo.DefaultFormatOptions);
                    }
                    else
                    {
                        text = ColumnAutoFitter.GetDevStringValue(cells, style, data, 1, false);
                    }

                    // Empty text contributes nothing; its column entry stays 0 unless other cells
                    // raise it.
                    if (String.IsNullOrEmpty(text)) 
                    {
                        continue;
                    }
                    // Only the top-left cell of a merged area gets here, as IsIngoredCell filters
                    // the rest; its width is spread or assigned by ProcessMergeArea.
                    if (obj != null)
                    {
                        int width = this.GetStringWidth(rowIdx, data, style, text, false, blankWidth,
                            cells.sheet, options);
                        ProcessMergeArea(style, (CellArea)obj, cells, columnWidths, options, width, column, text, blankWidth, ignores);
                        continue;

                    }
                    else if (HasFilterComboBox(cells, rowIdx, column))
                    {
                        // Filter header cells are measured at once with the drop-button allowance
                        // and never gathered.
                        int width = this.GetStringWidth(rowIdx, data, style, text, true, blankWidth,
                            cells.sheet, options);
                        int temp = (int)columnWidths[column];
                        if (temp < width)
                        {
                            columnWidths[column] = width;
                        }
                        continue;
                    }
                    else if ((style.RotationAngle == 0 || style.RotationAngle == 255) && style.IndentLevel == 0)
                    {
                        // Unrotated, unindented text is gathered in maps[column] or measured
                        // straight away.
                        ArrayList arr = (ArrayList)maps[column];
                        if (arr == null)
                        {
                            arr = new ArrayList();
                            maps[column] = arr;
                        }
                        // Center-across text counts for this column only when the text does not
                        // continue into an empty center-across neighbour on the right; otherwise
                        // it is left unmeasured.
                        if (style.HorizontalAlignment == TextAlignmentType.CenterAcross)
                        {
                            // At the last column of the range, the cell to the right is checked
                            // with a direct lookup and the row's cell loop ends after it.
                            if (column == endColumn)
                            {
                                // The next stored position is used only when it is exactly the
                                // next column; otherwise the style that column inherits decides.
                                cellId = row.GetAdjacentPosition(cellId, false);

                                if (cellId > -1)
                                {
                                    data = row.ToCellData(cellId, originalData, 7);
                                    if (data.Column == column + 1)
                                    {
                                        if (!(data.RawType == RawCellValueType.Null &&
                                            Cell.GetRefStyle(cells, styleId, data).HorizontalAlignment
                                            == TextAlignmentType.CenterAcross))
                                        {
                                            GatherString(arr, style, text);
                                        }
                                        break;
                                    }
                                }
                                if (cells.Sheets.GetRefStyle(
                                    Cell.GetInheritedXFIndex(cells, styleId, column + 1)).HorizontalAlignment
                                    != TextAlignmentType.CenterAcross)
                                {
                                    GatherString(arr, style, text);
                                }
                                break;
                            }
                            else
                            {
                                // Inside the range the enumerator itself is advanced, so the
                                // neighbour becomes the next cell to process and must not be
                                // fetched again.
                                cellId = itCell.MoveNext();
                                if (cellId < 0)
                                {
                                    if (cells.Sheets.GetRefStyle(
                                        Cell.GetInheritedXFIndex(cells, styleId, column + 1)).HorizontalAlignment
                                        != TextAlignmentType.CenterAcross)
                                    {
                                        GatherString(arr, style, text);
                                    }
                                    break;
                                }
                                data = row.ToCellData(cellId, originalData, 7);
                                if (data.Column == column + 1)
                                {
                                    // An empty neighbour that is not center-across ends the text:
                                    // the text is gathered and the neighbour is processed next
                                    // with its own style. An empty center-across neighbour leaves
                                    // fetchNext true, so it is skipped and the text is not
                                    // gathered.
                                    if (data.RawType == RawCellValueType.Null)
                                    {
                                        Style style2 = Cell.GetRefStyle(cells, styleId, data);
                                        if (style2.HorizontalAlignment != TextAlignmentType.CenterAcross)
                                        {
                                            GatherString(arr, style, text);
                                            style = style2;
                                            fetchNext = false;
                                        }
                                        continue;
                                    }
                                    else
                                    {
                                        GatherString(arr, style, text);
                                    }
                                }
                                else
                                {
                                    if (cells.Sheets.GetRefStyle(
                                        Cell.GetInheritedXFIndex(cells, styleId, column + 1)).HorizontalAlignment
                                        != TextAlignmentType.CenterAcross)
                                    {
                                        GatherString(arr, style, text);
                                    }
                                }
                                // The neighbour already in data is processed on the next pass with
                                // its own style.
                                fetchNext = false;
                                style = Cell.GetRefStyle(cells, styleId, data);
                                continue;
                            }
                        }
                        else
                        {
                            // Rich text is always measured here because gathering keeps only one
                            // font per string.
                            if (bigCells && (!data.IsRichText))
                            {
                                GatherString(arr, style, text);
                            }
                            else
                            {
                                int width = this.GetStringWidth(rowIdx, data, style, text, false, blankWidth,
                                    cells.sheet, options);
                                int temp = (int)columnWidths[column];
                                if (temp < width)
                                {
                                    columnWidths[column] = width;
                                }
                            }
                        }
                    }
                    else
                    {
                        int width = this.GetStringWidth(rowIdx, data, style, text, false, blankWidth,
                            cells.sheet, options);
                        int temp = (int)columnWidths[column];
                        if (temp < width)
                        {
                            columnWidths[column] = width;
                        }
                    }
                }
            }

            // Measures the strings gathered per column and raises that column's width when the
            // widest gathered string is wider.
            IDictionaryEnumerator iter = maps.GetEnumerator();
            while (iter.MoveNext())
            {
                ArrayList arr = (ArrayList)(iter.Value);
                int column = (int)iter.Key;
                int totalMax = 0;
                for (int i = 0; i < arr.Count; i++)
                {
                    AutoFitterFontString af = (AutoFitterFontString)(arr[i]);
                    int tempMax = this.GetStringWidth(af, cells.sheet);
                    if (totalMax < tempMax)
                    {
                        totalMax = tempMax;
                    }
                }
                int familyWidth = (int)columnWidths[column];
                if (totalMax > familyWidth)
                {
                    columnWidths[column] = totalMax;
                }
            }

            // Writes the results: a 0 entry means nothing was measured and the column is left
            // alone.
            IDictionaryEnumerator ide = columnWidths.GetEnumerator();
            while (ide.MoveNext())
            {
                int width = (int)(ide.Value);
                if (width == 0) continue;
                // With OnlyBiggerFit a column is only widened; a current width at least one pixel
                // short of the fit is kept.
                if (options != null && options.OnlyBiggerFit == true)
                {
                    int temp = cells.GetColumnWidthPixel((int)(ide.Key));
                    if (temp >= width - 1) continue;
                }
                // Pixel widths are converted to character units with the sheet settings and capped
                // at 255.
                double charWidth = ColumnHelper.ToCharacters(width, sheets);
                Column col = cells.Columns[(int)(ide.Key)];
                bool status = col.IsAutoWidth;
                col.Width = charWidth > 255 ? 255 : charWidth;
                // With OnlyBiggerFit the IsAutoWidth value read before Width was assigned is put
                // back afterwards.
                if (options.OnlyBiggerFit == true)
                {
                    col.IsAutoWidth = status;
                }
            }
        }

        /// <summary>
        /// Formats the cell's plain value with the workbook's default format options and the given
        /// style, then post-processes it with repeatCount and useSpace; AutoFitWidth calls it with
        /// 1 and false.
        /// </summary>
        internal static String GetDevStringValue(Cells cells, Style style, CellData celldata, int repeatCount, bool useSpace)
        {
            String result = Cell.PostProcessDev(Cell.GetDisplayFormattedInfo(celldata.ToPlainData(),
                cells.sheet.InnerWorkbook.Settings.FormatRelInfo.DefaultFormatOptions,
                style, cells),
                repeatCount, useSpace);
            return result;
        }

        /// <summary>
        /// Adds text to the per-font groups of one column. A group matches on font name, style and
        /// size truncated to an int, so 10.5 and 10 share one. Each group keeps at most 10 strings,
        /// longest first; when full, a string shorter than all of them is dropped.
        /// </summary>
        private void GatherString(ArrayList list, Style style, String text)
        {
            // Without a style font the group key defaults to Arial, 10, regular, and the stored
            // Font stays null.
            FontStyle fontStyle = FontStyle.Regular;
            float size = 10f;
            String fontName = "Arial";

            Font f = null;
            if (style.GetInternalFont() != null)
            {
                f = style.GetInternalFont();
                if (f.IsBold) fontStyle |= FontStyle.Bold;
                if (f.IsItalic) fontStyle |= FontStyle.Italic;
                if (f.IsStrikeout) fontStyle |= FontStyle.Strikeout;
                if (f.Underline != 0) fontStyle |= FontStyle.Underline;
                fontName = f.Name;
                size = (float)(f.DoubleSize);
            }
            // Wrapped multi-line text is reduced to its longest line by character count, since
            // lines are measured separately.
            if (style.IsTextWrapped == true)
            {
                string[] arrText = text.Split('\n');
                if (arrText.Length > 1)
                {
                    text = arrText[0] == null ? "" : arrText[0];
                    for (int i = 1; i < arrText.Length; i++)
                    {
                        if (arrText[i] != null && arrText[i].Length > text.Length) text = arrText[i];
                    }
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                AutoFitterFontString fs = (AutoFitterFontString)(list[i]);
                // Within a matching group the text is inserted before the first shorter string;
                // the same string met during that scan stops the call so it is not stored twice.
                if (fs.FontName == fontName && fs.FontStyle == fontStyle && (int)fs.Size == (int)size)
                {
                    for (int j = 0; j < fs.Arrs.Count; j++)
                    {
                        String a = (String)(fs.Arrs[j]);
                        if (a == text) return;
                        if (a.Length < text.Length)
                        {
                            fs.Arrs.Insert(j, text);
                            // Insertion can push the group to 11 entries; the shortest, now at
                            // index 10, is removed.
                            if (fs.Arrs.Count > 10)
                            {
                                fs.Arrs.RemoveAt(10);
                            }
                            return;
                        }
                    }
                    if (fs.Arrs.Count < 10)
                    {
                        fs.Arrs.Add(text);
                    }
                    return;
                }
            }
            // No group matched, so a new one starts with this text.
            AutoFitterFontString ff = new AutoFitterFontString();
            ff.FontName = fontName;
            ff.Size = size;
            ff.FontStyle = fontStyle;
            ff.Font = f;
            ff.Arrs.Add(text);
            list.Add(ff);
        }

        /// <summary>
        /// Keeps rowList as the merged areas that cover row: areas ending above row are removed
        /// from the back so indexes stay valid, then areas starting on row are appended from map.
        /// </summary>
        private static void GatherMergedCells(Hashtable map, MergedCellsCollection rowList, int row)
        {
            
            for (int i = rowList.Count - 1; i >= 0; i--)
            {
                if (rowList[i].EndRow < row)
                {
                    rowList.RemoveAt(i);
                }
            }
            MergedCellsCollection merged = (MergedCellsCollection)(map[row]);
            if (merged != null)
            {
                foreach (CellArea ca in merged)
                {
                    rowList.Add(ca);
                }
            }
        }

        /// <summary>
        /// Converts a merged area's measured text width into column widths according to
        /// AutoFitMergedCellsType. For wrapped text the width is first divided by the number of
        /// text lines the merged rows can hold. EachLine spreads the width over the area's
        /// non-ignored columns; LastLine gives it all to the last column; other types give it to
        /// the cell's own column.
        /// </summary>
        private static void ProcessMergeArea(Style style, CellArea ca, Cells cells, Hashtable columnWidths,
            AutoFitterOptions options, double width, int columnIdx, String text, int indent, Hashtable ignores)
        {
            bool wordWrap = false;
            // width2 is the font's gap; four of them are the padding inside width that is taken
            // out before dividing and put back on each column.
            int width2 = PdfFD.LineInParagraph.GetGap(style.Font.Name, style.Font.Size, style.Font.GetFontStyle());
            if (style.IsTextWrapped == true)
            {
                // Line height is the sheet's standard row height without a style font, otherwise
                // the default row height for that font.
                int height = style.GetInternalFont() == null ? cells.StandardHeightPixels
                    : PdfHelper.GetDefaultRowHeight(style.Font);
                int count = 0;
                // Every merged row holds at least one line: a missing row or one no taller than a
                // line counts 1, a taller row counts its whole lines, e.g. a 50-pixel row at 20
                // pixels per line counts 2.
                for (int i = ca.StartRow; i <= ca.EndRow; i++)
                {
                    Row row = cells.Rows.GetRow(i, true, false, false);
                    if (row == null)
                    {
                        count++;
                        continue;
                    }
                    int rowPx = UnitHelper.PtToPx(row.Height, UnitHelper.DPI);
                    if (rowPx <= height) count++;
                    else
                    {
                        count += rowPx / height;
                    }
                }
                string[] arr = text.Split('\n');
                // With fewer newline-separated lines than slots, the spare slots are shared. With
                // width 200, indent 20, 2 lines and count 4, count becomes 3 and width 180 / 3 +
                // 20 * 3 = 120.
                if (arr.Length != 1 && arr.Length < count)
                {
                    count = count - arr.Length + 1;
                    width = (width - indent) / count + indent * count;
                }
                else if (count > 1)
                {
                    // Single-line or many-line text over several slots loses its padding and is
                    // divided: width 300, gap 2, count 3 gives (300 - 8) / 3 + 0.5 = 97.8, stored
                    // as 97.
                    wordWrap = true;
                    width = (int)((width - width2 * 4)/ count + 0.5);
                }
            }
            switch (options.AutoFitMergedCellsType)
            {
                case AutoFitMergedCellsType.None:
                    return;
                case AutoFitMergedCellsType.EachLine:
                    // Ignored columns take no share; if all are ignored nothing is written. Width
                    // 200 over 3 columns with one ignored gives each = 100 + 1 = 101, plus the
                    // four gaps again when the text was split into wrapped lines.
                    int sum = ca.EndColumn - ca.StartColumn + 1;
                    for (int i = ca.StartColumn; i <= ca.EndColumn; i++)
                    {
                        if (ignores[i] != null) sum--;
                    }
                    if (sum <= 0) return;
                    int each = (int)((double)width / sum + 0.5) + 1;
                    if (wordWrap == true)
                    {
                        each += width2 * 4;
                    }
                    for (int i = ca.StartColumn; i <= ca.EndColumn; i++)
                    {
                        if (ignores[i] != null) continue;
                        if (columnWidths[i] == null)
                        {
                            columnWidths[i] = 0;
                        }
                        int temp = (int)columnWidths[i];
                        if (temp < each)
                        {
                            columnWidths[i] = each;
                        }
                    }
                    return;
                // LastLine makes sure the last column has an entry before the shared comparison
                // below.
                case AutoFitMergedCellsType.LastLine:
                    columnIdx = ca.EndColumn;
                    if (columnWidths[columnIdx] == null)
                    {
                        columnWidths[columnIdx] = 0;
                    }
                    break;
                default: break;
            }

            // The width is truncated to int only when it raises the stored value.
            int val = (int)columnWidths[columnIdx];
            if (val < width)
            {
                columnWidths[columnIdx] = (int)width;
            }

        }

        /// <summary>
        /// Returns the first active merged area containing the cell, boxed as object, or null. An
        /// area one column wide returns null, so the cell is measured like an unmerged cell.
        /// </summary>
        private static object CheckMerge(MergedCellsCollection rowList, int row, int column)
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                CellArea ca = rowList[i];
                if (ca.StartRow <= row && ca.EndRow >= row &&
                    ca.StartColumn <= column && ca.EndColumn >= column)
                {
                    if (ca.StartColumn == ca.EndColumn)
                    {
                        return null;
                    }
                    return ca;
                }
            }
            return null;
        }

        /// <summary>
        /// Decides whether a cell is skipped before measuring. With OnlyBiggerFit, unknown, null,
        /// string, boolean and error values are skipped, so only values of the remaining types
        /// count. In a multi-column merged area only the top-left cell is measured, and none when
        /// options is null or the merged type is None.
        /// </summary>
        private static bool IsIngoredCell(Object mergeCa, int row, int column,
            CellData celldata, AutoFitterOptions options)
        {
            if (options != null && options.OnlyBiggerFit == true)
            {
                switch (celldata.GetExportValueType())
                {
                    case CellValueType.IsUnknown:
                    case CellValueType.IsNull:
                    case CellValueType.IsString:
                    case CellValueType.IsBool:
                    case CellValueType.IsError:
                        return true;
                }
            }
            if ( mergeCa != null)
            {
                CellArea ca = (CellArea)mergeCa;
                if (ca.StartColumn != ca.EndColumn)
                {
                    if (options == null || options.AutoFitMergedCellsType == AutoFitMergedCellsType.None)
                    {
                        return true;
                    }
                    // Any cell of the area other than its top-left cell is skipped so the area is
                    // measured once.
                    return ca.StartRow != row || ca.StartColumn != column;
                }
                return false;
            }
            return false;
        }
    }
}
