/*
 * Serializes an OLAP measure group into record 490. It writes one leading zero byte, then the name
 * and caption as consecutive wide strings, each sized at four bytes plus two per character.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginMGRecord : XlsbRecord
    { 
        internal BrtBeginMGRecord(PivotOlapMeasureGroup measureGroup)
        {
            identifier = 490;
            int len = 1;
            len += (4 + measureGroup.name.Length * 2);
            len += (4 + measureGroup.caption.Length * 2);
            data = new byte[len];
            int startIndex = 1;
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, measureGroup.name);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, measureGroup.caption);
        }
    }
}
