/*
 * Serializes the header for a group of pivot rules: four zero bytes, then the four-byte count
 * passed in.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSxrules14Record : XlsbRecord
    {
        internal XlsbBrtBeginSxrules14Record(int count)
        {
            identifier = 1159;
            data = new byte[8];
            Array.Copy(BitConverter.GetBytes(count), 0, data, 4, 4);
        }
    }
}
