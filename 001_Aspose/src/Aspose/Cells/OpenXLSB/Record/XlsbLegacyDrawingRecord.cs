/*
 * Builds record type 551, whose payload is only the id as a length-prefixed string of 4 bytes plus
 * two per character.
 */
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbLegacyDrawingRecord : XlsbRecord
    {
        internal XlsbLegacyDrawingRecord(string id)
        {
            identifier = 551;
            data = new byte[4 + id.Length * 2];
            int offset = 0;
            offset = XlsbHelper.WriteXLNullableWideString(data, offset, id);
        }
    }
}
