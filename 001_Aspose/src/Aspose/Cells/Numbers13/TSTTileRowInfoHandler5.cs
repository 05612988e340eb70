/*
 * Decodes version 5 cells. The type byte sits at start+1, a 32-bit flag word at start+8, and the
 * fields begin at start+12. Each set flag bit consumes its field in ascending bit order. Decoding
 * stops early once the offset reaches the length of the whole buffer, which only the last cell of
 * a row can do.
 */
using Aspose.Cells;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Numbers13;
using System;

namespace Aspose.Cells.Numbers13;

internal class TSTTileRowInfoHandler5 : TSTTileRowInfoHandler
{
	internal TSTTileRowInfoHandler5(TSTTableModelArchive tableModelArchive)
		: base(tableModelArchive)
	{
	}

	/// <summary>
	/// Reads a 16-byte little-endian decimal128 value. Bit 7 of byte 15 is the sign. The next 14
	/// bits (the low 7 of byte 15 and the high 7 of byte 14) are the exponent, biased by 6176. Bit
	/// 0 of byte 14 and bytes 13 down to 0 form the coefficient. Example: byte 15 = 0x30, byte 14 =
	/// 0x40, byte 0 = 5, others 0 gives exponent 0 and the value 5.0.
	/// </summary>
	internal double unpack_decimal128(byte[] buffer, int offset)
	{
		int num = (((buffer[offset + 15] & 0x7F) << 7) | (buffer[offset + 14] >> 1)) - 6176;
		long num2 = buffer[offset + 14] & 1;
		for (int num3 = 13; num3 >= 0; num3--)
		{
			num2 = num2 * 256 + buffer[offset + num3];
		}

		int num4;
		if ((buffer[offset + 15] & 0x80) != 0)
		{
			num4 = 1;
		}
		else
		{
			num4 = 0;
		}

		int num5 = num4;
		if (num5 == 1)
		{
			num2 = -num2;
		}

		return (double)num2 * Math.Pow(10.0, num);
	}

	/// <summary>
	/// Adds the lowest bit and shifts right until nothing is left; 11 (binary 1011) gives 3.
	/// </summary>
	internal static int CountSetBits(int value)
	{
		int num = 0;
		while (value != 0)
		{
			num += value & 1;
			value >>= 1;
		}

		return num;
	}

	internal override Cell ProCell(byte[] cellStorageBuffer, int start, int end, Row rowInfo, int col)
	{
		NumberFormatId = -1;
		int num = start;
		Cell cell = rowInfo[col];
		byte type = cellStorageBuffer[num + 1];
		num = start + 12;
		int num2 = BitConverter.ToInt32(cellStorageBuffer, start + 8);
		// Bit 1 holds a 16-byte decimal, stored as a double.
		if ((num2 & 1) != 0)
		{
			double internalValue = unpack_decimal128(cellStorageBuffer, num);
			cell.SetInternalValue(RawCellValueType.Double, internalValue);
			num += 16;
		}

		if ((num2 & 2) != 0)
		{
			num = SetValue(cellStorageBuffer, num, cell, type, formulaFlag: false);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		if ((num2 & 4) != 0)
		{
			num = SetValue(cellStorageBuffer, num, cell, type, formulaFlag: false);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		// Bit 8 together with 0x200 marks a formula cell, so a string value becomes the formula's
		// cached result.
		if ((num2 & 8) != 0)
		{
			if ((num2 & 0x200) != 0)
			{
				formulaFlag = true;
			}

			num = SetValue(cellStorageBuffer, num, cell, type, formulaFlag);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		if ((num2 & 0x10) != 0)
		{
			num = SetValue(cellStorageBuffer, num, cell, type, formulaFlag: false);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		// Bits 0x20 and 0x40 carry style references, passed to SetCellStyle with flag 0 and 1
		// respectively.
		if ((num2 & 0x20) != 0)
		{
			num = SetCellStyle(cellStorageBuffer, num, cell, 0);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		if ((num2 & 0x40) != 0)
		{
			num = SetCellStyle(cellStorageBuffer, num, cell, 1);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		// The fields for 0x80, 0x100, 0x1000 and 0x100000 are skipped, 4 bytes each.
		if ((num2 & 0x80) != 0)
		{
			num += 4;
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		if ((num2 & 0x100) != 0)
		{
			num += 4;
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		// The formula comes after the values, so SetFormula keeps the value already read as the
		// cached result.
		if ((num2 & 0x200) != 0)
		{
			num = SetFormula(cellStorageBuffer, num, cell);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		if ((num2 & 0x1000) != 0)
		{
			num += 4;
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		// The format id under 0x2000 applies only to type 2 cells and the one under 0x4000 only to
		// type 10 cells; for any other type they are skipped.
		if ((num2 & 0x2000) != 0)
		{
			if (type == 2)
			{
				num = SetNumberFormat(cellStorageBuffer, num, cell);
			}
			else
			{
				num += 4;
			}

			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		if ((num2 & 0x4000) != 0)
		{
			if (type == 10)
			{
				num = SetNumberFormat(cellStorageBuffer, num, cell);
			}
			else
			{
				num += 4;
			}

			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		// Values precede formats, so a duration read by SetValue is already in duration_value when
		// SetNumberFormat renders it.
		if ((num2 & 0x8000) != 0)
		{
			num = SetNumberFormat(cellStorageBuffer, num, cell);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		if ((num2 & 0x00010000) != 0)
		{
			num = SetNumberFormat(cellStorageBuffer, num, cell);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		if ((num2 & 0x00020000) != 0)
		{
			num = SetNumberFormat(cellStorageBuffer, num, cell);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		if ((num2 & 0x00040000) != 0)
		{
			num = SetNumberFormat(cellStorageBuffer, num, cell);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		// Bit 0x80000 holds the comment-storage id.
		if ((num2 & 0x00080000) != 0)
		{
			num = SetComment(cellStorageBuffer, num, cell);
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		if ((num2 & 0x00100000) != 0)
		{
			num += 4;
			if (num == cellStorageBuffer.Length)
			{
				return cell;
			}
		}

		return cell;
	}
}
