/*
 * Keeps one table row for the DOCX export: its source row index, height, and the DocxCell objects
 * built from rendered PDF cells. RefreshCellWidth derives each cell's width from where the next
 * cell starts, so cells must be listed left to right.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.PdfFD;

namespace Aspose.Cells.Words.Docx
{
    internal class DocxRow : IDisposable
    {
        internal List<DocxCell> DocxCells;
        internal int rowIdx;
        internal float RowHeight;

        internal DocxRow(int _rowIdx, float _rowHeight)
        {
            this.DocxCells = new List<DocxCell>();
            this.rowIdx = _rowIdx;
            this.RowHeight = _rowHeight;
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.DocxCells = null;
        }

        #endregion

        internal void AddDocxCell(PdfCell _cell, DocxPage page)
        {
            DocxCell docxCell = new DocxCell(_cell, page);
            
            this.DocxCells.Add(docxCell);
        }
        /// <summary>
        /// Example: XOffsets 0, 50 and 120 give widths 50 and 70, and the last cell takes its
        /// pdfCellWidth. An empty row is left alone. A cell listed after one further right would
        /// get a negative width.
        /// </summary>
        internal void RefreshCellWidth()
        {
            int cellsCount  = this.DocxCells.Count;
            if (cellsCount <= 0)
            {
                return;
            }
            for (int i = 0; i < cellsCount-1; i++)
            {
                DocxCell _cell = this.DocxCells[i];
                _cell.CellWidth = this.DocxCells[i + 1].XOffset - _cell.XOffset;
            }
            this.DocxCells[cellsCount - 1].CellWidth = this.DocxCells[cellsCount - 1].pdfCellWidth;
        }
    }
}
