/*
 * Builds the record that lists slicer cache levels whose items without data are hidden. It starts
 * with four zero bytes, then holds either a level count with one entry per level, or a single flag
 * byte when the collection is empty.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class BrtSlicerCacheHideItemsWithNoDataRecord : XlsbRecord
    {
        internal BrtSlicerCacheHideItemsWithNoDataRecord(SlicerCache slicerCache)
        {
            this.identifier = 2105;
            // The base of 8 covers the leading four zero bytes and the count. Each level adds its
            // item count (4), plus its name's four-byte length prefix and two bytes per UTF-16
            // character.
            int dataLength = 8;
            foreach (HiddenSlicerCacheLevelData data in slicerCache._hiddenItems)
            {
                dataLength += 4;
                dataLength += 4 + data.UniqueName.Length * 2;
            }
            this.data = new byte[dataLength];
            int offset = 4;
            if (slicerCache._hiddenItems.Count > 0)
            {
                Array.Copy(BitConverter.GetBytes(slicerCache._hiddenItems.Count), 0, this.data, offset, 4);
                offset += 4;
                foreach (HiddenSlicerCacheLevelData levelData in slicerCache._hiddenItems)
                {
                    Array.Copy(BitConverter.GetBytes(levelData.ItemCount), 0, this.data, offset, 4);
                    offset += 4;
                    offset = XlsbHelper.WriteXLWideString(this.data, offset, levelData.UniqueName);
                }
            }
            else
            {
                // With no levels, byte 4 holds 1 instead of a count, and nothing follows it.
                this.data[offset] = 1;
            }
        }
    }
}
