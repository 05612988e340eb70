/*
 * Uses the same layout as TSTTileRowInfoHandler3, except that the type byte sits at start+1, cells
 * come from the row indexer, and only the low 16 flag bits count toward the value offset.
 */
using Aspose.Cells;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Numbers13;
using System;
namespace Aspose.Cells.Numbers13;

internal class TSTTileRowInfoHandler4 : TSTTileRowInfoHandler
{
	internal TSTTileRowInfoHandler4(TSTTableModelArchive tableModelArchive)
		: base(tableModelArchive)
	{
	}

	internal override Cell ProCell(byte[] cellStorageBuffer, int start, int end, Row rowInfo, int col)
	{
		NumberFormatId = -1;
		int num = start;
		Cell cell = rowInfo[col];
		byte b = cellStorageBuffer[num + 1];
		num += 4;
		int num2 = BitConverter.ToInt32(cellStorageBuffer, num);
		num += 4;
		int num3 = InternalHelper.PopCount(num2 & 0xFFFF);
		int num4 = num + 4 * num3;
		bool flag = (num2 & 0x200) != 0;
		num += 4;
		if ((num2 & 2) != 0)
		{
			num = SetCellStyle(cellStorageBuffer, num, cell, 0);
		}

		if ((num2 & 0x80) != 0)
		{
			num = SetCellStyle(cellStorageBuffer, num, cell, 1);
		}

		if ((num2 & 0xC00) != 0)
		{
			num += 8;
		}

		if ((num2 & 0x270) != 0)
		{
			num = SetNumberFormat(cellStorageBuffer, num, cell);
		}

		if ((num2 & 0x108) != 0)
		{
			num = SetFormula(cellStorageBuffer, num, cell);
		}

		if (flag)
		{
			num4 -= 4;
			num = SetValue(cellStorageBuffer, num, cell, b, formulaFlag: false);
		}

		if ((num2 & 0x1000) != 0)
		{
			num = SetComment(cellStorageBuffer, num, cell);
		}

		if ((num2 & 0x2000) != 0)
		{
			num = SetImportWarning(cellStorageBuffer, num, cell);
		}

		if ((num2 & 4) != 0 && !flag)
		{
			num = num4;
			num = SetValue(cellStorageBuffer, num, cell, b, formulaFlag: false);
			// SetNumberFormat renders durations only for the version 5 handler. So here a type 7
			// value is formatted with the cell's last number format right after it is read, and
			// the text replaces it as the cell value.
			if (b == 7 && duration_value != -1.0)
			{
				TSKFormatStructArchive numberFormat = tableModelArchive.GetNumberFormat(NumberFormatId);
				string text = DurationProcess(numberFormat);
				if (text != null)
				{
					cell.SetInternalValue(RawCellValueType.String, text);
					duration_value = 0.0;
				}

				// Creating the pending style makes Read call SetReadStyle for this cell.
				if (!string.IsNullOrEmpty(text) && style == null)
				{
					style = cell.GetStyle(false);
				}
			}
		}

		// A single 4-byte field left just before end is read as one more format id.
		if (NumberFormatId != -1 && num + 3 == end)
		{
			num = SetNumberFormat(cellStorageBuffer, num, cell);
		}

		return cell;
	}
}
