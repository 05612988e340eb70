/*
 * Builds the fixed 18-byte body of record 0x01B2. The constructor presets offsets 10 to 13 to -1
 * (all bytes 255), and CreateData overwrites them with the DropDownIndex, then writes the supplied
 * count at offset 14.
 */
using System;

namespace Aspose.Cells.Record
{
    internal class DVALRecord : BIFFRecord
    {
        internal DVALRecord()
        {
            Identifier = 0x01B2;
            Length = 18;
            data = new byte[18];
            data[0] = 0x04;
            for (int i = 10; i < 14; i++)
            {
                data[i] = 255;
            }

        }

        internal void CreateData(ValidationCollection validations, int count)
        {
            Array.Copy(BitConverter.GetBytes(validations.DropDownIndex), 0, data, 10, 4);
            Array.Copy(BitConverter.GetBytes((Int32)count), 0, data, 14, 4);
        }

    }
}
