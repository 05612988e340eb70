/*
 * Fills a 12-byte body for record 0x0852 with one of two small byte patterns chosen by index.
 * Bytes 0-1 repeat the identifier in little-endian order. Any index other than 1 or 2 leaves that
 * header followed by zeros.
 */
namespace Aspose.Cells.Record
{
    /// <summary>
    /// Defines the structure of the invisible part of the axis language-specific settings group
    /// </summary>
    internal class DconNameRecord : BIFFRecord
    {
        internal DconNameRecord()
        {
            Identifier = 0x0852;
        }
        internal void SetDataLabel(int index)
        {
            Length = 12;
            data = new byte[Length];
            // Each call allocates a new buffer, so a second call on the same instance replaces the
            // first call's bytes instead of merging with them.
            data[0] = 0x52;
            data[1] = 0x08;
            switch (index)
            {
                case 1:
                    data[4] = 0x0d;
                    break;
                case 2:
                    data[4] = 2;
                    data[6] = 5;
                    data[8] = 255;
                    data[9] = 255;
                    break;
            }
        }
        internal void SetDisplayUnit(int index)
        {
            Length = 12;
            data = new byte[Length];
            data[0] = 0x52;
            data[1] = 0x08;
            switch (index)
            {
                case 1:
                    data[4] = 0xD;
                    break;
                case 2:
                    data[4] = 4;
                    data[8] = 1;
                    break;
            }
        }
    }
}
