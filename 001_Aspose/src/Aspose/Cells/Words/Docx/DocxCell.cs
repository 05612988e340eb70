/*
 * Turns one rendered PDF cell into the data the DOCX table writer needs: text runs, alignment,
 * background colour, horizontal position, and row and column spans. The PdfCell constructor takes
 * runs from the source cell. For a rich value it either adds a picture to the page's DocxImages or
 * builds one run from the display string. DocxPage.AddCellsForRowMerge uses the copy constructor
 * to make continuation cells in lower rows. DocxRow.RefreshCellWidth later fills CellWidth from
 * neighbouring XOffsets. GetParagraph splits the runs into paragraphs at newline characters.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Drawing;
using Aspose.Cells.OpenXML;
using Aspose.Cells.PdfFD;

namespace Aspose.Cells.Words.Docx
{
    internal class DocxCell : IDisposable
    {
        internal Font _Font;
        internal Style CellStyle;
        internal TextAlignmentType HorizontalAlignment;
        internal TextAlignmentType VerticalAlignment;
        internal Color backGroundColor;
        /// <summary>
        /// Holds DataFormatRun items, which GetParagraph casts back. It stays null when the source
        /// CellInfo has no Cell and no display string was found.
        /// </summary>
        internal ArrayList formatRuns;

        internal int RowIndex;
        internal int ColumnIndex;
        internal int ColumnSpan;
        internal int RowSpan;
        /// <summary>
        /// True only on the copies that DocxPage.AddCellsForRowMerge inserts below a vertically
        /// merged cell.
        /// </summary>
        internal bool isForRowMerge;

        /// <summary>
        /// Computed by DocxRow.RefreshCellWidth as the gap to the next cell's XOffset. pdfCellWidth
        /// keeps the rendered width, which the last cell of a row uses instead.
        /// </summary>
        internal float CellWidth = 0f;
		internal float pdfCellWidth = 0f;
		internal float XOffset = 0f;

        #region IDisposable Members

        internal DocxCell()
        {

        }

        /// <summary>
        /// Copies position, spans, alignment, colour and runs, but not CellStyle, CellWidth or
        /// _Font, so callers such as AddCellsForRowMerge set CellStyle themselves.
        /// </summary>
        internal DocxCell(DocxCell _docxCell)
        {
            this.XOffset = _docxCell.XOffset;
            this.pdfCellWidth = _docxCell.pdfCellWidth;
            // Only the ArrayList reference is copied, so the copy and the source share one run
            // list and edits to it show in both.
            this.formatRuns = _docxCell.formatRuns;
            this.HorizontalAlignment = _docxCell.HorizontalAlignment;
            this.VerticalAlignment = _docxCell.VerticalAlignment;
            this.backGroundColor = _docxCell.backGroundColor;
            this.RowIndex = _docxCell.RowIndex;
            this.RowSpan = _docxCell.RowSpan;
            this.ColumnIndex = _docxCell.ColumnIndex;
            this.ColumnSpan = _docxCell.ColumnSpan;
            this.isForRowMerge = _docxCell.isForRowMerge;
        }
        internal DocxCell(PdfCell pdfCell, DocxPage page)
        {
            this.XOffset = pdfCell.xOffset;

            CellInfo ci = pdfCell.cellInfo;
            if (ci.Cell != null)
            {
                this.formatRuns = ci.Cell.GetFormatRuns();

                CellRichValue richValue = ci.Cell.GetRichValue();
                if (richValue != null)
                {
                    // A rich value with image bytes yields no text runs of its own. The picture is
                    // queued on the page at the cell's column width and row height in pixels, and
                    // placed by the cell's row and column.
                    byte[] buf = richValue.Image;
                    if (buf != null)
                    {
                        DocxShape docxShape = new DocxShape(null, pdfCell);
                        docxShape.ImageData = buf;
                        docxShape.width = ci.Cell.InCells.GetColumnWidthPixel(ci.ColumnIndex);
                        docxShape.height = ci.Cell.InCells.GetRowHeightPixel(ci.RowIndex);
                        page.DocxImages.Add(docxShape);
                    }
                    else
                    {
                        // A display string replaces any runs read from the cell with a single run.
                        // That run uses the cell style's font when a style exists.
                        string dsValue = richValue.GetAttrStringValue("_DisplayString");
                        if (dsValue != null)
                        {
                            this.formatRuns = new ArrayList();
                            DataFormatRun dft = new DataFormatRun();
                            dft.Text = dsValue;
                            if (ci.CellStyle != null)
                                dft.Font = ci.CellStyle.Font;
                            this.formatRuns.Add(dft);
                        }
                    }
                }
            }
            this.pdfCellWidth = pdfCell.cellWidth;
            this.CellStyle = ci.CellStyle;

            this.HorizontalAlignment = ci.CellStyle != null ? ci.CellStyle.HorizontalAlignment : TextAlignmentType.General;
            // Only General alignment is resolved by value type. For example, a numeric or date
            // cell becomes Right and a boolean becomes Center, while text and other types keep
            // General.
            if (this.HorizontalAlignment == TextAlignmentType.General && ci != null)
            {
                switch (ci.ValueType)
                {
                    case CellValueType.IsNumeric:
                    case CellValueType.IsDateTime:
                        this.HorizontalAlignment = TextAlignmentType.Right;
                        break;
                    case CellValueType.IsBool:
                        this.HorizontalAlignment = TextAlignmentType.Center;
                        break;
                }
            }
            // Without a style, VerticalAlignment keeps its default enum value.
            if (ci.CellStyle != null)
                this.VerticalAlignment = ci.CellStyle.VerticalAlignment;
            this.backGroundColor = pdfCell.backGroundColor;
            this.RowIndex = ci.RowIndex;
            this.RowSpan = ci.RowSpan;
            this.ColumnIndex = ci.ColumnIndex;
            this.ColumnSpan = ci.ColumnSpan;
            this.isForRowMerge = false;
        }

        public void Dispose()
        {

        }

        #endregion

        /// <summary>
        /// Always returns at least one paragraph, possibly empty. For example, runs "ab\ncd" then
        /// "e" give [["ab"], ["cd", "e"]], and a run "x\n" gives [["x"], []]. Runs without a
        /// newline are added as the same objects, not copies.
        /// </summary>
        internal List<List<DataFormatRun>> GetParagraph()
        {
            List<List<DataFormatRun>> paras = new List<List<DataFormatRun>>();
            List<DataFormatRun> curPara = new List<DataFormatRun>();
            paras.Add(curPara);
            if (this.formatRuns != null)
            {
                foreach (DataFormatRun dfr in this.formatRuns)
                {
                    if (dfr.Text.IndexOf("\n") != -1)
                    {
                        string[] sts = dfr.Text.Split('\n');
                        for (int i = 0; i < sts.Length; i++)
                        {
                            string st = sts[i];
                            // Empty pieces from adjacent or edge newlines add no run but still end
                            // the paragraph, so "a\n\nb" yields three paragraphs with the middle
                            // one empty.
                            if (!string.IsNullOrEmpty(st))
                            {
                                DataFormatRun newDFR = new DataFormatRun();
                                newDFR.Text = st;
                                newDFR.Font = dfr.Font;
                                curPara.Add(newDFR);
                            }
                            if (i != sts.Length - 1)
                            {
                                curPara = new List<DataFormatRun>();
                                paras.Add(curPara);
                            }
                        }
                    }
                    else
                    {
                        curPara.Add(dfr);
                    }
                }
            }
            return paras;
        }
    }

}
