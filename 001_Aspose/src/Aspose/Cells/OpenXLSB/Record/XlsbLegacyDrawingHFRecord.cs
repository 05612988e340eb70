/*
 * Builds record type 552, whose payload is only the given id as a length-prefixed string of 4
 * bytes plus two per character.
 */
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbLegacyDrawingHFRecord : XlsbRecord
    {
        internal XlsbLegacyDrawingHFRecord(string id)
        {
            identifier = 552;
            data = new byte[4 + id.Length * 2];
            int offset = 0;
            offset = XlsbHelper.WriteXLNullableWideString(data, offset, id);

        }
    }
}
