/*
 * Serializes a timeline cache relationship id with the same layout as the slicer id records. Byte
 * 0 holds 8, a two-byte character count sits at offset 4 and the UTF-16 text starts at offset 6,
 * for 6 + 2 bytes per character.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Timelines;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginTimelineCacheIDRecord : XlsbRecord
    {
        internal XlsbBrtBeginTimelineCacheIDRecord(string rid)
        {
            this.identifier = 2085;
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
