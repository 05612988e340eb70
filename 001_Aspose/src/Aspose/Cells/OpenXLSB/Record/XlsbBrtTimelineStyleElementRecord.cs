/*
 * Serializes one timeline style element as 12 bytes: four zero bytes, the element type mapped to a
 * number by TimelineUtil at offset 4, and the DxfId at offset 8.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Timelines;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtTimelineStyleElementRecord : XlsbRecord
    {
        internal XlsbBrtTimelineStyleElementRecord(TimelineStyleElement element)
        {
            this.identifier = 2095;
            int dataLength = 12;
            this.data = new byte[dataLength];
            int pos = 4;
            int timelineStyleType = TimelineUtil.GetTimelineStyleTSETypeByType(element.ElementType);
            Array.Copy(BitConverter.GetBytes(timelineStyleType), 0, this.data, pos, 4);
            pos += 4;
            Array.Copy(BitConverter.GetBytes(element.DxfId), 0, this.data, pos, 4);
        }
    }
}
