/// <summary>
/// Continues an Adler-32 checksum from a prior value. The low 16 bits hold the byte sum and the
/// high 16 bits hold the running sum of those sums, both modulo 65521. A null buffer returns 1, the
/// starting value.
/// </summary>
internal sealed class Adler32Checksum
{
    internal long Update(long adler, byte[] buffer, int offset, int length)
    {
        if (buffer == null)
        {
            return 1L;
        }
        long low = adler & 0xFFFF;
        long high = (adler >> 16) & 0xFFFF;
        while (length > 0)
        {
            // 5552 is the standard Adler-32 block bound, and both sums are reduced modulo 65521
            // after each block.
            int blockLength = (length < 5552) ? length : 5552;
            length -= blockLength;
            for (; blockLength >= 16; blockLength -= 16)
            {
                for (int i = 0; i < 16; i++)
                {
                    low += buffer[offset++] & 0xFF;
                    high += low;
                }
            }
            for (; blockLength > 0; blockLength--)
            {
                low += buffer[offset++] & 0xFF;
                high += low;
            }
            low %= 65521;
            high %= 65521;
        }
        return (high << 16) | low;
    }
}
