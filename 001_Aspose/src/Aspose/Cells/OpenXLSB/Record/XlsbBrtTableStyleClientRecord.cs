/*
 * Serializes a pivot table's style settings as a two-byte flag field, of which only the first byte
 * is written, followed by the style name as a nullable wide string.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtTableStyleClientRecord : XlsbRecord
    {
        internal XlsbBrtTableStyleClientRecord(PivotTable pivotTable)
        {
            identifier = 513;
            // The four-byte length prefix is reserved whether or not a style name exists, so a
            // null name gives a 6-byte record.
            int nLen = 2;
            if (pivotTable.PivotTableStyleName != null)
            {
                nLen += pivotTable.PivotTableStyleName.Length * 2 + 4;
            }
            else
                nLen += 4;

            data = new byte[nLen];

            // Bit 0 is never set here; the five visible-part options use bits 1 to 5.
            byte nMask = 0;
            if (pivotTable.ShowPivotStyleLastColumn)
                nMask |= 0x02;
            if (pivotTable.ShowPivotStyleRowStripes)
                nMask |= 0x04;
            if (pivotTable.ShowPivotStyleColumnStripes)
                nMask |= 0x08;
            if (pivotTable.ShowPivotStyleRowHeader)
                nMask |= 0x10;
            if (pivotTable.ShowPivotStyleColumnHeader)
                nMask |= 0x20;
            data[0] = nMask;
            int nOffset = 2;
            nOffset = XlsbHelper.WriteXLNullableWideString(data, nOffset, pivotTable.PivotTableStyleName);

        }
    }
}
