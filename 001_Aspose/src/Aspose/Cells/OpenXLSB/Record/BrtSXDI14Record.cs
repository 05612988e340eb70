/*
 * Writes extended data item settings with identifier 1044: a display format byte at offset 4, the
 * source field at offset 8 and an optional unique name.
 */
using Aspose.Cells.Pivot;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtSXDI14Record : XlsbRecord
	{
		internal BrtSXDI14Record(SxDI sxDI)
		{
			identifier = 1044;
			int num = 13;
			if (sxDI.uniqueName != null)
			{
				num += 4 + sxDI.uniqueName.Length * 2;
			}
			data = new byte[num];
			int num2 = 4;
			data[num2] = (byte)sxDI._dataDisplayFormat;
			num2 += 4;
			Array.Copy(BitConverter.GetBytes(sxDI.sourceField), 0, data, num2, 4);
			num2 += 4;
			// 13 is 12 fixed bytes plus a presence byte at offset 12. A unique name sets that byte
			// to 1 and follows from offset 13.
			if (sxDI.uniqueName != null)
			{
				data[num2] = 1;
				num2++;
				XlsbHelper.WriteXLWideString(data, num2, sxDI.uniqueName);
			}
		}
	}
}
