/*
 * Serializes the header for a group of pivot conditional formats: four zero bytes followed by the
 * four-byte count passed in.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSXConFmts14Record : XlsbRecord
    {
        internal XlsbBrtBeginSXConFmts14Record(int count)
        {
            identifier = 1149;
            data = new byte[8];
            Array.Copy(BitConverter.GetBytes(count), 0, data, 4, 4);
        }
    }
}
