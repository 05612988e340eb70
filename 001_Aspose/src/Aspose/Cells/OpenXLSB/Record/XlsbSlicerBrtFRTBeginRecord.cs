/*
 * Writes a four-byte header with version byte 3 and product byte 15, under the same record type as
 * the general header.
 */
namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbSlicerBrtFRTBeginRecord : XlsbRecord
    {
        internal XlsbSlicerBrtFRTBeginRecord()
        {
            this.identifier = 35;
            this.data = new byte[4];
            this.data[0] = 3;
            this.data[1] = 0xf;
        }
    }
}
