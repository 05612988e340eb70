/*
 * Collects one output page's table rows and images for the DOCX export. DocxRow.AddDocxCell and
 * AddDocxImage fill the lists, and cellAreas is set after rendering. AddCellsForRowMerge then
 * rewrites the rows so every row below a vertically merged cell gets its own continuation cell.
 * Dispose drops both lists, so no method may be called on the page afterwards.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Aspose.Cells.Converter;
using Aspose.Cells.Drawing;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Rendering;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Words.Docx
{
	internal class DocxPage : IDisposable
    {
		internal CellAreas cellAreas;
		[CXXRawPointerMember]
		internal Worksheet sheet;
		internal bool IsEndInSheet;

		internal float[] Size;
        internal List<DocxRow> DocxRows;
        internal List<DocxShape> DocxImages;

        internal DocxPage(Worksheet sheet)
        {
            this.sheet = sheet;
            this.DocxRows = new List<DocxRow>();
            this.DocxImages = new List<DocxShape>();
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.DocxRows = null;
            this.DocxImages = null;
        }

        #endregion

        internal void AddDocxImage(ShapeInfo shapeInfo, PdfCell pdfCell)
        {
            DocxShape docxShape = new DocxShape(shapeInfo, pdfCell);
            this.DocxImages.Add(docxShape);
        }
        /// <summary>
        /// 添加合并行情况下  行合并  的数据
        /// </summary>
        internal void AddCellsForRowMerge()
        {            
            // Each copy carries RowSpan minus 1 and is met again when its row becomes the current
            // one. For example, a cell spanning 3 rows gets a copy with span 2 in the next row and
            // another with span 1 in the row after that.
            for (int rowIndex = 0; rowIndex < this.DocxRows.Count - 1; rowIndex++)
            {
                DocxRow row = this.DocxRows[rowIndex];
                DocxRow rowNext = this.DocxRows[rowIndex + 1];
                for (int i = 0; i < row.DocxCells.Count; i++)
                {
                    DocxCell lastCell = row.DocxCells[i];
                    int rowSpan = lastCell.RowSpan;
                    if (rowSpan <= 1)
                    {
                        continue;
                    }
                    DocxCell cellNew = new DocxCell(lastCell);
                    cellNew.CellStyle = lastCell.CellStyle;
                    cellNew.isForRowMerge = true;

                    cellNew.RowIndex = cellNew.RowIndex + 1;
                    cellNew.RowSpan = lastCell.RowSpan - 1;

                    // The copy either takes the place of the first next-row cell that starts
                    // inside the merged columns, or is inserted before the first cell to its
                    // right.
                    int realCellIndex = GetRealCellIndex(lastCell, row.DocxCells, rowNext.DocxCells);
                    rowNext.DocxCells.Insert(realCellIndex,cellNew);
                }
            }
        }

        /// <summary>
        /// Works with the merged cell's columns from ColumnIndex to ColumnIndex + ColumnSpan - 1.
        /// Example: the cell covers columns 2–3 and the next row has cells at 0, 1, 2, 4. Cells 0
        /// and 1 are skipped, and the cell at column 2 is removed, so 2 is returned. If no cell
        /// starts at column 2 or later, the result is the list length, meaning the copy is
        /// appended.
        /// </summary>
        private int GetRealCellIndex(DocxCell cell1, List<DocxCell> _cells1, List<DocxCell> _cells2)
        {
            int _cell1S = cell1.ColumnIndex; 
            int _cell1E = cell1.ColumnIndex + cell1.ColumnSpan - 1;
            for (int i = 0; i < _cells2.Count; i++)
            {
                DocxCell _cell = _cells2[i];
                if (_cell.ColumnIndex > _cell1E)
                {
                    return i;
                }
                if (_cell1S > _cell.ColumnIndex)
                {
                    continue;
                }
                // Removes this cell from the list passed in, so the caller's next row loses it
                // here before the copy is inserted.
                _cells2.RemoveAt(i);
                return i;
            }
            return _cells2.Count;
        }
    }
}
