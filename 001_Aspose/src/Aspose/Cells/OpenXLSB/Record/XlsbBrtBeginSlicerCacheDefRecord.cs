/*
 * Serializes a slicer cache definition as just its name and source name, each a length-prefixed
 * wide string with no fixed header. A null name or source name is left out of both the size and
 * the output, so with both null the buffer is empty.
 */
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSlicerCacheDefRecord : XlsbRecord
    {
        internal XlsbBrtBeginSlicerCacheDefRecord(SlicerCache cache)
        {
            this.identifier = 1077;
            int dataLength = 0;
            if (cache.Name != null)
            {
                dataLength += cache.Name.Length * 2 + 4;
            }
            if (cache.SourceName != null)
            {
                dataLength += cache.SourceName.Length * 2 + 4;
            }
            this.data = new byte[dataLength];
            int pos = 0;
            if (cache.Name != null)
            {
                pos = XlsbHelper.WriteXLWideString(this.data, pos, cache.Name);
            }
            if (cache.SourceName != null)
            {
                pos = XlsbHelper.WriteXLWideString(this.data, pos, cache.SourceName);
            }
        }
    }
}
