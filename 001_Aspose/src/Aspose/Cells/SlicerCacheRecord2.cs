/*
 * Builds record 1102: a 4-byte item count, then 5 bytes per item. Each item has its 4-byte chwx
 * followed by a flag byte with bit 1 for Selected and bit 2 for chxa. Three items take 19 bytes.
 */
using System;
using Aspose.Cells.Slicers;

namespace Aspose.Cells;

internal sealed class SlicerCacheRecord2 : RecordBase
{
	internal SlicerCacheRecord2(SlicerCacheItemCollection items)
	{
		syh = 1102;
		int count = items.Count;
		int length = 4 + 5 * count;
		syg = new byte[length];
		Array.Copy(BitConverter.GetBytes(count), 0, syg, 0, 4);
		int offset = 4;
		for (int i = 0; i < count; i++)
		{
			SlicerCacheItem slicerCacheItem = items[i];
			Array.Copy(BitConverter.GetBytes(slicerCacheItem.chwx), 0, syg, offset, 4);
			offset += 4;
			if (slicerCacheItem.Selected)
			{
				syg[offset] |= 1;
			}
			if (slicerCacheItem.chxa)
			{
				syg[offset] |= 2;
			}
			offset++;
		}
	}
}
