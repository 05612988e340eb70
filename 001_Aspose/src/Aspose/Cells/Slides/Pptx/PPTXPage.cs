/*
 * Collects one exported page: the source sheet, its column range with per-column widths, the rows
 * and images placed on it, and its margins and scaling. Column widths are computed in EMU with
 * scaling[0] at collection time, so scaling, StartCol and EndCol must be set before
 * CollectColInfoList runs. PPTXImage reads ColInfoMap, PPTXRows, the margins and the scaling to
 * place pictures. PPTXRow uses FontMetrics and Sheet to measure text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using Aspose.Cells.Rendering;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Converter;
using Aspose.Cells.HTML;

namespace Aspose.Cells.Slides.Pptx
{
    #region class PPTXPage

    /// <summary>
    /// PPTX中的页类
    /// </summary>
    internal class PPTXPage : IDisposable
    {
        #region Fields

        internal CellAreas cellAreas;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
        private ExpPptx _expPptx;

        internal HTMLFontMetrics FontMetrics;

        #endregion

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
        internal Worksheet Sheet;

        /// <summary>
        /// Horizontal factor at index 0 and vertical factor at index 1; both are 1.0 until a caller
        /// changes them.
        /// </summary>
        internal double[] scaling;

        #region Properties

        internal double LeftMargin;
        internal double TopMargin;
        internal int StartCol, EndCol;
        internal int StartRow, EndRow;

        /// <summary>
        /// ColInfoList keeps the visible columns in order, and ColInfoMap finds the same objects by
        /// column index.
        /// </summary>
        internal ArrayList ColInfoList;

        internal Hashtable ColInfoMap;

        internal List<PPTXRow> PPTXRows;

        internal List<PPTXImage> PPTXImages;

        #endregion

        #region 构造方法

        internal PPTXPage(Worksheet sheet, ExpPptx expPptx)
        {
            PPTXRows = new List<PPTXRow>();
            PPTXImages = new List<PPTXImage>();
            ColInfoList = new ArrayList();
            ColInfoMap = new Hashtable();
            scaling = new double[] { 1.0, 1.0 };
            Sheet = sheet;
            // PPTXRow measures cell text in pixels with these metrics.
            FontMetrics = new HTMLFontMetrics(sheet.Workbook);
            _expPptx = expPptx;
        }

        #endregion

        public void Dispose()
        {
            this.PPTXRows = null;
            this.PPTXImages = null;
            this.ColInfoList = null;
            this.ColInfoMap = null;
            this.scaling = null;
            this.Sheet = null;
            this.FontMetrics = null;
        }

        /// <summary>
        /// 填充ColInfoList
        /// </summary>
        internal void CollectColInfoList()
        {
            // Hidden columns are left out of both collections. Hashtable.Add throws on an existing
            // key, so running this twice over overlapping columns throws.
            for (int i = StartCol; i <= EndCol; i++)
            {
                PPTXColInfo col = GetColInfo(i, Sheet);
                if (col.IsHidden)
                {
                    continue;
                }
                ColInfoList.Add(col);
                ColInfoMap.Add(i, col);
            }
        }

        /// <summary>
        /// 依据column得到PPTXColInfo
        /// </summary>
        /// <param name="col"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private PPTXColInfo GetColInfoByColumn(Column col, Worksheet sheet)
        {
            PPTXColInfo colInfo = new PPTXColInfo();
            colInfo.ColIdx = col.Index;
            // Pixel width times scaling[0], converted to EMU; hidden columns are flagged and their
            // width is forced to 0.
            double w = sheet.Cells.ColumnWidthAccessor.GetColumnWidthPixel(col.Index) * this.scaling[0];
            colInfo.Width = UnitHelper.PixelsToEmu(w);
            if (col.IsHidden)
            {
                colInfo.IsHidden = true;
                colInfo.Width = 0;
            }
            return colInfo;
        }

        /// <summary>
        /// 依据colIdx得到PPTXColInfo
        /// </summary>
        /// <param name="colIdx"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private PPTXColInfo GetColInfoByIndex(int colIdx, Worksheet sheet)
        {
            PPTXColInfo colInfo = new PPTXColInfo();
            colInfo.ColIdx = colIdx;
            colInfo.Width = UnitHelper.PixelsToEmu(sheet.Cells.StandardWidthPixels * this.scaling[0]);
            return colInfo;
        }

        private PPTXColInfo GetColInfo(int colIdx, Worksheet sheet)
        {
            // A negative position means the sheet stores no Column for this index, so the standard
            // width is used and the column counts as visible.
            int pos = sheet.Cells.Columns.GetPosition(colIdx);
            if (pos < 0)
            {
                return GetColInfoByIndex(colIdx, sheet);
            }
            Column col = sheet.Cells.Columns.GetColumnByIndex(pos);
            return GetColInfoByColumn(col, sheet);
        }

        internal void AddPPTXImage(ShapeInfo shapeInfo, PdfCell pdfCell)
        {
            PPTXImage img = new PPTXImage(shapeInfo, pdfCell);
            this.PPTXImages.Add(img);
        }

        internal void AddPPTXRow(PPTXRow row)
        {
            // With IgnoreHiddenRows, zero-height rows are dropped here, so they take no space in
            // the table and add no height when images are placed.
            if (_expPptx.pptxOptions.IgnoreHiddenRows && row.RowHeight == 0)
            {
                return;
            }
            this.PPTXRows.Add(row);
        }
    }
    #endregion
}
