/*
 * Builds the 20-byte BIFF record 0x1014, initially all zero; SetOption sets byte 16 to 1 and
 * SetIndex writes a 16-bit index at offset 18.
 */
using System;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Record
{
    internal class ChartFormatRecord:BIFFRecord
    {
        internal ChartFormatRecord()
        {
            Identifier = 0x1014;
            Length = 20;
            data = new byte[Length];
        }

        internal void SetOption()
        {
            data[16] = 1;
        }
        internal void SetIndex(int index)
        {
            Array.Copy(BitConverter.GetBytes((ushort)index), 0, data, 18, 2);
        }
    }
}
