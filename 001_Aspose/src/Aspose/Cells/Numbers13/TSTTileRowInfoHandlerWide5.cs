/*
 * Reads one tile row of a Numbers table whose cell offsets are 2-byte values, one per column.
 * 0xFFFF marks an empty column, and any other value times 4 is the cell record's byte offset in
 * the storage buffer. ProCell decodes one record: the type byte at offset 1 and a 32-bit flag word
 * at offset 8. The optional fields then follow in fixed flag order, each step returning the next
 * offset. SetValue decodes the value field by cell type.
 */
using Aspose.Cells.CellsSs;using System;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.Numbers13;

class TSTTileRowInfoHandlerWide5 : TSTTileRowInfoHandler
{
	internal TSTTileRowInfoHandlerWide5(TSTTableModelArchive tableModelArchive)
		: base(tableModelArchive)
	{
	}

	internal override void Read(int tileRowIndex, int cellCount, byte[] cellStorageBuffer, byte[] cellOffsets)
	{
		if (cellStorageBuffer == null || cellCount <= 0)
		{
			return;
		}
		int column = -1;
		int i;
		int cellStart = 0;
		// The column is the pair index; stored offsets count 4-byte units, so a stored 3 means
		// byte 12.
		for (i = 0; i < cellOffsets.Length; i += 2)
		{
			column++;
			if (cellOffsets[i] != byte.MaxValue || cellOffsets[i + 1] != byte.MaxValue)
			{
				cellStart = BitConverter.ToUInt16(cellOffsets, i);
				cellStart <<= 2;
				break;
			}
		}
		// Only an empty offsets array leaves column at -1; if every slot is 0xFFFF, i equals the
		// array length and the loop below does not run.
		if (column == -1)
		{
			return;
		}
		Row row = base.cells.Rows[tileRowIndex];
		int nextColumn = column;
		// A cell ends where the next present offset starts, or at the buffer end for the last
		// cell, and ProCell receives the inclusive end cellEnd - 1.
		for (int j = 0; j < cellCount && i < cellOffsets.Length; j++)
		{
			int cellEnd = cellStorageBuffer.Length;
			if (j + 1 < cellCount)
			{
				for (i += 2; i < cellOffsets.Length; i += 2)
				{
					nextColumn++;
					if (cellOffsets[i] != byte.MaxValue || cellOffsets[i + 1] != byte.MaxValue)
					{
						cellEnd = BitConverter.ToUInt16(cellOffsets, i);
						cellEnd <<= 2;
						break;
					}
				}
			}
			// Clears the inherited style field so one cell's style is never applied to the next.
			style = null;
			Cell cell = ProCell(cellStorageBuffer, cellStart, cellEnd - 1, row, column);
			if (cell != null && style != null)
			{
				cell.SetReadStyle(style);
			}
			column = nextColumn;
			cellStart = cellEnd;
		}
	}

	internal override Cell ProCell(byte[] cellStorageBuffer, int start, int end, Row rowInfo, int col)
	{
		NumberFormatId = -1;
		int i = start;
		Cell appendCell = rowInfo.GetAppendCell(col);
		byte cellType = cellStorageBuffer[i + 1];
		i += 8;
		int flags = BitConverter.ToInt32(cellStorageBuffer, i);
		i += 4;
		int fieldCount = InternalHelper.PopCount(flags & 0xFFFF);
		int dataEnd = i + 4 * fieldCount;
		// The low five flag bits mean a value field is present; the value is decoded with the type
		// byte read above.
		if ((flags & 0x1F) != 0)
		{
			i = SetValue(cellStorageBuffer, i, appendCell, cellType, formulaFlag: false);
		}
		if ((flags & 0x20) != 0)
		{
			i = SetCellStyle(cellStorageBuffer, i, appendCell, 0);
		}
		if ((flags & 0x40) != 0)
		{
			i = SetCellStyle(cellStorageBuffer, i, appendCell, 1);
		}
		// Either of these bits means 8 bytes that this reader skips.
		if ((flags & 0x180) != 0)
		{
			i += 8;
		}
		if ((flags & 0x200) != 0)
		{
			i = SetFormula(cellStorageBuffer, i, appendCell);
		}
		// Both 0x1000 and 0x2000 set, or 0x8000, each add 4 skipped bytes before the number format
		// field.
		if ((flags & 0xB000) != 0)
		{
			if ((flags & 0x3000) == 12288)
			{
				i += 4;
			}
			if ((flags & 0x8000) != 0)
			{
				i += 4;
			}
			i = SetNumberFormat(cellStorageBuffer, i, appendCell);
		}
		if ((flags & 0x80000) != 0)
		{
			i = SetComment(cellStorageBuffer, i, appendCell);
		}
		return appendCell;
	}

	internal override int SetValue(byte[] cellStorageBuffer, int offset, Cell cell, byte type, bool formulaFlag)
	{
		switch (type)
		{
		case 2:
		{
			// Type 2 holds a 16-byte decimal, stored as a double.
			double value = PalConvertUtil.ByteArrayToDecimal(cellStorageBuffer, offset);
			cell.SetInternalValue(RawCellValueType.Double, value);
			offset += 16;
			break;
		}
		case 3:
		{
			// A string-table index; an index missing from strMap leaves the cell untouched, and
			// formula cells get only the plain text value.
			int stringIndex = BitConverter.ToInt32(cellStorageBuffer, offset);
			if (tableModelArchive.strMap.ContainsKey(stringIndex))
			{
				RefString refStr = (RefString)tableModelArchive.strMap[stringIndex];
				if (cell.IsFormula)
				{
					cell.SetInternalValue(RawCellValueType.String, refStr.Value);
				}
				else
				{
					cell.UpdateValue(RawCellValueType.String, refStr, isFormula: false);
				}
			}
			offset += 4;
			break;
		}
		case 5:
		{
			double dateValue = BitConverter.ToDouble(cellStorageBuffer, offset);
			DateTime dt = ImpNumberHelper.ToDateTime(dateValue);
			// Converted to a serial number under the workbook's 1900/1904 date system; a negative
			// serial falls before the epoch and is stored as text.
			double doubleFromDateTime = CellsHelper.GetDoubleFromDateTime(dt, cell.Worksheet.Workbook.Settings.Date1904);
			if (doubleFromDateTime < 0.0)
			{
				cell.SetInternalValue(RawCellValueType.String, GetDateTimeString(dt));
			}
			else
			{
				cell.SetInternalValue(RawCellValueType.Double, doubleFromDateTime);
			}
			offset += 8;
			break;
		}
		case 6:
		{
			double boolValue = BitConverter.ToDouble(cellStorageBuffer, offset);
			// Any nonzero double is true.
			cell.SetInternalValue(RawCellValueType.Bool, boolValue != 0.0);
			offset += 8;
			break;
		}
		case 9:
			SetRichText(cellStorageBuffer, offset, cell);
			offset += 4;
			break;
		// Any other type is treated as a 4-byte field and skipped.
		default:
			offset += 4;
			break;
		}
		return offset;
	}
}
