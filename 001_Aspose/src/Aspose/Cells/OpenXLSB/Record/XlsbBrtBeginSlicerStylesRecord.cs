/*
 * Serializes the slicer styles header with the fixed default name "SlicerStyleLight1" after four
 * zero bytes. Its 17 characters give 4 + 4 + 34 = 42 bytes, and the null checks always pass for
 * this literal.
 */
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSlicerStylesRecord : XlsbRecord
    {
        internal XlsbBrtBeginSlicerStylesRecord()
        {
            this.identifier = 1142;
            int dataLength = 4;
            string strVal = "SlicerStyleLight1";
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
