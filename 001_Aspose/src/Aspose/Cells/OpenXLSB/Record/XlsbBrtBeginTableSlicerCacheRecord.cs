/*
 * Serializes a table-based slicer cache into a fixed 13-byte record: four zero bytes, the table
 * column index at 4, the table id at 8 and a flag byte at 12.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginTableSlicerCacheRecord : XlsbRecord
    {
        internal XlsbBrtBeginTableSlicerCacheRecord(SlicerCache cache)
        {
            this.identifier = 2077;
            this.data = new byte[13];

            Array.Copy(BitConverter.GetBytes(cache.tableColumnIndex), 0, this.data, 4, 4);
            Array.Copy(BitConverter.GetBytes(cache.tableId), 0, this.data, 8, 4);
            // Ascending sets bit 0 and descending sets bit 1; any other sort type leaves both bits
            // clear.
            if (cache.sortType == SlicerCacheItemSortType.Ascending)
            {
                this.data[12] |= 1;
            }
            else if (cache.sortType == SlicerCacheItemSortType.Descending)
            {
                this.data[12] |= 2;
            }

            // Showing items with no data sets 8 and showing data at the top sets 4; other
            // cross-filter types set neither. Unlike the native cache record, this record has no
            // show-all-items bit.
            if (cache.CrossFilterType == SlicerCacheCrossFilterType.ShowItemsWithNoData)
            {
                this.data[12] |= 8;
            }
            else if (cache.CrossFilterType == SlicerCacheCrossFilterType.ShowItemsWithDataAtTop)
            {
                this.data[12] |= 4;
            }
            if (cache.customListSort)
            {
                this.data[12] |= 0x10;
            }
        }
    }
}
