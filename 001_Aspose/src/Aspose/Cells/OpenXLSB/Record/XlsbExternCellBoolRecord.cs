/*
 * Stores a cached boolean from an external cell as the 32-bit column index followed by one byte
 * that is 1 for true and 0 for false.
 */
using Aspose.Cells.Internal;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbExternCellBoolRecord : XlsbRecord
    {
        internal XlsbExternCellBoolRecord()
        {
            this.identifier = 0x171;
        }

        internal void SetExternCell(int colIndex, bool bv)
        {
            this.data = new byte[5];
            Array.Copy(BitConverter.GetBytes(colIndex), 0, this.data, 0, 4);
            if (bv)
            {
                this.data[4] = 1;
            }
        }
    }
}
