/*
 * Builds record type 355, whose payload is only the id as a length-prefixed string of 4 bytes plus
 * two per character.
 */
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbSupBookSrcRecord : XlsbRecord
    {
        internal XlsbSupBookSrcRecord(string id)
        {
            identifier = 355;
            data = new byte[id.Length * 2 + 4];
            int offset = 0;
            offset = XlsbHelper.WriteXLNullableWideString(data, offset, id);
        }
    }
}
