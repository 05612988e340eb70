/*
 * Serializes a model time grouping into record 2139. It writes four leading zero bytes, then the
 * table name, column name and column id as consecutive wide strings.
 */
using Aspose.Cells.DataModels;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginModelTimeGroupingRecord : XlsbRecord
    {
        internal BrtBeginModelTimeGroupingRecord(ModelTimeGrouping g)
        {
            identifier = 2139;
            // Sixteen covers the four leading bytes plus a four-byte header for each of the three
            // strings.
            int len = 16 + g.columnId.Length * 2 + g.columnName.Length * 2 + g.tableName.Length * 2;
            int startIndex = 4;

            data = new byte[len];

            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, g.tableName);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, g.columnName);
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, g.columnId);
        }
    }
}
