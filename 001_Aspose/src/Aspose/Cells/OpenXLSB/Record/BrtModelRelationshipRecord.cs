/*
 * Writes a data model relationship with identifier 2128. After 4 zero bytes come the from table,
 * from column, to table and to column strings.
 */
using Aspose.Cells.DataModels;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtModelRelationshipRecord : XlsbRecord
	{
		internal BrtModelRelationshipRecord(DataModelRelationship rel)
		{
			identifier = 2128;
			// 20 is 4 leading bytes plus four 4-byte prefixes. All four strings must be non-null
			// because their lengths are read.
			int num = 20 + rel._fromTable.Length * 2 + rel._fromColumn.Length * 2 + rel._toTable.Length * 2 + rel._toColumn.Length * 2;
			int pos = 4;
			data = new byte[num];
			pos = XlsbHelper.WriteXLWideString(data, pos, rel._fromTable);
			pos = XlsbHelper.WriteXLWideString(data, pos, rel._fromColumn);
			pos = XlsbHelper.WriteXLWideString(data, pos, rel._toTable);
			pos = XlsbHelper.WriteXLWideString(data, pos, rel._toColumn);
		}
	}
}
