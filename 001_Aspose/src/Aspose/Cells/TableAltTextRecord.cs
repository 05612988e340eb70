/*
 * Builds record 1111 holding a table's alternative text and description, written from offset 4.
 * Its size is 12 bytes plus two per character of each non-null string, so text Sales with no
 * description gives 22 bytes.
 */
using Aspose.Cells.Tables;

namespace Aspose.Cells
{
	internal sealed class TableAltTextRecord : RecordBase
	{
		internal TableAltTextRecord(ListObject table)
		{
			RecordType = 1111;
			int size = 12;
			size += ((table.AlternativeText == null) ? 0 : (table.AlternativeText.Length * 2));
			size += ((table.AlternativeDescription == null) ? 0 : (table.AlternativeDescription.Length * 2));
			Data = new byte[size];
			int index = 4;
			index = BinaryRecordCodec.WriteNullableString(Data, index, table.AlternativeText);
			index = BinaryRecordCodec.WriteNullableString(Data, index, table.AlternativeDescription);
		}
	}
}
