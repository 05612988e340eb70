/*
 * Holds one table row's height and cells and fits each cell's text into its column width before
 * export. AddPPTXCell turns layout cells into PPTXCells and removes empty cells covered by
 * right-aligned overflowing text. RecalculateCellText runs after the cells are added. A too-wide
 * single cell absorbs the empty cells that follow it in the list, and text that still does not fit
 * is cut by TruncateCellText. In a row whose cells are all empty and whose height is below 10,
 * font sizes can be shrunk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.PdfFD;
using Aspose.Cells.HTML;

namespace Aspose.Cells.Slides.Pptx
{
    #region class PPTXRow

    /// <summary>
    /// PPTX中的行类
    /// </summary>
    internal class PPTXRow : IDisposable
    {

        #region Properties
        internal List<PPTXCell> PPTXCells;

        internal int rowIdx;
        internal float RowHeight; 

        #endregion

        #region 构造方法

        internal PPTXRow(int _rowIdx, float _rowHeight)
        {
            PPTXCells = new List<PPTXCell>();
            rowIdx = _rowIdx;
            this.RowHeight = _rowHeight;
        }

        #endregion

        internal void AddPPTXCell(Cells cells, PdfCell _cell)
        {
            PPTXCell cell = new PPTXCell(cells, _cell);
            // Right-aligned text laid out from an earlier StartColumnIndex covers the columns up
            // to this cell, so already-added cells from StartColumnIndex on that have empty text
            // are removed. With StartColumnIndex 2 and the new cell in column 5, empty cells in
            // columns 2 to 4 go and cells with text stay. The loop runs backwards so that RemoveAt
            // does not shift cells not yet visited.
            if (cell.HAlignment == TextAlignmentType.Right
                && cell.StartColumnIndex < cell.ColumnIndex)
            {// 文字右边对齐的要特殊处理, 去掉隔列里面的空字符串(向右对齐的时候，中间会出现 跳格一样的情况)，测试案例：面板-关系图.xls
                // 目前隔开后面的肯定是空格，因为实现太麻烦，所以直接处理
                for (int i = this.PPTXCells.Count - 1; i >= 0; i--)
                {
                    PPTXCell c = this.PPTXCells[i];
                    if (c.ColumnIndex >= cell.StartColumnIndex && string.IsNullOrEmpty(c.DisplayString))
                    {
                        this.PPTXCells.RemoveAt(i);
                    }
                }
            }
            PPTXCells.Add(cell);
        }

        #region 页面相关的辅助方法

        /// <summary>
        /// 获得PPTX行的总宽度
        /// </summary>
        internal int GetColumnsWidthPixel(Worksheet sheet, int startCol, int endCol)
        {
            return sheet.Cells.ColumnWidthAccessor.GetColumnWidthPixel(startCol, endCol);
        }

        internal int GetRowsHeightPixel(Worksheet sheet, int startRow, int endRow)
        {
            int height = 0;
            for (int i = startRow; i <= endRow; i++)
            {
                height += sheet.Cells.GetRowHeightPixel(i);
            }
            return height;
        }

        internal void RecalculateCellText(PPTXPage page, ExpPptx expPptx)
        {
            //刷新所有table cell的文本， 裁减显示信息
            int size = this.PPTXCells.Count;

            int emptyCellCnt = 0;
            for (int i = 0; i < size; i++)
            {
                PPTXCell curr = this.PPTXCells[i];
                // Virtual cells were absorbed into an earlier cell's span; they count as empty for
                // the font-shrink check below.
                if (string.IsNullOrEmpty(curr.DisplayString) || curr.isVirtualCell)
                {
                    emptyCellCnt++;
                    continue;
                }

                int cellWidth;
                int lineWidth = curr.GetMaxStringWidth(page.FontMetrics);
                cellWidth = GetColumnsWidthPixel(page.Sheet, curr.ColumnIndex, curr.ColumnIndex + curr.ColumnSpan - 1);
                if (lineWidth > cellWidth)//可能会出现显示字符串超过所属区域的情况，这时要对字符串进行裁剪
                {
                    if (curr.ColumnSpan == 1 && curr.RowSpan == 1)
                    {
                        //合并列时，需要被合并的中没有数据，
                        //因此依据文字长度只能合并紧跟当前列的列。
                        int addSpan = this.AddSpannableColspan(size, i);
                        if (addSpan > 0)
                        {
                            curr.ColumnSpan += addSpan;

                            cellWidth = this.GetColumnsWidthPixel(page.Sheet, curr.ColumnIndex, curr.ColumnIndex + curr.ColumnSpan - 1);
                            
                            // The absorbed cells become virtual, so when the loop reaches them
                            // they are skipped and counted as empty.
                            this.ResetColSpanCellStyle(i, addSpan);
                        }
                        if (lineWidth > cellWidth)
                        {
                            TruncateCellText(page, curr, cellWidth);
                        }
                    }
                    else
                    {
                        if (curr.RowSpan > 1)
                        {
                            //行合并的行高为所有行的行高之合
                            //但一个合并单元格的字符串宽度理论上为各行之合之商
                            //这样得到的宽度值比较真实，但也存在不绝对是外表显示的大小。(样例：PPTX\demo-25_rep.xls)
                            //比如当每行的大小都一样时，合并单元格的字符串宽度理论上为各行之宽之合
                            //但一个合并单元格理论上只能为各行宽度最大的那一个
                            Font font = curr.CellStyle.Font;
                            int textHeight = Internal.Rendering.TrueType.TTFont.GetTextSizePoint(font.Name, font.Size, curr.DisplayString, font.GetFontStyle()).Height;
                            int rowHeight = GetRowsHeightPixel(page.Sheet, curr.RowIndex, curr.RowIndex + curr.RowSpan - 1);
                            // Integer division: rows 60 pixels high with text 15 high give 4
                            // lines, so a 100-pixel width is treated as 400. Rows lower than one
                            // text line give 0 lines and a width of 0.
                            int lineCount = rowHeight / textHeight;
                            cellWidth *= lineCount;
                        }
                        if (lineWidth > cellWidth)
                        {
                            TruncateCellText(page, curr, cellWidth);
                        }
                    }
                }
            }
            if (emptyCellCnt == size && this.RowHeight < 10 && expPptx.pptxOptions._adjustFontSizeType == AdjustFontSizeForRowType.EmptyRows)
            {
                double rheight = this.RowHeight;
                //空行小字体会获取部分 slides 行高
                for (int i = 0; i < size; i++)
                {
                    PPTXCell curr = this.PPTXCells[i];
                    // Example: RowHeight 6 with an 11-point font gives 11 > 9.75, so the size
                    // becomes (int)2.25 = 2; any result of 0 or less becomes 1.
                    if (curr.CellStyle != null && curr.CellStyle.Font.DoubleSize > rheight + 3.75)
                    {
                        int dheight = (int)(rheight - 3.75);
                        if (dheight <= 0)
                            dheight = 1;
                        // The style is copied before resizing because CellStyle can be the static
                        // DEFAULT_STYLE, and resizing it in place would change every cell that
                        // shares it.
                        Style nStyle = new Style(expPptx.workbook.Worksheets);
                        nStyle.Copy(curr.CellStyle);
                        curr.CellStyle = nStyle;
                        nStyle.Font.Size = dheight;
                    }
                }
            }
        }




        private void TruncateCellText(PPTXPage page, PPTXCell curr, int cellWidth)
        {
            // Reached only for cells with text, and the PdfCell constructor sets text only when a
            // source Cell exists, so CurrCell is set here.
            if (curr.CurrCell.IsRichText())
            {
                int lineWidth = 0;
                ArrayList runs = curr.CurrCell.GetFormatRuns();
                int size = runs.Count;
                curr.richTextList.Clear();
                for (int j = 0; j < size; j++)
                {
                    DataFormatRun run = (DataFormatRun)runs[j];
                    run.WidthInPixel = page.FontMetrics.GetWidthPrintView(run.Font, run.Text);
                    lineWidth += run.WidthInPixel;
                    curr.richTextList.Add(run);
                    // The run that crosses the limit is split to the width left for it: cellWidth
                    // 100 with runs of 60 and 70 leaves 100 + 70 - 130 = 40. Its first part is
                    // kept, and later runs are left out of richTextList.
                    if (lineWidth > cellWidth)
                    {
                        string[] strs = page.FontMetrics.Split(run.Font, run.Text, cellWidth + run.WidthInPixel - lineWidth, TextAlignmentType.Left);
                        run.Text = strs[0];
                        break;
                    }
                }
            }
            else
            {
                // Plain text is split using the cell's own horizontal alignment, and only the
                // first piece is kept.
                string[] strs = page.FontMetrics.Split(curr.CellStyle.Font, curr.DisplayString, cellWidth, curr.CellStyle.HorizontalAlignment);
                curr.DisplayString = strs[0];
            }
        }

        private void ResetColSpanCellStyle(int c, int addSpan)
        {
            // Marks the addSpan cells right after index c, farthest first, as virtual column-merge
            // cells with the shared default style.
            while (addSpan > 0)
            {
                PPTXCell newc = PPTXCells[c + addSpan];
                newc.CellStyle = PPTXUtil.DEFAULT_STYLE;
                newc.isForColMerge = true;
                newc.isVirtualCell = true;
                addSpan--;
            }
        }

        private int AddSpannableColspan(int count, int c)
        {
            int addSpan = 0;
            for (int j = c + 1; j < count; j++)
            {
                PPTXCell otherCell = PPTXCells[j];

                // Counts the consecutive empty cells after c in list order and stops at the first
                // cell with text.
                if (string.IsNullOrEmpty(otherCell.DisplayString))
                {
                    addSpan++;
                }
                else
                {
                    break;
                }
            }
            return addSpan;
        }

        #endregion 页面相关的辅助方法
        public void Dispose()
        {
            PPTXCells = null;
        }


    }
    #endregion
}
