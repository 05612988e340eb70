/*
 * Builds a 4-byte body for record 549 that defaults to flag 0 and height 255. SetDefHeight
 * replaces byte 0 with the flag and bytes 2-3 with the height.
 */
namespace Aspose.Cells.Record
{
    internal class DefRowHeightRecord : BIFFRecord
    {
        internal DefRowHeightRecord()
        {
            Identifier = 549;
            Length = 4;
            data = new byte[] { 0, 0, 255, 0 };
        }

        internal void SetDefHeight(byte flag, ushort height)
        {
            data[0] = flag;
            System.Array.Copy(System.BitConverter.GetBytes(height), 0, data, 2, 2);
        }
    }
}
