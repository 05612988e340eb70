/*
 * Records where an image or drawing shape sits for the DOCX export. With a ShapeInfo, the shape
 * and its top row, left column, size and index come from it. With null, as for in-cell pictures
 * built by DocxCell, the row and column come from the PDF cell and the caller sets width, height
 * and ImageData. Both paths take the pixel offsets from the PDF cell.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.OpenXML;
using Aspose.Cells.PdfFD;

namespace Aspose.Cells.Words.Docx
{
	internal class DocxShape : IDisposable
    {
		internal ShapeInfo _shapeInfo;
		
		internal Shape Shape;
		internal double xOffset;
		internal double yOffset;

        internal int rowPos;
        internal int columnPos;

        internal int width;
        internal int height;

        /// <summary>
        /// Not set by either constructor, so they stay null until other code assigns them.
        /// </summary>
        internal string drawingId;
        internal string relId;
        internal int index;

		internal DataExpDrawingShape _expShape;

		internal byte[] ImageData;

        internal DocxShape(ShapeInfo shapeInfo, PdfCell pdfCell)
        {
            this._shapeInfo = shapeInfo;

            this.xOffset = pdfCell.imageXOffset;
            this.yOffset = pdfCell.imageYOffset;
            if (shapeInfo != null)
            {
                this.Shape = shapeInfo.Shape;
                this.rowPos = shapeInfo.TopRow;
                this.columnPos = shapeInfo.LeftColumn;
                this.width = shapeInfo.Shape.Width;
                this.height = shapeInfo.Shape.Height;
                this.index = shapeInfo.Index;
            }
            else
            {
                this.rowPos = pdfCell.cellInfo.RowIndex;
                this.columnPos = pdfCell.cellInfo.ColumnIndex;
            }
        }

        #region IDisposable 成员

        public void Dispose()
        {
        }

        #endregion
    }
}
