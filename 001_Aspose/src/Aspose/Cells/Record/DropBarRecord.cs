/*
 * Stores the gap in the 2-byte body of record 0x103D, keeping only its low 16 bits.
 */
using System;

namespace Aspose.Cells.Record
{
    internal class DropBarRecord : BIFFRecord
    {
        public DropBarRecord(int gap)
        {
            Identifier = (ushort)0x103D;
            Length = 2;
            data = new byte[2];
            Array.Copy(BitConverter.GetBytes((ushort)gap), 0, data, 0, 2);
        }
    }
}
