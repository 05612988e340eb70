/*
 * Encodes one merged cell area as the 16-byte record (type 176). It holds the first row, last row,
 * first column and last column, each as a 4-byte integer, so both rows are stored before both
 * columns.
 */
using Aspose.Cells.CellsSs;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbMergedCellRecord : XlsbRecord
    {
        internal XlsbMergedCellRecord(CellArea ca)
        {
            identifier = 176;
            this.data = new byte[16];
            Array.Copy(BitConverter.GetBytes(ca.StartRow), 0, this.data, 0, 4);
            Array.Copy(BitConverter.GetBytes(ca.EndRow), 0, this.data, 4, 4);
            Array.Copy(BitConverter.GetBytes(ca.StartColumn), 0, this.data, 8, 4);
            Array.Copy(BitConverter.GetBytes(ca.EndColumn), 0, this.data, 12, 4);
        }
    }
}
