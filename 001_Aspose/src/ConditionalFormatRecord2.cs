/*
 * Fills a tagged record describing where a set of conditional formats applies. It has a 14-byte
 * header holding the id, the number shifted left one bit with the recalc flag in bit 0, the
 * bounding box of all areas and the area count, followed by 8 bytes per area.
 */
using System;
using Aspose.Cells;

internal sealed class ConditionalFormatRecord2 : TaggedBlock
{
	internal ConditionalFormatRecord2()
	{
		SetTag(432);
	}

	internal void WriteRecord(FormatConditionCollection conditions, int id, int number)
	{
		int rangeCount = conditions.RangeCount;
		int size = 14 + rangeCount * 8;
		// The size limit allows at most 1026 areas, since 14 + 1026*8 = 8222.
		if (size <= 8224)
		{
			SetSize((short)size);
		}
		else
		{
			throw new CellsException(ExceptionType.Limitation, StringTable.GetString(-301179043));
		}
		Data = new byte[GetSize()];
		int offset = 0;
		Array.Copy(BitConverter.GetBytes((ushort)id), 0, Data, offset, 2);
		// For example, number 3 with NeedsRecalc set gives 7.
		Array.Copy(BitConverter.GetBytes((ushort)(number << 1 | (conditions.NeedsRecalc ? 1 : 0))), 0, Data, offset + 2, 2);
		offset = 12;
		Array.Copy(BitConverter.GetBytes((ushort)rangeCount), 0, Data, offset, 2);
		offset += 2;
		// The starting values are the maxima so that any area lowers them. With no areas, the box
		// keeps 65535, 0, 255 and 0.
		int minRow = 65535;
		int minColumn = 255;
		int maxRow = 0;
		int maxColumn = 0;
		byte[] data = Data;
		for (int i = 0; i < rangeCount; i++)
		{
			CellArea cellArea = conditions.Areas[i];
			if (cellArea.StartRow < minRow)
			{
				minRow = cellArea.StartRow;
			}
			if (cellArea.StartColumn < minColumn)
			{
				minColumn = cellArea.StartColumn;
			}
			if (cellArea.EndRow > maxRow)
			{
				maxRow = cellArea.EndRow;
			}
			if (cellArea.EndColumn > maxColumn)
			{
				maxColumn = cellArea.EndColumn;
			}
			offset += WriteArea(data, offset, cellArea);
		}
		Array.Copy(BitConverter.GetBytes((ushort)minRow), 0, Data, 4, 2);
		Array.Copy(BitConverter.GetBytes((ushort)maxRow), 0, Data, 6, 2);
		Array.Copy(BitConverter.GetBytes((ushort)minColumn), 0, Data, 8, 2);
		Array.Copy(BitConverter.GetBytes((ushort)maxColumn), 0, Data, 10, 2);
	}

	internal static int WriteArea(byte[] buffer, int offset, CellArea cellArea)
	{
		// Each field is cast to ushort and written in BitConverter's byte order.
		Array.Copy(BitConverter.GetBytes((ushort)cellArea.StartRow), 0, buffer, offset, 2);
		Array.Copy(BitConverter.GetBytes((ushort)cellArea.EndRow), 0, buffer, offset + 2, 2);
		Array.Copy(BitConverter.GetBytes((ushort)cellArea.StartColumn), 0, buffer, offset + 4, 2);
		Array.Copy(BitConverter.GetBytes((ushort)cellArea.EndColumn), 0, buffer, offset + 6, 2);
		return 8;
	}
}
