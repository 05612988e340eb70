/*
 * Serializes newer extended connection data into record 2109. It writes four leading zero bytes,
 * an options byte at offset 4, then the id as a nullable wide string from offset 5.
 */
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Core;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginExtConn15Record : XlsbRecord
    {
        internal BrtBeginExtConn15Record(Aspose.Cells.ExternalConnections.ExtConn15 conn15)
        { 
            identifier = 2109;
            // Nine fixed bytes cover the four leading bytes, the options byte and four header
            // bytes for the id.
            int len = 9 + (conn15.Id == null ? 0 : conn15.Id.Length * 2);
            data = new byte[len];
            int startIndex = 4;
            data[startIndex] = conn15.Option;
            startIndex++;
            startIndex = XlsbHelper.WriteXLNullableWideString(data, startIndex, conn15.Id);
        }
    }
}
