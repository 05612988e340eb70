/// <summary>
/// Implements a 32-bit Crc hash algorithm compatible with PKZip and WinZip.
/// </summary>
internal sealed class Crc32Calculator : MemberAccessor
{
    public Crc32Calculator()
    {
        InitializeInstance(this);
    }

    protected static void InitializeInstance(Crc32Calculator th)
    {
    }

    /// <summary>
    /// Computes the Crc32 value for the buffer.
    /// </summary>
    public static int ComputeCrc32(ByteBuffer5 stream)
    {
        // Starting from all ones instead of zero makes leading zero bytes change the result.
        int crc32_result = -1;  // initial CRC value
        int b;
        byte[] buffer = stream.data;
        int bptr = 0;
        // Only the first length bytes of data are hashed, so length must not exceed the array's
        // size.
        int count = stream.length;
        while (count-- > 0)
        {
            b = (crc32_result ^ buffer[bptr++]) & 0xFF;
            // -(1 & b) is all ones when the low bit is set and zero otherwise, so the polynomial
            // is XORed in only then; the 0x7FFFFFFF mask makes the signed shift act as unsigned.
            b = ((b >> 1) & 0x7FFFFFFF) ^ (-(1 & b) & unchecked((int)0xEDB88320));
            b = ((b >> 1) & 0x7FFFFFFF) ^ (-(1 & b) & unchecked((int)0xEDB88320));
            b = ((b >> 1) & 0x7FFFFFFF) ^ (-(1 & b) & unchecked((int)0xEDB88320));
            b = ((b >> 1) & 0x7FFFFFFF) ^ (-(1 & b) & unchecked((int)0xEDB88320));
            b = ((b >> 1) & 0x7FFFFFFF) ^ (-(1 & b) & unchecked((int)0xEDB88320));
            b = ((b >> 1) & 0x7FFFFFFF) ^ (-(1 & b) & unchecked((int)0xEDB88320));
            b = ((b >> 1) & 0x7FFFFFFF) ^ (-(1 & b) & unchecked((int)0xEDB88320));
            b = ((b >> 1) & 0x7FFFFFFF) ^ (-(1 & b) & unchecked((int)0xEDB88320));
            // The masked shift drops the consumed byte without sign fill.
            crc32_result = ((crc32_result >> 8) & 0x00FFFFFF) ^ b;
        }
        // Final inversion; for empty input this yields -1 ^ -1 = 0.
        return crc32_result ^ -1;
    }
}
