/*
 * Builds the binary record for one slicer cache level. It packs a four-byte item count, a flag
 * byte, the level's unique name and an optional caption, in that order, into a buffer sized up
 * front.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class BrtBeginSlicerCacheLevelDataRecord : XlsbRecord
    {
        internal BrtBeginSlicerCacheLevelDataRecord(SlicerCacheLevelData levelData)
        {
            this.identifier = 1090;
            // The 9 covers the count (4), the flag byte (1) and the name's length prefix (4). The
            // extra 4 is the caption's length prefix, which is reserved even when the caption is
            // null.
            int dataLength = 9 + levelData.UniqueName.Length * 2 + 4;
            if (levelData.Caption != null)
            {
                dataLength += levelData.Caption.Length * 2;
            }
            this.data = new byte[dataLength];
            int pos = 0;
            Array.Copy(BitConverter.GetBytes(levelData.ItemCount), 0, this.data, pos, 4);
            pos += 4;
            // The sort order is OR-ed in unshifted, and the cross-filter type is placed from bit 2
            // upward.
            this.data[pos] = (byte) (((int) levelData.SortOrderType) | (((int) levelData.CrossFilterType) << 2));
            pos += 1;
            pos = XlsbHelper.WriteXLWideString(this.data, pos, levelData.UniqueName);
            pos = XlsbHelper.WriteXLNullableWideString(this.data, pos, levelData.Caption);
        }
    }
}
