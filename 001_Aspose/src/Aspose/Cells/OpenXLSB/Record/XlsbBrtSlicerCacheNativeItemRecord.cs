/*
 * Serializes the items of a native slicer cache as a four-byte count followed by five bytes per
 * item: its index in the cache field and a flag byte.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtSlicerCacheNativeItemRecord : XlsbRecord
    {
        internal XlsbBrtSlicerCacheNativeItemRecord(SlicerCacheItemCollection items)
        {
            this.identifier = 1102;
            int cnt = items.Count;
            // For example, three items need 4 + 15 = 19 bytes.
            int dataLength = 4 + (5 * cnt); //4 for item count, 5 for each item
            this.data = new byte[dataLength];
            Array.Copy(BitConverter.GetBytes(cnt), 0, this.data, 0, 4);

            int pos = 4;
            for (int i = 0; i < cnt; i++)
            {
                SlicerCacheItem item = items[i];
                Array.Copy(BitConverter.GetBytes(item._IndexInCacheField), 0, this.data, pos, 4);
                pos += 4;
                // Bit 0 marks a selected item and bit 1 follows _nd. The flag byte starts at zero
                // for each item, so unset options stay clear.
                if (item.Selected)
                {
                    this.data[pos] |= 1;
                }
                if (item._nd)
                {
                    this.data[pos] |= 2;
                }
                pos++;
            }
        }
    }
}
