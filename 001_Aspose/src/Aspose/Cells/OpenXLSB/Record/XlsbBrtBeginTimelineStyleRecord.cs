/*
 * Serializes the header of a custom timeline style as four zero bytes followed by the style name
 * as a length-prefixed wide string. A null name is left out, along with its size.
 */
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Timelines;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginTimelineStyleRecord : XlsbRecord
    {
        internal XlsbBrtBeginTimelineStyleRecord(TimelineStyle timelineStyle)
        {
            this.identifier = 2093;
            int dataLength = 4;
            string strVal = timelineStyle.TimelineStyleName;
            if (strVal != null)
            {
                dataLength += strVal.Length * 2 + 4;
            }
            this.data = new byte[dataLength];
            int pos = 4;
            if (strVal != null)
            {
                pos = XlsbHelper.WriteXLWideString(this.data, pos, strVal);
            }
        }
    }
}
