/*
 * Reads cell run records into the cells of a Row and decodes the 16-byte decimal numbers they may
 * carry. CreateRunCell reads a 32-bit flag word and then tests its bits from lowest to highest.
 * Each set bit consumes one packed field, decoded by ReadDecimal or by reader methods inherited
 * from CellRecordReader4. The fields carry no tags, so their order in the data must match the
 * order of the bit tests.
 */
namespace Aspose.Cells;

using System;
using Aspose.Cells.Drawing;

internal sealed class CellRecordReader2 : CellRecordReader4
{
	internal CellRecordReader2(SheetTableBuilder builder)
		: base(builder)
	{
	}

	/// <summary>
	/// Decodes Enc to double
	/// </summary>
	internal double ReadDecimal(byte[] data, int offset)
	{
		// The value spans 16 bytes from offset. Its 14-bit exponent is made of the low 7 bits of
		// byte 15 and the top 7 bits of byte 14, with a bias of 6176 subtracted.
		int exponent = ((data[offset + 15] & 0x7F) << 7) | (data[offset + 14] >> 1);
		exponent -= 6176;
		// The coefficient starts with bit 0 of byte 14 and then takes bytes 13 down to 0, so byte
		// 0 is the least significant. Example: byte 15 = 0x30, byte 14 = 0x40, byte 0 = 5 and all
		// other bytes 0 give exponent 6176 - 6176 = 0 and coefficient 5, so the result is 5.0.
		long mantissa = data[offset + 14] & 1;
		for (int index = 13; index >= 0; index--)
		{
			mantissa = mantissa * 256 + data[offset + index];
		}
		// Bit 7 of byte 15 is the sign.
		if (((data[offset + 15] & 0x80) != 0 ? 1 : 0) != 0)
		{
			mantissa = -mantissa;
		}
		return (double)mantissa * global::System.Math.Pow(10.0, exponent);
	}

	/// <summary>
	/// Calculates the number of 1's in an integer
	/// </summary>
	internal static int CountSetBits(int value)
	{
		int count = 0;
		// The shift is done on the unsigned bits, so a negative value also reaches zero.
		while (value != 0)
		{
			// Example: 11 (binary 1011) adds 1, 1, 0, 1 and returns 3; -1 runs 32 times and
			// returns 32.
			count += value & 1;
			value = (int)((uint)value >> 1);
		}
		return count;
	}

	internal override Cell CreateRunCell(byte[] data, int offset, int length, Row row, int column)
	{
		// LastXfIndex is reset on every call, before any style field is read.
		LastXfIndex = -1;
		int position = offset;
		Cell cell = row[column];
		// Byte 1 of the record is the record type, which decides how bits 0x2000 and 0x4000 are
		// handled. The flag word sits at offset 8, and fields start at offset 12.
		byte recordType = data[position + 1];
		position = offset + 12;
		int flags = BitConverter.ToInt32(data, offset + 8);
		// Bit 1 carries a 16-byte decimal, stored as a kind-1 value. Example: flags 0x21 read the
		// decimal at offset+12 and then a style index at offset+28.
		if ((flags & 1) != 0)
		{
			double value = ReadDecimal(data, position);
			cell.cbka((ValueKind5)1, value);
			position += 16;
		}
		if ((flags & 2) != 0)
		{
			position = ReadCellValue(data, position, cell, recordType, false);
			// Each step returns as soon as the position reaches the end of the whole data array,
			// so a record can end after any field.
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 4) != 0)
		{
			position = ReadCellValue(data, position, cell, recordType, false);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 8) != 0)
		{
			// IsShared is only ever set to true here and never cleared, so once it is set it also
			// applies to later calls on this reader.
			if ((flags & 0x200) != 0)
			{
				IsShared = true;
			}
			position = ReadCellValue(data, position, cell, recordType, IsShared);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x10) != 0)
		{
			position = ReadCellValue(data, position, cell, recordType, false);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x20) != 0)
		{
			// Bit 0x20 applies a style index with selector 0, and bit 0x40 applies one with
			// selector 1.
			position = ApplyStyleIndex(data, position, cell, 0);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x40) != 0)
		{
			position = ApplyStyleIndex(data, position, cell, 1);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x80) != 0)
		{
			// Bits 0x80, 0x100, 0x1000 and 0x100000 mark 4-byte fields that are skipped without
			// being read.
			position += 4;
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x100) != 0)
		{
			position += 4;
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x200) != 0)
		{
			position = ReadSharedFormula(data, position, cell);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((2048 & flags) != 0)
		{
			position = ApplyStyle(data, position, cell);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x1000) != 0)
		{
			position += 4;
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x2000) != 0)
		{
			// Bit 0x2000 is only decoded for record type 2, and bit 0x4000 only for type 10. For
			// other types the 4 bytes are skipped, so the following fields stay aligned.
			if (recordType == 2)
			{
				position = ReadCustomFormat(data, position, cell);
			}
			else
			{
				position += 4;
			}
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x4000) != 0)
		{
			if (recordType == 10)
			{
				position = ReadCustomFormat(data, position, cell);
			}
			else
			{
				position += 4;
			}
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x8000) != 0)
		{
			position = ReadCustomFormat(data, position, cell);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x10000) != 0)
		{
			position = ReadCustomFormat(data, position, cell);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x20000) != 0)
		{
			position = ReadCustomFormat(data, position, cell);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x40000) != 0)
		{
			position = ReadCustomFormat(data, position, cell);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x80000) != 0)
		{
			position = ReadCellRangeLink(data, position, cell);
			if (position == data.Length)
			{
				return cell;
			}
		}
		if ((flags & 0x100000) != 0)
		{
			// This is the last field tested, so the method returns here.
			position += 4;
			return cell;
		}
		return cell;
	}
}
