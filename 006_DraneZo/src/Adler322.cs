/// <summary>
/// Updates an Adler-32 checksum over a byte range, keeping the running byte sum s1 in the low 16
/// bits and the sum of sums s2 in the high 16 bits, each reduced modulo 65521.
/// </summary>
internal sealed class Adler322
{
    private static int Base = 65521;
    private static int MaxBlock = 5552;

    internal static long UpdateAdler32(long adler, byte[] buffer, int index, int length)
    {
        // A null buffer returns 1 and ignores the incoming checksum.
        if (buffer == null)
            return 1L;

        long s1 = adler & 0xFFFF;
        long s2 = (adler >> 16) & 0xFFFF;
        while (length > 0)
        {
            int block = length < MaxBlock ? length : MaxBlock;
            length -= block;
            for (; block >= 16; block -= 16)
            {
                for (int i = 0; i < 16; i++)
                {
                    s1 += buffer[index++] & 0xFF;
                    s2 += s1;
                }
            }
            while (block != 0)
            {
                s1 += buffer[index++] & 0xFF;
                s2 += s1;
                block--;
            }
            // The reduction runs once per block of at most 5552 bytes. For example, starting from
            // 1, the byte 97 gives s1=98 and s2=98, so the result is 0x00620062.
            s1 %= Base;
            s2 %= Base;
        }
        return (s2 << 16) | s1;
    }
}
