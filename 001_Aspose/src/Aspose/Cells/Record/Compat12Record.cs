/*
 * Builds the 16-byte BIFF record 0x088C, whose payload repeats the identifier in its first 2
 * bytes, holds option at offset 2 and sets byte 12 to 1 when compatibility checking is off.
 */
using System;

namespace Aspose.Cells.Record
{
    internal class Compat12Record : BIFFRecord
    {
        internal Compat12Record(ushort option, bool checkComptiliblity)
        {
            Identifier = 0x088C;
            Length = 16;
            data = new byte[Length];
            data[0] = 0x8c;
            data[1] = 0x08;
            Array.Copy(BitConverter.GetBytes(option), 0, data, 2, 2);
            if(!checkComptiliblity)
                data[12] = 0x01;
        }
    }
}
