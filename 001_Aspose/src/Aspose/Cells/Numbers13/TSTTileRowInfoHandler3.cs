/*
 * Decodes one cell layout. The type byte sits at start+2, a 32-bit flag word at start+4, and the
 * fields begin at start+12. They are read in a fixed order: styles, a skipped 8-byte pair, number
 * format, formula, value, comment and import warning.
 */
using Aspose.Cells;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Numbers13;
using System;

namespace Aspose.Cells.Numbers13;

internal class TSTTileRowInfoHandler3 : TSTTileRowInfoHandler
{
	internal TSTTileRowInfoHandler3(TSTTableModelArchive tableModelArchive)
		: base(tableModelArchive)
	{
	}

	internal override Cell ProCell(byte[] cellStorageBuffer, int start, int end, Row rowInfo, int col)
	{
		NumberFormatId = -1;
		int num = start;
		Cell cell = rowInfo.GetAppendCell(col);
		byte b = cellStorageBuffer[num + 2];
		num += 4;
		int num2 = BitConverter.ToInt32(cellStorageBuffer, num);
		num += 4;
		int num3 = InternalHelper.PopCount(num2);
		// Offset assumed for the value when bit 0x200 is absent: four bytes per set flag bit,
		// counted from start+8.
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
		}

		// end is the cell's last byte, so num + 3 == end means exactly one 4-byte field is left;
		// it is read as one more format id.
		if (NumberFormatId != -1 && num + 3 == end)
		{
			num = SetNumberFormat(cellStorageBuffer, num, cell);
		}

		return cell;
	}
}
