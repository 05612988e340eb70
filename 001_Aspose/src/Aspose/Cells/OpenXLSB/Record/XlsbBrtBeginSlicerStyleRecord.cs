/*
 * Serializes the header of a custom slicer style as four zero bytes followed by the style name as
 * a length-prefixed wide string. When the name is null, nothing follows the zero bytes.
 */
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSlicerStyleRecord : XlsbRecord
    {
        internal XlsbBrtBeginSlicerStyleRecord(SlicerStyle slicerStyle)
        {
            this.identifier = 1128;
            int dataLength = 4;
            string strVal = slicerStyle.SlicerStyleName;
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
