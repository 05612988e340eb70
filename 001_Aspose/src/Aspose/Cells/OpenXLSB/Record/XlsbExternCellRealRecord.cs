/*
 * Stores a cached number for an external cell in 12 bytes: the 32-bit column index at offset 0 and
 * the double at offset 4.
 */
using Aspose.Cells.Internal;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbExternCellRealRecord : XlsbRecord
    {
        internal XlsbExternCellRealRecord()
        {
            this.identifier = 0x170;
        }

        internal void SetExternCell(int colIndex, double dv)
        {
            this.data = new byte[12];
            Array.Copy(BitConverter.GetBytes(colIndex), 0, this.data, 0, 4);
            Array.Copy(BitConverter.GetBytes(dv), 0, this.data, 4, 8);
        }
    }
}
