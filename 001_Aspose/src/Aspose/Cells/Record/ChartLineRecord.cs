/*
 * Builds the 2-byte BIFF record 0x101C, whose first byte is the constructor's type and second byte
 * stays 0.
 */
using Aspose.Cells.Charts;

namespace Aspose.Cells.Record
{
    internal class ChartLineRecord:BIFFRecord
    {
        internal ChartLineRecord(byte type)
        {
            Identifier = 0x101C;
            Length = 2;
            data = new byte[Length];
            data[0] = type;
        }
    }
}
