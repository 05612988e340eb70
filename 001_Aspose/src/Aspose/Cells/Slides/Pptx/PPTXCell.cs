/*
 * Holds one exported table cell: its source Cell, display text, resolved style, background,
 * offsets, row and column spans and merge flags. The PdfCell constructor fills it from the
 * layout's CellInfo, and the copy constructor makes a blank placeholder at the same position and
 * span. GetMaxStringWidth measures the text so that PPTXRow.RecalculateCellText can widen the span
 * or truncate the text. Dispose drops the object references.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.HTML;
using Aspose.Cells.OpenXML;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Rendering.Emf;

namespace Aspose.Cells.Slides.Pptx
{
    #region class PPTXCell

    /// <summary>
    /// PPTX中的单元格类
    /// </summary>
    internal class PPTXCell : IDisposable
    {
        #region Fields

        internal float CellWidth = 0;
        internal float pdfCellWidth = 0;
        internal float XOffset = 0;
        internal float YOffset = 0;
        /// <summary>
        /// The first column the text is laid out from; PPTXRow.AddPPTXCell compares it with
        /// ColumnIndex to detect right-aligned text that spills over earlier columns.
        /// </summary>
        internal int StartColumnIndex;
        internal TextAlignmentType HAlignment;

        #endregion

        #region Properties

        internal Cell CurrCell;
        internal Style CellStyle;
        /// <summary>
        /// 背景颜色
        /// </summary>
        internal Color backGroundColor;
        internal ArrayList richTextList;
        internal string DisplayString;

        ///<summary>
        /// Cell所在的行
        ///</summary>
        internal int RowIndex;

        /// <summary>
        /// Cell所在的列
        /// </summary>
        internal int ColumnIndex;

        /// <summary>
        /// 使用到的列数
        /// </summary>
        internal int ColumnSpan;

        /// <summary>
        /// 使用到的行数
        /// </summary>
        internal int RowSpan;

        /// <summary>
        /// 是否是为使用Rowspan处理而合并的
        /// </summary>
        internal bool isForRowMerge;

        /// <summary>
        /// 是否是为使用ColumnSpan处理而合并的
        /// </summary>
        internal bool isForColMerge;

        /// <summary>
        /// 是否是合并单元格中的虚拟单元格
        /// </summary>
        internal bool isVirtualCell = false;
        #endregion

        #region 构造方法

        internal PPTXCell()
        {

        }

        internal PPTXCell(PPTXCell pptxCell)
        {
            this.XOffset = pptxCell.XOffset;
            this.YOffset = pptxCell.YOffset;
 
            // Copies position, spans, merge flags, background and source Cell, but not the text,
            // StartColumnIndex or HAlignment. The copy starts with empty text, an empty run list
            // and the shared DEFAULT_STYLE.
            this.DisplayString = "";
            this.richTextList = new ArrayList();
            this.pdfCellWidth = pptxCell.pdfCellWidth;
            this.CellStyle = PPTXUtil.DEFAULT_STYLE;
            this.CurrCell = pptxCell.CurrCell;
            this.backGroundColor = pptxCell.backGroundColor;
            this.RowIndex = pptxCell.RowIndex;
            this.RowSpan = pptxCell.RowSpan;
            this.ColumnIndex = pptxCell.ColumnIndex;
            this.ColumnSpan = pptxCell.ColumnSpan;
            this.isForRowMerge = pptxCell.isForRowMerge;
            this.isForColMerge = pptxCell.isForColMerge;

        }

        internal Style GetEmptySTyle(Cells cells)
        {
            // Resolves the style that a blank position would display with. RowIndex and
            // ColumnIndex must already be set, which the PdfCell constructor does before calling
            // this.
            CellDisplayStyleParams p = new CellDisplayStyleParams(cells);
            p.ResetEmpty(RowIndex, ColumnIndex);
            return p.DisplayStyle;
        }

        internal PPTXCell(Cells cells, PdfCell pdfCell)
        {
            this.XOffset = pdfCell.xOffset;
            this.YOffset = pdfCell.yOffset;

            CellInfo info = pdfCell.cellInfo;
            // Without a source Cell, DisplayString stays null, so the cell counts as empty in the
            // later width and span checks.
            if (info.Cell != null)
            {
                this.DisplayString = info.Cell.DisplayStringValue;
            }
            this.richTextList = new ArrayList();
            this.pdfCellWidth = pdfCell.cellWidth;

            this.CurrCell = info.Cell;
            this.backGroundColor = pdfCell.backGroundColor;
            this.RowIndex = info.RowIndex;
            this.RowSpan = info.RowSpan;
            this.ColumnIndex = info.ColumnIndex;
            this.ColumnSpan = info.ColumnSpan;
            this.StartColumnIndex = info.StartColumnIndex;
            this.HAlignment = info.HAlignment;
            this.CellStyle = CurrCell != null ? CurrCell.GetDisplayStyle() : GetEmptySTyle(cells);
            this.isForRowMerge = false;
            this.isForColMerge = false;
        }

        #endregion

        /// <summary>
        /// 获得单元格中最长字符串的长度
        /// </summary>
        internal int GetMaxStringWidth(HTMLFontMetrics metrics)
        {
            // Returns 0 when there is no source Cell or no text, so such cells never trigger
            // widening or truncation.
            if (this.CurrCell == null || string.IsNullOrEmpty(this.DisplayString))
            {
                return 0;
            }
            int lineWidth = 0;
            if (this.CurrCell.IsRichText())
            {
                // Rich text is measured run by run, each with its own font, and the widths are
                // summed without regard to line breaks. Each run also gets WidthInPixel set and is
                // appended to richTextList, which TruncateCellText later clears and rebuilds.
                ArrayList runs = this.CurrCell.GetFormatRuns();
                for (int i = 0, size = runs.Count; i < size; i++)
                {
                    DataFormatRun run = (DataFormatRun)runs[i];

                    richTextList.Add(run);

                    run.WidthInPixel = metrics.GetWidthPrintView(run.Font, run.Text);
                    lineWidth += run.WidthInPixel;
                }
            }
            else
            {
                //如果中部文字还有换行情况则处理换行截取字符串
                int maxStringWidth = 0;
                // Plain multi-line text takes its widest line, measured with CellStyle: for "ab"
                // followed by "longer" on the next line, the width of "longer" is returned.
                if (this.DisplayString.IndexOf('\n') != -1)
                {
                    string[] lines = this.DisplayString.Split('\n');

                    for (int i = 0, size = lines.Length; i < size; i++)
                    {
                        int lineStringWidth = metrics.GetWidthPrintView(this.CellStyle, lines[i]);

                        if (lineStringWidth > maxStringWidth)
                        {
                            maxStringWidth = lineStringWidth;
                        }
                    }
                    lineWidth += maxStringWidth;
                }
                else
                {
                    lineWidth = metrics.GetWidthPrintView(this.CellStyle, this.DisplayString);
                }
            }
            return lineWidth;
        }

        public void Dispose()
        {
            this.CurrCell = null;
            this.CellStyle = null;
            this.richTextList = null;
        }

    }

    #endregion
}
