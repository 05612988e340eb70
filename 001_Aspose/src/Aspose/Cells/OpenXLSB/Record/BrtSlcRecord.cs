/*
 * Writes one scenario input cell with identifier 504: row, column, a 2-byte number format id at
 * offset 16, and the value string.
 */
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtSlcRecord : XlsbRecord
	{
		internal BrtSlcRecord(ScenarioInputCell inputCell)
		{
			identifier = 504;
			int num = 22 + ((inputCell.m_Value != null) ? (inputCell.m_Value.Length * 2) : 0);
			data = new byte[num];
			int num2 = 0;
			Array.Copy(BitConverter.GetBytes(inputCell.m_Row), 0, data, num2, 4);
			num2 += 4;
			Array.Copy(BitConverter.GetBytes(inputCell.m_Column), 0, data, num2, 4);
			// The cursor skips 8 bytes after the column and then 4 more, leaving bytes 8 to 15
			// zero. The format id lands at 16 and the value at 18, so 22 = 18 + 4 prefix bytes.
			num2 += 8;
			num2 += 4;
			Array.Copy(BitConverter.GetBytes(inputCell.NumFmtId), 0, data, num2, 2);
			num2 += 2;
			num2 = XlsbHelper.WriteXLWideString(data, num2, inputCell.m_Value);
		}
	}
}
