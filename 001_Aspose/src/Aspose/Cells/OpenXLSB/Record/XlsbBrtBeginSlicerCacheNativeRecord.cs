using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    /// <summary>
    /// Nine bytes: 4 zero bytes, the 4-byte pivot cache id, then one flag byte.
    /// </summary>
    internal class XlsbBrtBeginSlicerCacheNativeRecord : XlsbRecord
    {
        internal XlsbBrtBeginSlicerCacheNativeRecord(SlicerCache cache)
        {
            this.identifier = 1100;
            this.data = new byte[9];

            Array.Copy(BitConverter.GetBytes(cache.pivotCacheX14Id), 0, this.data, 4, 4);
            // Ascending sets 1 and descending sets 2. Any other sort type leaves both bits clear.
            if (cache.sortType == SlicerCacheItemSortType.Ascending)
            {
                this.data[8] |= 1;
            }
            else if (cache.sortType == SlicerCacheItemSortType.Descending)
            {
                this.data[8] |= 2; 
            }

            // No-data sets 8 and data-at-top sets 4. Other cross-filter types set neither bit.
            if (cache.CrossFilterType == SlicerCacheCrossFilterType.ShowItemsWithNoData)
            {
                this.data[8] |= 8;
            }
            else if (cache.CrossFilterType == SlicerCacheCrossFilterType.ShowItemsWithDataAtTop)
            {
                this.data[8] |= 4;
            }
            if (cache.customListSort)
            {
                this.data[8] |= 0x10;
            }
            if (cache.showAllItems)
            {
                this.data[8] |= 0x20;
            }
        }
    }
}
