/*
 * Serializes extended connection data into record 1068. It writes four reserved bytes, then the
 * culture and client cube URN strings back to back.
 */
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Core;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginExtConn14Record : XlsbRecord
    {
        internal BrtBeginExtConn14Record(Aspose.Cells.ExternalConnections.ExtConn14 conn14)
        { 
            identifier = 1068;
            // A null string adds only its four header bytes. For example, culture "en" with a null
            // URN gives 8 + 4 + 4 = 16 bytes.
            int len = 8 +
                    (conn14.Culture == null ? 0 : conn14.Culture.Length * 2) +
                    4 +
                    (conn14.ClientCubeUrn == null ? 0 : conn14.ClientCubeUrn.Length * 2);
            data = new byte[len];
            int startIndex = 4;
            startIndex = XlsbHelper.WriteXLWideString (data, startIndex , conn14.Culture);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, conn14.ClientCubeUrn);
        }
    }
}
