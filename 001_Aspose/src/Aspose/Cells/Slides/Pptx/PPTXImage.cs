/*
 * Records a shape's anchor row and column, its pixel size and its in-cell offsets, and converts
 * them to EMU positions on a PPTXPage. Horizontal placement adds the scaled margin and offset to
 * the EMU widths of the collected columns left of the anchor. Vertical placement adds the heights
 * of the kept rows above it. Width and height are scaled pixels converted to EMU.
 */
using System;
using Aspose.Cells.PdfFD;

namespace Aspose.Cells.Slides.Pptx
{
    #region class PPTXImage

    /// <summary>
    /// PPTX中的图片类
    /// </summary>
    internal class PPTXImage : IDisposable
    {
        internal ShapeInfo shapeInfo;

        /// <summary>
        /// 图片所在行号
        /// </summary>
        internal int rowPos;

        /// <summary>
        /// 图片所在列号
        /// </summary>
        internal int columnPos;

        /// <summary>
        /// 横向偏移量
        /// </summary>
        internal double xOffset;

        /// <summary>
        /// 纵向偏移量
        /// </summary>
        internal double yOffset;

        internal int width;
        internal int height;

        internal string nameInPPTX;
        internal string relIdInPPTX;
        internal PPTXImage(ShapeInfo info, PdfCell pdfCell)
        {
            this.shapeInfo = info;
            width = shapeInfo.Shape.Width;
            height = shapeInfo.Shape.Height;
            this.rowPos = shapeInfo.TopRow;
            this.columnPos = shapeInfo.LeftColumn;
            this.xOffset = pdfCell.imageXOffset;
            this.yOffset = pdfCell.imageYOffset;
        }

        /// <summary>
        /// 计算图片节点相对整个PPTX页面的横向坐标
        /// </summary>
        internal int GetLeftEmu(PPTXPage page)
        {
            // Margin and offset are scaled and converted here; the column widths in ColInfoMap are
            // already scaled EMU, so they are added without conversion.
            int leftEmu = UnitHelper.PtToEmu((page.LeftMargin + xOffset) * page.scaling[0]);

            for (int i = page.StartCol; i < columnPos; i++)
            {
                PPTXColInfo col = (PPTXColInfo)page.ColInfoMap[i];
                // Hidden columns are never put in ColInfoMap, so they add no width. When columnPos
                // is at or before StartCol, the loop adds nothing.
                if (col == null)
                {
                    continue;
                }
                leftEmu += col.Width;
            }
            return leftEmu;
        }

        /// <summary>
        /// 计算图片节点相对整个PPTX页面的纵向坐标
        /// </summary>
        internal int GetTopEmu(PPTXPage page)
        {
            double top = (page.TopMargin + yOffset) * page.scaling[1];
            for (int i = 0; i < page.PPTXRows.Count; i++)
            {
                PPTXRow row = page.PPTXRows[i];
                // Only rows above the anchor row count; rows dropped by AddPPTXRow are absent from
                // PPTXRows and add no height.
                if (row.rowIdx >= rowPos)
                {
                    continue;
                }
                top += row.RowHeight;
            }
            return UnitHelper.PtToEmu(top);
        }

        /// <summary>
        /// EMU宽度
        /// </summary>
        internal int GetWidthEmu(PPTXPage page)
        {
            // Shape width in pixels times the horizontal scaling, converted to EMU.
            return UnitHelper.PixelsToEmu(width * page.scaling[0]);
        }

        /// <summary>
        /// EMU高度
        /// </summary>
        internal int GetHeightEmu(PPTXPage page)
        {
            return UnitHelper.PixelsToEmu(height * page.scaling[1]);
        }

        public void Dispose()
        {
            this.shapeInfo = null;
        }

    }
    #endregion
}
