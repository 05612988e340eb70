/*
 * Writes a data model table with identifier 2125: id, name and connection name after 4 zero bytes.
 */
using Aspose.Cells.DataModels;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtModelTableRecord : XlsbRecord
	{
		internal BrtModelTableRecord(DataModelTable table)
		{
			identifier = 2125;
			// 16 is 4 leading bytes plus three prefixes. The strings are summed in a different
			// order from the write order (id first), which leaves the total unchanged.
			int num = 16 + table._Name.Length * 2 + table._Id.Length * 2 + table._ConnectionName.Length * 2;
			data = new byte[num];
			int pos = 4;
			pos = XlsbHelper.WriteXLWideString(data, pos, table._Id);
			pos = XlsbHelper.WriteXLWideString(data, pos, table._Name);
			pos = XlsbHelper.WriteXLWideString(data, pos, table._ConnectionName);
		}
	}
}
