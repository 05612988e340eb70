/*
 * Starts an external table with a 5-byte payload: the 32-bit table index at offset 0, then a byte
 * at 4 that is 1 when a refresh error is flagged and 0 otherwise.
 */
using Aspose.Cells.Internal;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbExternTableStartRecord : XlsbRecord
    {
        internal XlsbExternTableStartRecord(int index, bool isRefreshError)
        {
            identifier = 0x16b;
            data = new byte[5];
            Array.Copy(BitConverter.GetBytes(index), 0, data, 0, 4);
            if (isRefreshError)
            {
                data[4] = 1;
            }
            else
            {
                data[4] = 0;
            }
        }
    }
}
