/*
 * Serializes an OLAP dimension into record 275. The record holds a one-byte measure flag, then the
 * name, unique name and caption as consecutive wide strings.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginDimRecord : XlsbRecord
    {
        internal BrtBeginDimRecord(Aspose.Cells.Pivot.PivotOlapDimension dimesion)
        {
            identifier = 275;
            // The leading 1 is the measure flag byte. Each string then takes 4 bytes plus 2 per
            // character, so a 3-character name uses 10 bytes.
            int len = 1;
            len += (4 + dimesion._Name.Length * 2);
            len += (4 + dimesion._UniqueName.Length * 2);
            len += (4 + dimesion._Caption.Length * 2);
            data = new byte[len];
            if (dimesion._IsMeasure)
                data[0] = 1;
            int startIndex = 1;
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, dimesion._Name);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, dimesion._UniqueName);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, dimesion._Caption);
        }

    }
}
