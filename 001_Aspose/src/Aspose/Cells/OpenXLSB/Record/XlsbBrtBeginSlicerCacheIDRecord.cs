/*
 * Serializes a slicer cache relationship id. Byte 0 is set to 8 and bytes 1 to 3 stay zero, then
 * come a two-byte character count at offset 4 and the id's UTF-16 text from offset 6.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSlicerCacheIDRecord : XlsbRecord
    {
        internal XlsbBrtBeginSlicerCacheIDRecord(string rid)
        {
            this.identifier = 1072;
            // For "rId3" this gives 4 + 8 + 2 = 14 bytes.
            int dataLength = 4 + rid.Length * 2 + 2;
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
