/*
 * Serializes one OLAP slicer cache item as a flag byte followed by name, title and each parent
 * name as length-prefixed wide strings. The strings are written in the same order the length pass
 * counted them.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class BrtSlicerCacheOlapItemRecord : XlsbRecord
    {
        internal BrtSlicerCacheOlapItemRecord(SlicerCacheOlapItem item)
        {
            this.identifier = 1096;
            // The 9 is the flag byte plus the four-byte length prefixes of name and title.
            int dataLength = 9;
            dataLength += item.Title.Length * 2;
            dataLength += item.Name.Length * 2;
            foreach (string str in item.Parents)
            {
                dataLength += str.Length * 2 + 4;
            }
            this.data = new byte[dataLength];
            int pos = 0;
            // Bit 0 holds the no-data flag and the parent count sits above it. For example, two
            // parents with no data give (2 << 1) | 1 = 5.
            this.data[pos] = (byte) ((item.Parents.Count << 1) | (item.NoData ? 1 : 0));
            pos++;
            pos = XlsbHelper.WriteXLWideString(this.data, pos, item.Name);
            pos = XlsbHelper.WriteXLWideString(this.data, pos, item.Title);
            foreach (string str2 in item.Parents)
            {
                pos = XlsbHelper.WriteXLWideString(this.data, pos, str2);
            }
        }
    }
}
