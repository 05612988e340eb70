/*
 * Writes extended pivot cache hierarchy data with identifier 1037: an options byte at offset 4,
 * then optionally a 4-byte count and the set levels.
 */
using Aspose.Cells.Pivot;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtPCDH14Record : XlsbRecord
	{
		internal BrtPCDH14Record(PivotCacheHierarchy hierarchy)
		{
			identifier = 1037;
			int num = 9;
			// 9 is 4 leading bytes, the options byte and the 4-byte count. Without set levels the
			// count stays zero and the method returns early; three levels give 9 + 12 = 21 bytes.
			if (hierarchy.setLevels != null)
			{
				num += 4 * hierarchy.setLevels.Length;
			}
			data = new byte[num];
			int num2 = 4;
			data[num2] = (byte)hierarchy.X14Options;
			num2++;
			if (hierarchy.setLevels == null)
			{
				return;
			}
			Array.Copy(BitConverter.GetBytes(hierarchy.setLevels.Length), 0, data, num2, 4);
			num2 += 4;
			for (int i = 0; i < hierarchy.setLevels.Length; i++)
			{
				Array.Copy(BitConverter.GetBytes(hierarchy.setLevels[i]), 0, data, num2, 4);
				num2 += 4;
			}
		}
	}
}
