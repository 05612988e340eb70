/*
 * Serializes the timeline styles header with the fixed default name "TimeSlicerStyleLight1" after
 * four zero bytes. Its 21 characters give 4 + 4 + 42 = 50 bytes.
 */
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginTimelineStylesRecord : XlsbRecord
    {
        internal XlsbBrtBeginTimelineStylesRecord()
        {
            this.identifier = 2098;
            int dataLength = 4;
            string strVal = "TimeSlicerStyleLight1";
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
