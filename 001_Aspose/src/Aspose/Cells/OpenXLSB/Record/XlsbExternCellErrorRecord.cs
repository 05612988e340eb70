/*
 * Stores a cached error for an external cell as a 5-byte payload: the 32-bit column index followed
 * by the given error byte.
 */
using Aspose.Cells.Internal;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbExternCellErrorRecord : XlsbRecord
    {
        internal XlsbExternCellErrorRecord()
        {
            this.identifier = 0x172;
        }

        internal void SetExternCell(int colIndex, byte ev)
        {
            this.data = new byte[5];
            Array.Copy(BitConverter.GetBytes(colIndex), 0, this.data, 0, 4);
            this.data[4] = ev;
        }
    }
}
