/*
 * Sets the drawing payload to the relationship id as a nullable wide string, sized at four bytes
 * plus two per character.
 */
using Aspose.Cells.Internal;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbDrawingRecord : XlsbRecord
    {
        internal XlsbDrawingRecord(string rId)
        {
            identifier = 0x0226;
            data = new byte[4 + rId.Length * 2];
            int index = 0;
            index = XlsbHelper.WriteXLNullableWideString(data, index, rId);
        }
    }
}
