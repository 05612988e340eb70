/*
 * Writes a calculated time column with identifier 2141: a flag byte at offset 4, one zero byte,
 * then the column name and column id.
 */
using Aspose.Cells.DataModels;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtModelTimeGroupingCalcColRecord : XlsbRecord
	{
		internal BrtModelTimeGroupingCalcColRecord(ModelCalculatedTimeColumn c)
		{
			identifier = 2141;
			int num = 14 + c.columnId.Length * 2 + c.columnName.Length * 2;
			data = new byte[num];
			int pos = 4;
			int num2 = 0;
			if (c.isSelected)
			{
				num2 |= 1;
			}
			// Bit 0 holds isSelected and the content type is shifted up from bit 1. For example,
			// selected with content type 3 gives 1 | 6 = 7, and only one byte is stored.
			num2 |= (int)c.contentType << 1;
			data[pos] = (byte)num2;
			pos += 2;
			pos = XlsbHelper.WriteXLWideString(data, pos, c.columnName);
			pos = XlsbHelper.WriteXLWideString(data, pos, c.columnId);
		}
	}
}
