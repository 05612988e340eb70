/*
 * Writes a query table field with identifier 457: options, id and table column id as 4-byte
 * integers, followed by an optional name.
 */
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginQSIFRecord : XlsbRecord
	{
		internal BrtBeginQSIFRecord(QueryTableField field)
		{
			identifier = 457;
			int num = 12;
			// Clears bit 16 and sets it again only when a name exists, so the stored options agree
			// with whether a name follows. This changes the field object itself.
			field.Options &= -17;
			if (field._Name != null)
			{
				field.Options |= 16;
				num += 4 + field._Name.Length * 2;
			}
			data = new byte[num];
			num = 0;
			Array.Copy(BitConverter.GetBytes(field.Options), 0, data, num, 4);
			num += 4;
			Array.Copy(BitConverter.GetBytes(field._Id), 0, data, num, 4);
			num += 4;
			Array.Copy(BitConverter.GetBytes(field._TableColumnId), 0, data, num, 4);
			num += 4;
			if (field._Name != null)
			{
				XlsbHelper.WriteXLWideString(data, num, field._Name);
			}
		}
	}
}
