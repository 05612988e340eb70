/*
 * Serializes the start of an auto-filter as a 16-byte buffer holding only the filtered range.
 */
using Aspose.Cells.OpenXLSB.Record;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBeginAutoFilterRecord : XlsbRecord
    {
        internal XlsbBeginAutoFilterRecord(CellArea area)
        {
            identifier = 161;
            data = new byte[16];
            XlsbHelper.WriteRef(area, data, 0);
        }

    }
}
