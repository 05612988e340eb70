/*
 * Stores cached text for an external cell as the 32-bit column index followed by a wide string
 * from offset 4. The string is sized at four bytes plus two per character.
 */
using Aspose.Cells.Internal;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbExternCellStringRecord : XlsbRecord
    {
        internal XlsbExternCellStringRecord()
        {
            this.identifier = 0x173;
        }

        internal void SetExternCell(int colIndex, string sv)
        {
            this.data = new byte[8 + (sv.Length * 2)];
            Array.Copy(BitConverter.GetBytes(colIndex), 0, this.data, 0, 4);
            int startIndex = 4;
            startIndex = XlsbHelper.WriteXLWideString(this.data, startIndex, sv);
        }
    }
}
