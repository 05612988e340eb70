/*
 * Orders CellRecord3 objects by row, ascending, using only the low 14 bits, so row 0x4005 sorts as
 * 5.
 */
using System.Collections;
using Aspose.Cells;


using System.Collections.Generic;

namespace Aspose.Cells
{
    internal sealed class RecordComparer : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            int row = ((CellRecord3)x).GetRow() & 0x3FFF;
            int row2 = ((CellRecord3)y).GetRow() & 0x3FFF;
            return row - row2;
        }
    }
}
