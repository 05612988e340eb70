/*
 * Writes a four-byte header whose first two bytes are version and product. The parameterless form
 * uses 2 and 14, and bytes 2 and 3 stay zero.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtFRTBeginRecord : XlsbRecord
    {
        internal XlsbBrtFRTBeginRecord() : this(2, 14) { }

        internal XlsbBrtFRTBeginRecord(byte version, byte product)
        {
            identifier = 35;
            data = new byte[4];
            data[0] = version;
            data[1] = product;
        }
    }
}
