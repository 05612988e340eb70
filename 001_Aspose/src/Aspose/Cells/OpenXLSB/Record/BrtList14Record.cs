/*
 * Writes a table's alternative text and description with identifier 1111, after 4 zero bytes.
 */
using Aspose.Cells.Tables;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtList14Record : XlsbRecord
	{
		internal BrtList14Record(ListObject table)
		{
			identifier = 1111;
			// 12 is 4 leading bytes plus a 4-byte prefix for each of the two strings, reserved
			// even when a string is null.
			int num = 12;
			num += ((table.AlternativeText == null) ? 0 : (table.AlternativeText.Length * 2));
			num += ((table.AlternativeDescription == null) ? 0 : (table.AlternativeDescription.Length * 2));
			data = new byte[num];
			int pos = 4;
			pos = XlsbHelper.WriteXLNullableWideString(data, pos, table.AlternativeText);
			pos = XlsbHelper.WriteXLNullableWideString(data, pos, table.AlternativeDescription);
		}
	}
}
