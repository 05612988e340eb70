/*
 * A fixed 20-byte record tagged 2172. SetCellValue writes 124 and 8 (the low and high bytes of
 * 2172) at offsets 0 and 1, the index truncated to 16 bits at offset 14, and the crc32 value at
 * offset 16.
 */
namespace Aspose.Cells
{
    internal sealed class DataRecord : TaggedBlock
    {
        internal DataRecord()
        {
            SetTag(2172);
            SetSize(20);
            Data = new byte[GetSize()];
        }

        internal void SetCellValue(int rfIndex, uint crc32)
        {
            Data[0] = 124;
            Data[1] = 8;
            System.Array.Copy(System.BitConverter.GetBytes((ushort)rfIndex), 0, Data, 14, 2);
            System.Array.Copy(System.BitConverter.GetBytes(crc32), 0, Data, 16, 4);
        }
    }
}
