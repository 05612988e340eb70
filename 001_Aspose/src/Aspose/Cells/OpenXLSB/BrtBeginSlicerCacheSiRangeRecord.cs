/*
 * Builds an XLSB record, identifier 1094, whose 8-byte payload is the range's start item followed
 * by its item count, each a 4-byte integer in machine byte order.
 */
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB
{
    class BrtBeginSlicerCacheSiRangeRecord : XlsbRecord
    {
        internal BrtBeginSlicerCacheSiRangeRecord(SlicerCacheSiRange range)
        {
            identifier = 1094;
            data = new byte[8];
            Array.Copy(BitConverter.GetBytes(range.Itemstart), 0, data, 0, 4);
            Array.Copy(BitConverter.GetBytes(range.Items.Count), 0, data,4, 4);
        }

    }


}
