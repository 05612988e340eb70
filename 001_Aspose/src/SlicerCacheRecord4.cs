/*
 * Serialises slicer cache settings into a record of type 1100 with a 9-byte body. Bytes 0 to 3
 * stay zero, bytes 4 to 7 hold the cache id in BitConverter byte order, and byte 8 carries flag
 * bits.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Slicers;

internal sealed class SlicerCacheRecord4 : RecordBase
{
	internal SlicerCacheRecord4(SlicerCache A_0)
	{
		base.recordType = 1100;
		base.recordData = new byte[9];
		Array.Copy(BitConverter.GetBytes(A_0.cacheId), 0, base.recordData, 4, 4);
		// Sort order sets bit 1 or 2, no-data mode sets 8 or 4, a custom list sets 0x10 and
		// show-missing sets 0x20. Ascending with Last and show-missing gives 0x25.
		if (A_0.sortOrder == SortOrder.Ascending)
		{
			byte[] array = base.recordData;
			int num = 8;
			array[num] |= 1;
		}
		else if (A_0.sortOrder == SortOrder.Descending)
		{
			byte[] array2 = base.recordData;
			int num2 = 8;
			array2[num2] |= 2;
		}
		if (A_0.noDataShowMode == ItemsWithNoDataShowMode.Natural)
		{
			byte[] array3 = base.recordData;
			int num3 = 8;
			array3[num3] |= 8;
		}
		else if (A_0.noDataShowMode == ItemsWithNoDataShowMode.Last)
		{
			byte[] array4 = base.recordData;
			int num4 = 8;
			array4[num4] |= 4;
		}
		if (A_0.useCustomList)
		{
			byte[] array5 = base.recordData;
			int num5 = 8;
			array5[num5] |= 0x10;
		}
		if (A_0.showMissing)
		{
			byte[] array6 = base.recordData;
			int num6 = 8;
			array6[num6] |= 0x20;
		}
	}
}
