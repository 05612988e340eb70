/*
 * Serializes an OLAP map into record 492 as two four-byte integers: the measure group value at
 * offset 0 and the dimension value at offset 4.
 */
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginMapRecord : XlsbRecord
    {
        internal BrtBeginMapRecord(Aspose.Cells.Pivot.PivotOlapMap group)
        {
            identifier = 492;
            data = new byte[8];
            Array.Copy(BitConverter.GetBytes(group.measureGroup), 0, data, 0, 4);
            Array.Copy(BitConverter.GetBytes(group.dimension), 0, data, 4, 4);
        }

    }
}
