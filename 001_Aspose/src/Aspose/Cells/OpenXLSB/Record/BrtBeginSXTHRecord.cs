/*
 * Writes a pivot hierarchy record with identifier 318, holding 2-byte options and an optional
 * caption.
 */
using Aspose.Cells.Pivot;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginSXTHRecord : XlsbRecord
	{
		internal BrtBeginSXTHRecord(PivotHierarchy ph)
		{
			identifier = 318;
			int num = 6;
			if (ph.caption != null)
			{
				num += ph.caption.Length * 2 + 4;
			}
			data = new byte[num];
			Array.Copy(BitConverter.GetBytes(ph.Options), 0, data, 0, 2);
			// Bytes 2 and 3 stay zero. A caption sets the flag at byte 4 and is written from
			// offset 6, which is why its 4 prefix bytes are reserved.
			int num2 = 4;
			if (ph.caption != null)
			{
				data[num2] = 1;
				num2 += 2;
				XlsbHelper.WriteXLWideString(data, num2, ph.caption);
			}
		}
	}
}
