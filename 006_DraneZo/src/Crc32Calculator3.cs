/// <summary>
/// Computes a 32-bit cyclic checksum over the first Length bytes of a ByteBuffer, bit by bit and
/// without a table. The register starts at all ones, and each byte is XORed into its low eight
/// bits. Those bits are shifted eight times, XORing in the constant mask whenever the bit shifted
/// out is 1. The result is inverted at the end, so an empty buffer yields 0.
/// </summary>
internal sealed class Crc32Calculator3 : DynamicMemberBase
{
    public Crc32Calculator3() { Initialize(this); }
    protected static void Initialize(Crc32Calculator3 calculator) { }
    public static int ComputeChecksum(ByteBuffer buffer)
    {
        int value;
        int crc = -1;
        int index;
        byte[] data = buffer.Data;
        index = 0;
        int length = buffer.Length;
        while (index < length)
        {
            int position = index++;
            value = (crc ^ data[position]) & 0xFF;
            for (int bit = 0; bit < 8; bit++)
            {
                value = value >>> 1 ^ -(value & 1) & -306674912;
            }
            crc = crc >>> 8 ^ value;
        }
        return crc ^ -1;
    }
}
