/*
 * Builds BIFF record 0x1022; SetDisplayUnit must run first, since it allocates the 10-byte payload
 * and sets byte 8 to 15, before SetIndex writes a 16-bit index at offset 6.
 */
using System;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Record
{
    internal class ChartFormatLinkRecord:BIFFRecord
    {
        internal ChartFormatLinkRecord()
        {
            Identifier = 0x1022;
        }

        internal void SetDisplayUnit()
        {
            Length = 10;
            data = new byte[Length];
            data[8] = 15;
        }
        internal void SetIndex(int index)
        {
            Array.Copy(BitConverter.GetBytes((ushort)index), 0, data, 0x06, 2);
        }
    }
}
