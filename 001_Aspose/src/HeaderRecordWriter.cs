/*
 * Builds the bytes of a type-56 record from a CellStyle. A 14-byte fixed part, three 4-byte
 * integers and a 2-byte flags value, is followed by an optional tail that two style flags choose.
 */
using System;

internal sealed class HeaderRecordWriter : RecordBase
{
	public HeaderRecordWriter(CellStyle style)
	{
		RecordType = 56;
		int size = 14;
		// Worked sizes: flag one with flag two and a 5-character formula gives 14 + 4 + 10 = 28
		// bytes, and flag one without flag two gives 22.
		if (style.IsFlagOne())
		{
			size += 4;
			if (style.IsFlagTwo())
			{
				if (style.Formula != null)
				{
					size += style.Formula.Length * 2;
				}
			}
			else
			{
				size += 4;
			}
		}
		Data = new byte[size];
		int offset = 0;
		Array.Copy(BitConverter.GetBytes(style.RowIndex), 0, Data, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(style.RowSpan), 0, Data, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(style.ColumnSpan), 0, Data, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(style.Flags), 0, Data, offset, 2);
		offset += 2;
		if (style.IsFlagOne())
		{
			if (style.IsFlagTwo())
			{
				BinaryRecordCodec.WriteNullableString(Data, offset, style.Formula);
				return;
			}
			// Only the first byte of this 4-byte slot is set, and ValueIndex then fills the final
			// 4 bytes.
			Data[offset] = 4;
			offset += 4;
			Array.Copy(BitConverter.GetBytes(style.ValueIndex), 0, Data, offset, 4);
		}
	}
}
