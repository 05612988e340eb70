/*
 * Uses the same layout as the other relationship-id records: 8 at byte 0, a two-byte length at
 * offset 4 and UTF-16 text from offset 6. It adds four extra trailing bytes that stay zero.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSlicerCachesPivotCacheIDRecord : XlsbRecord
    {
        internal XlsbBrtBeginSlicerCachesPivotCacheIDRecord(string rid)
        {
            this.identifier = 1133;
            // For "rId1" the buffer is 4 + 8 + 2 + 4 = 18 bytes, and the last four are left zero.
            int dataLength = 4 + rid.Length * 2 + 2 + 4;
            this.data = new byte[dataLength];
            data[0] = 8;
            int pos = 4;
            Array.Copy(BitConverter.GetBytes(rid.Length), 0, this.data, pos, 2);
            pos += 2;
            byte[] ridBytes = Encoding.Unicode.GetBytes(rid);
            Array.Copy(ridBytes, 0, data, pos, ridBytes.Length);

        }
    }
}
